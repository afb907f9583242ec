/*
 * Forwards a numeric request to the scene's adMobManager, found once in Start: 1, 2 and 3 each
 * pick one interstitial call, and any other number does nothing.
 */
using UnityEngine;

public class AbMobObject : MonoBehaviour
{
    private adMobManager AdmobInstance;

    // Use this for initialization
    void Start()
    {
        AdmobInstance = FindObjectOfType<adMobManager>();
    }

    public void AdMobCall(int num)
    {
        if (num == 1)
        {
            AdmobInstance.ShowInterAdPlay();
        }
        else if (num == 2)
        {
            AdmobInstance.ShowInterAdLevelCompletion();
        }
        else if (num == 3)
        {
            AdmobInstance.ShowInterAdExit();
        }
    }
}
