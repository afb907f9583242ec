/*
 * Shows a splash screen once per session and hides it after about ten seconds or as soon as a
 * rewarded video ad is ready, whichever comes first. Hiding it sets the static startup flag and
 * the Splashads preference to 1, and OnDestroy resets that preference to 0.
 */
using UnityEngine;

using DG.Tweening;
using UnityEngine.Advertisements;

public class SpleshPrompt : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene loads and later instances start with the splash
    /// hidden.
    /// </summary>
    public static bool startup;
    public GameObject splashScreen;
    private float timer = 10;
    private void Start()
    {
        Debug.Log("Splash:" + PlayerPrefs.GetInt("Splashads"));

        
        if (startup)
        {
            splashScreen.SetActive(false);
        }
        else
        {
            splashScreen.SetActive(true);
        }
    }

    private void Update()
    {

        if (timer>=0)
        {
            timer -= Time.deltaTime;
        }
        if(timer<=0&& !startup)
        {
            splashScreen.SetActive(false);
            timer = 0;
            startup = true;
            PlayerPrefs.SetInt("Splashads", 1);
        }

        if (Advertisement.IsReady("rewardedVideo"))
        {
            if (!startup)
            {
                if(splashScreen!=null)
                {
                    splashScreen.SetActive(false);
                    startup = true;
                    PlayerPrefs.SetInt("Splashads", 1);
                }
                
            }
        }

    }

   

    private void OnDestroy()
    {
        PlayerPrefs.SetInt("Splashads", 0);
    }

    public void Nothanks()
    {
        startup = true;
        
    }

    public void Yes_sure()
    {
        startup = true;
        
    }


}
