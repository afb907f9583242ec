// Stand-in for the interstitial ad service (AdMob): each request is printed; no ad is shown here.
using UnityEngine;

public class adMobManager : MonoBehaviour
{
    public void ShowInterAdPlay()
    {
        Debug.Log("AdMob interstitial: play");
    }

    public void ShowInterAdLevelCompletion()
    {
        Debug.Log("AdMob interstitial: level completion");
    }

    public void ShowInterAdExit()
    {
        Debug.Log("AdMob interstitial: exit");
    }
}
