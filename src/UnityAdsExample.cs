/*
 * Shows the rewardedVideo ad and, when it finishes, grants a reward picked by a stored button
 * index. A button first calls buttonIndexShow to store its index in the btnindex preference, then
 * ShowRewardedAd or FreeCashMenu starts the ad. HandleShowResult reads btnindex back, so the last
 * stored index decides the reward. Rewards change shared state on the PlayManager, UIAnimation,
 * TImerScript, OffroadManager and FuelSystem instances and the MyMoney preference.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UnityAdsExample : MonoBehaviour
{
    int totalCash;
    public static bool iscontinueads;
    // Start is called before the first frame update
    void Start()
    {
     
    }

   
    public void ShowRewardedAd()
    {
        
         // AdAvailable records whether an ad could be shown; when none is ready nothing plays and
         // no result callback runs.
         if (Advertisement.IsReady("rewardedVideo"))
        {
            PlayManager.instance.AdAvailable = true;
            // HandleShowResult runs once the ad closes, with Finished, Skipped or Failed.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
         else
        {
            PlayManager.instance.AdAvailable = false;
        }
    }
    public int buttonIndex;
    /// <summary>
    /// Saved to PlayerPrefs as well as the field; HandleShowResult reads only the preference.
    /// </summary>
    public void buttonIndexShow(int index)
    {
        buttonIndex = index;
        PlayerPrefs.SetInt("btnindex", index);
       
    }
    
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    // Indexes 0 and 1 add 200 and 500 to MyMoney, e.g. 1000 becomes 1200 for index
                    // 0, before PlayManager.GetGold is called.
                    if (PlayerPrefs.GetInt("btnindex") == 0)
                    {
                        PlayerPrefs.SetInt("MyMoney", PlayerPrefs.GetInt("MyMoney") + 200);
                        PlayManager.instance.GetGold();
                        
                    }
                    else if(PlayerPrefs.GetInt("btnindex") == 1)
                    {
                        PlayerPrefs.SetInt("MyMoney", PlayerPrefs.GetInt("MyMoney") + 500);
                        PlayManager.instance.GetGold();
                       
                    }
                    else if (PlayerPrefs.GetInt("btnindex") == 2)
                    {
                        // Sets the goods damage slider to half its maximum, e.g. 50 when maxValue
                        // is 100, returns to the game and closes the health page.
                        PlayManager.instance.GoodsDamageSlider.value = PlayManager.instance.GoodsDamageSlider.maxValue / 2;
                        PlayManager.instance.ExitToGame();
                        UIAnimation.instance.HealthPageOpen(false);
                    }
                    else if (PlayerPrefs.GetInt("btnindex") == 3)
                    {
                        
                        // Adds one to minutes and sixty to seconds and restarts the countdown;
                        // index 6 does the same without calling ExitToGame.
                        TImerScript.instance.minutes += 1;
                        TImerScript.instance.seconds += 60;
                        TImerScript.instance.startCounter = true;
                        PlayManager.instance.ExitToGame();
                        UIAnimation.instance.TimeOutPageOpen(false);
                    }
                    else if (PlayerPrefs.GetInt("btnindex") == 4)
                    {
                       
                        // Doubles the trip rewards and marks the job, time and distance bonuses as
                        // doubled, then adds the earned rewards rounded to a whole number to Gold,
                        // e.g. 123.6 becomes 124, saves Gold to MyMoney and disables the double
                        // claim button.
                        PlayManager.instance.TotalRev._rewards *= 2;
                        PlayManager.instance.JobBonus.doubleReward = true;
                        PlayManager.instance.TimeBonus.doubleReward = true;
                        PlayManager.instance.DistBonus.doubleReward = true;
                        PlayManager.instance.Gold = PlayManager.instance.Gold + int.Parse(PlayManager.instance.TotalRev._earnedRewards.ToString("f0"));
                        PlayerPrefs.SetInt("MyMoney", PlayManager.instance.Gold);
                        PlayManager.instance.DoubleClaim.interactable = false;
                    }
                    else if (PlayerPrefs.GetInt("btnindex") == 5)
                    {
                        UIAnimation.instance.FallPageOpen(false);
                    }
                    else if (PlayerPrefs.GetInt("btnindex") == 6)
                    {
                        
                        TImerScript.instance.minutes += 1;
                        TImerScript.instance.seconds += 60;
                        TImerScript.instance.startCounter = true;
                        UIAnimation.instance.TimeOutPageOpen(false);
                    }
                    else if (PlayerPrefs.GetInt("btnindex") == 7)
                    {
                        UIAnimation.instance.HealthPageOpen(false);
                    }
                    else if (PlayerPrefs.GetInt("btnindex") == 8)
                    {
                        UIAnimation.instance.WorkerPageOpen(false);
                    }
                    else if(PlayerPrefs.GetInt("btnindex")==9)
                    {                      
                        PlayManager.instance.DoubleClaim.interactable = false;
                        // Doubles the offroad total cash, e.g. 150 becomes 300, adds it truncated
                        // to an int to Gold, and appends X 2 to the cash and time bonus labels.
                        OffroadManager.Instance.TotalCash *= 2;
                        PlayManager.instance.Gold = PlayManager.instance.Gold + (int)OffroadManager.Instance.TotalCash;
                        PlayManager.instance.SetGold();
                        OffroadManager.Instance.CashText.text = OffroadManager.Instance.CashText.text + " X 2";
                        OffroadManager.Instance.TimeBonusText.text = OffroadManager.Instance.TimeBonusText.text + " X 2";
                        OffroadManager.Instance.TotalCashText.text = OffroadManager.Instance.TotalCash.ToString("f0");
                    }
                    else if (PlayerPrefs.GetInt("btnindex") ==10)
                    {
                        // Passes 100 to FuelPercentageAdd, then calls CheckAfterAd on the same
                        // FuelSystem instance.
                        FuelSystem.instance.FuelPercentageAdd(100);
                        FuelSystem.instance.CheckAfterAd();
                    }
                    break;
                }
            // Skipped and failed ads grant nothing; they are only logged.
            case ShowResult.Skipped:
                {
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                }
            case ShowResult.Failed:
                {
                    Debug.LogError("The ad failed to be shown.");
                    break;
                }
        }
        
    }
    public void ContinueLevel(bool isContinueBtn)
    {
        // Only stores the flag in the static iscontinueads for other code to read.
        iscontinueads = isContinueBtn;
    }
    public void FreeCashMenu()
    {
        // The ad is skipped entirely when the NoAds preference equals 1.
        if (PlayerPrefs.GetInt("NoAds") != 1)
        {
            ShowRewardedAd();
        }
    }

}
