/*
 * Shows a Chartboost interstitial at the default location unless ad flags in PlayerPrefs turn ads
 * off. Start enables auto-caching, caches one interstitial and, in the "garage" scene, resets
 * "ChartBoostOn" to 0. CheckChartBoost shows a ready ad or requests caching and calls itself again
 * two seconds later, so it keeps polling until an ad is ready. RetryChartBoost lets only every
 * second call reach CheckChartBoost.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ChartboostSDK;

public class ChartBoostOnE : MonoBehaviour
{
    public bool ActiveCB;
    // Use this for initialization
    void Start()
    {
        Chartboost.setAutoCacheAds(true);


        Chartboost.cacheInterstitial(CBLocation.Default);


        // A missing key and a value of 1 both end up as 0; any other stored value is left as it
        // is.
        if (SceneManager.GetActiveScene().name == "garage")
        {
            if (PlayerPrefs.HasKey("ChartBoostOn"))
            {
                if (PlayerPrefs.GetInt("ChartBoostOn") == 1)
                {
                    PlayerPrefs.SetInt("ChartBoostOn", 0);
                }
            }
            else
            {
                PlayerPrefs.SetInt("ChartBoostOn", 0);
            }
        }
    }

    public void CheckChartBoost()
    {
        // If either key exists both are read, and a missing key reads as 0, so ads stop when
        // either flag is 1.
        if (PlayerPrefs.HasKey("AdRemove") || PlayerPrefs.HasKey("adoff"))
        {
            if (PlayerPrefs.GetInt("AdRemove") == 1 || PlayerPrefs.GetInt("adoff") == 1)
            {
                return;
            }

            try
            {
                // Is there an ad to show?
                if (Chartboost.hasInterstitial(CBLocation.Default))
                {
                    // Yep! Show it!
                    Chartboost.showInterstitial(CBLocation.Default);
                }
                else
                {
                    // Nope. Go cache an ad to show later
                    Chartboost.cacheInterstitial(CBLocation.Default);
                    Chartboost.cacheInPlay(CBLocation.Default);
                    // There is no retry limit; the chain ends when an ad is ready, or when a
                    // Chartboost call throws, since the exception is caught and ignored before
                    // Invoke runs.
                    Invoke("CheckChartBoost", 2f);
                }
            }
            catch (System.Exception)
            {
            }
        }
        else
        {
            try
            {
                // With neither key present both are written as 0, so later calls take the first
                // branch.
                PlayerPrefs.SetInt("AdRemove", 0);
                PlayerPrefs.SetInt("adoff", 0);
                // Is there an ad to show?
                if (Chartboost.hasInterstitial(CBLocation.Default))
                {
                    // Yep! Show it!
                    Chartboost.showInterstitial(CBLocation.Default);
                }
                else
                {
                    // Nope. Go cache an ad to show later
                    Chartboost.cacheInterstitial(CBLocation.Default);
                    Chartboost.cacheInPlay(CBLocation.Default);
                    Invoke("CheckChartBoost", 2f);
                }
            }
            catch (System.Exception)
            {
            }
        }
    }

    public void RetryChartBoost()
    {
        // Starting with no key: the first call writes 0, the second writes 1, and the third shows
        // an ad and writes 0 again, so afterwards every second call shows one.
        if (PlayerPrefs.HasKey("CB2ndcall"))
        {
            if (PlayerPrefs.GetInt("CB2ndcall") == 1)
            {
                CheckChartBoost();
                PlayerPrefs.SetInt("CB2ndcall", 0);
            }
            else
            {
                PlayerPrefs.SetInt("CB2ndcall", 1);
            }
        }
        else
        {
            PlayerPrefs.SetInt("CB2ndcall", 0);
        }
    }
}
