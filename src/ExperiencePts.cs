/*
 * Makes sure a saved curLvl value exists, defaulting it to zero, and caches the Text component on
 * this object.
 */
using UnityEngine;
using UnityEngine.UI;


public class ExperiencePts : MonoBehaviour
{

    public bool _startCounter;
    public float _rewards;
    public float _earnedRewards;
    public Text _thistext;


    private void Awake()
    {


        if (!PlayerPrefs.HasKey("curLvl"))
        {
            PlayerPrefs.SetInt("curLvl", 0);
        }



        _thistext = gameObject.GetComponent<Text>();
    }

}
