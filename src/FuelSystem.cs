/*
 * Tracks a truck's fuel tank. Update drains FuelValue while the PlayManager engine runs, and
 * FuelFillBar turns it into a 0-1 bar fill, clamps it and raises the empty notice once.
 * InitializeFuel sizes the tank for the current mode but leaves FuelInUse false, so nothing drains
 * until a fill prompt is closed through NotiFiFuelFill(false) or NotiFiFuelFillCity(false). Every
 * prompt method sets Time.timeScale to 0 while its panel is open, which also halts the drain
 * because it scales with Time.deltaTime.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class FuelSystem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance; other scripts reach the tank through it.
    /// </summary>
    public static FuelSystem instance;

    [Header("Fuel Sytem")]
    public float FuelValue = 100;
    public float FuelMaxValue = 100;
    /// <summary>
    /// Units removed per second of engine running; at 0.5, a 300-unit tank lasts 600 seconds.
    /// </summary>
    public float FuelSpeed = 0.5f;
    /// <summary>
    /// Holds 0-100 after FuelPercentage, but FuelFillBar stores the 0-1 fraction here when no
    /// FuelImage is assigned.
    /// </summary>
    public float FuelPercent = 100;
    public bool FuelInUse;
    /// <summary>
    /// Latch that limits the empty handling to one run per emptying; FuelPercentageAdd clears it.
    /// </summary>
    public bool FuelEmptyOnce;
    public bool FuelEmpty;

    [Header("UI")]
    public Image FuelImage;
    public Button FuelAddButton;
    public GameObject FuelFillPrompt;
    public GameObject FuelFillEmpty;
    public GameObject FuelGameOver;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // InitializeFuel switches FuelInUse off again, so a true Inspector value only triggers the
        // setup.
        if (FuelInUse)
        {
            InitializeFuel();
        }

        // Labels and the button are picked by child order, so reordering the prompt's children
        // changes which ones are written or hidden.
        FuelFillPrompt.GetComponentsInChildren<Text>()[0].text = "操作提示";
        FuelFillPrompt.GetComponentsInChildren<Text>()[1].text = "D 前进,R 倒车,A 油门,B 刹车";
        FuelFillPrompt.GetComponentsInChildren<Text>()[2].text = "好的";
        FuelFillPrompt.GetComponentsInChildren<Button>()[1].gameObject.SetActive(false);
    }

    private void Update()
    {
        if (FuelInUse)
        {
            if (PlayManager.instance.Controls.engineRunning)
            {
                FuelValue -= FuelSpeed * Time.deltaTime;
            }

            FuelFillBar();
        }
    }

    public void FuelFillBar()
    {
        if (FuelImage)
        {
            // Example: 50 units in a 200-unit tank gives 25 percent, so the bar fills to 0.25.
            FuelImage.fillAmount = FuelPercentage(FuelValue) / 100.0f;
        }
        else
        {
            FuelPercent = FuelPercentage(FuelValue) / 100.0f;
        }

        // Clamping runs after the bar is set, so an overrun or negative value is corrected from
        // the next frame on.
        if (FuelValue >= FuelMaxValue)
        {
            FuelValue = FuelMaxValue;
        }
        else if (FuelValue <= 0)
        {
            FuelValue = 0;

            if (!FuelEmptyOnce)
            {
                FuelEmptyOnce = true;
                FuelEmpty = true;

                // Outside free mode the flags are set but no notice is shown here.
                if (PlayManager.instance.IsFreeMode) { NotiFiFuelEmpty(true); }
            }
        }
    }

    float FuelPercentage()
    {
        FuelPercent = (FuelValue * 100) / FuelMaxValue;

        return FuelPercent;
    }

    public float FuelPercentage(float percent)
    {
        FuelPercent = (percent * 100) / FuelMaxValue;

        return FuelPercent;
    }

    public void FuelPercentageAdd(float percent)
    {
        // Converts the percentage into units: 25 with a 200 maximum adds 50. Nothing clamps here;
        // FuelFillBar caps the tank on its next run.
        percent = (percent * FuelMaxValue) / 100;

        FuelValue = FuelValue + percent;

        FuelEmpty = false;
        FuelEmptyOnce = false;
    }

    public void InitializeFuel()
    {
        FuelInUse = false;
        FuelValue = 0;

        // Free mode is checked before the scene name, so it wins in either play scene; any other
        // scene keeps the Inspector maximum.
        if (PlayerPrefs.GetInt("IsFreeMode") == 1)
        {
            FuelInUse = false;
            FuelValue = 0;
            FuelMaxValue = 200;
        }
        else if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            FuelInUse = false;
            FuelValue = 0;
            // The tank holds twice the mission timer, so a 150 s mission gives 300 units.
            FuelMaxValue = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex]._timers * 2.0f;
        }
        else if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            FuelInUse = false;
            FuelValue = 0;
            FuelMaxValue = OffroadManager.Instance.LDetail[OffroadManager.Instance.CurrentLevel].Timer * 2.0f;
        }
    }

    public void NotiFiFuelFill()
    {
    }

    public void CheckAfterAd()
    {
        // Closing the fill prompt here also sets FuelInUse and restores normal time.
        NotiFiFuelFill(false);
        NotiFiFuelEmpty(false);
    }

    public void NotiFiFuelFillCity(bool Active)
    {
        PromptObject(FuelFillPrompt, Active);

        if (!Active) { FuelInUse = true; }

        foreach (DOTweenAnimation animChild in UIAnimation.instance.FuelNotify)
        {
            animChild.DORestart();
            animChild.DOPlayForward();
        }

        if (Active)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
    }

    public void NotiFiFuelFill(bool Active)
    {
        PromptObject(FuelFillPrompt, Active);

        if (!Active) { FuelInUse = true; }

        UIAnimation.instance.FuelNotifyPageOpen(Active);

        if (Active)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
    }

    public void NotiFiFuelEmpty(bool Active)
    {
        FuelFillEmpty.GetComponentsInChildren<Text>()[0].text = "没油了";
        FuelFillEmpty.GetComponentsInChildren<Text>()[2].text = "好的";

        // Listeners are cleared first so repeated calls do not stack ad requests on the button.
        FuelFillEmpty.GetComponentsInChildren<Button>(true)[2].onClick.RemoveAllListeners();
        FuelFillEmpty.GetComponentsInChildren<Button>(true)[2].onClick.AddListener(() =>
        {
            AndroidJavaClass activityClass = new AndroidJavaClass("com.example.trucks.MainActivity");
            activityClass.CallStatic("ShowAd", "s_ad_fuel");
        });

        // The Text lookups count only active children while the Button lookup includes inactive
        // ones, so index 2 can point into different sets.
        if (PlayManager.ifAdShow) { FuelFillEmpty.GetComponentsInChildren<Text>()[1].text = "免费加满油"; FuelFillEmpty.GetComponentsInChildren<Button>(true)[2].gameObject.SetActive(true); }
        else { FuelFillEmpty.GetComponentsInChildren<Text>()[1].text = "卡车是很废油的，请不要绕路"; FuelFillEmpty.GetComponentsInChildren<Button>(true)[2].gameObject.SetActive(false); }

        PromptObject(FuelFillEmpty, Active);

        UIAnimation.instance.FuelNotifyPageOpen(Active);

        if (Active)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
    }

    public void FuelEmptyOver(bool Active)
    {
        FuelGameOver.GetComponentsInChildren<Text>()[0].text = "任务失败";
        FuelGameOver.GetComponentsInChildren<Text>()[1].text = "卡车是很废油的，请不要绕路";
        FuelGameOver.GetComponentsInChildren<Text>()[2].text = "没油了";
        // The fourth label is cleared so no earlier text stays on the game-over panel.
        FuelGameOver.GetComponentsInChildren<Text>()[3].text = "";

        PromptObject(FuelGameOver, Active);

        UIAnimation.instance.FuelNotifyPageOpen(Active);

        if (Active)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
    }

    public void PromptObject(GameObject obj, bool Active)
    {
        obj.SetActive(Active);
    }
}
