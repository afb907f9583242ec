using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class OffroadManager : MonoBehaviour
{
    public static OffroadManager Instance;

    #region VARIABLES
    
    
    [Header("Off-Road Free Mode")]
    public bool IsFreeMode;
    
    
    [Header("Off-Road UI")]    
    public Text CashText;
    public Text TimerText;
    public Text TimerText2;
    public Text TimerText3;
    public Text DistanceText;
    
    public Text HealthBonusText;
    public Text TimeBonusText;
    public Text TotalCashText;
    
    
    public GameObject CompletePanel;
    public GameObject LoadPanel;
    
    
    [Header("Off-Road Level")]
    
    public LevelDetail[] LDetail;
    public GameObject [] ActivateLevel;
    public GameObject [] LevelSpawn;
    public GameObject DropObject;
    public GameObject PickObject;
    public int CurrentLevel;
    public float JobTimer;
    public bool PickObjectActive;
    
    
    [Header("Off-Road RunTime")] 
    
    public GameObject CurrentPlayer;
    public GameObject CurrentDropObj;
    public GameObject CurrentActiveLevel, CurrentSpawn;
    public GameObject LastPoint;
    public GameObject CameraObject;
    
    
    public float  TotalCash;
    public float TimeBonus;
    public float HealthBonus;
    public bool debugOn;
    
    [Header("Off-Road Horn")]
    public AudioSource  Horn;
    
    
    [Header("Off-Road Optimizer")]
    public bool UseFrameCap = true;
    public bool UseFrameUtil = true;
   


    #endregion

    private void Awake()
    {
        Instance = this;

    }

    void Start()
    {
        GameStart();
    }

    private void Update()
    {
        GameUpdate();
    }
    
    public void GameStart()
    {  
        FrameRateCap();
    }

    public void GameUpdate()
    {
        FrameRateUtil();
    }
    
    public void FrameRateCap()
    {
        if (UseFrameCap)
        {
            Application.targetFrameRate = 60;
        }           
    }
    
    public void FrameRateUtil()
    {
        if (UseFrameUtil && Time.deltaTime % 30 == 0)
        {
            if (debugOn)
            {
                Debug.Log(Time.deltaTime);
            }
            
        }
    }
    
    public void MissionTimer()
    {
        JobTimer += Time.deltaTime;
    }

    public void OnLevelStart()
    {
        
        if (PlayerPrefs.GetInt("IsFreeMode") == 1)
        {
            IsFreeMode = true;
        }

        PlayerPrefs.SetInt("FallPageSave", 0);
        PlayerPrefs.SetInt("HealthPageSave", 0);
        PlayerPrefs.SetInt("TimeOutPageSave", 0);
        PlayerPrefs.SetInt("WorkerPageSave", 0);

        UIAnimation.instance.FallNum = 0;
        UIAnimation.instance.HealthNum = 0;
        UIAnimation.instance.TimeNum = 0;
        UIAnimation.instance.KillNum = 0;
        
        LevelStartInit();

        // The timer is set once LevelStartInit has read the saved level, so it is that level's.
        if (!IsFreeMode)
        {
            TImerScript.instance.ConvertSecondsToMinutes(LDetail[CurrentLevel].Timer);
            TImerScript.instance.startCounter = true;
        }
    }

    void LevelStartInit()
    { 
        
        if (PlayerPrefs.HasKey("Levelnum"))
        {
            CurrentLevel = PlayerPrefs.GetInt("Levelnum");
        }
        else
        {
            PlayerPrefs.SetInt("Levelnum",0);
            CurrentLevel = 0;
        }
        
        InitInstanceLevel();
    }

    void InitInstanceLevel()
    {
        
        if (CurrentLevel >= 19)
        {
            PlayerPrefs.SetInt("Levelnum", 19);
            CurrentLevel = 19;
        }

        CurrentPlayer = PlayManager.instance.playerIns;
        CurrentSpawn = LevelSpawn[CurrentLevel];
        CurrentActiveLevel = ActivateLevel[CurrentLevel];


        if (!IsFreeMode)
        {
            
            CurrentDropObj =  Instantiate(DropObject,LDetail[CurrentLevel].DropPoint.position,LDetail[CurrentLevel].DropPoint.rotation);
                if (PickObjectActive)
                {
                    Instantiate(PickObject,LDetail[CurrentLevel].PickPoint.position,LDetail[CurrentLevel].PickPoint.rotation);
                }

                if (!CurrentActiveLevel.activeInHierarchy)
                {
                    CurrentActiveLevel.SetActive(true);
                }


                RetryLevel();
            
        }

        LastPoint.transform.position = PlayManager.instance.playerIns.transform.position;
        LastPoint.transform.rotation = PlayManager.instance.playerIns.transform.rotation;
        
        
        if (IsFreeMode)
        {
            PlayManager.instance.TrailerSet(LDetail[CurrentLevel].TrailerNumber);
            PlayManager.instance.TrailerM.ResetTrailerTransform();
        }       
        ResetCameraPos();


        if (FuelSystem.instance.FuelInUse)
        {
            FuelSystem.instance.NotiFiFuelFill(true);
        }
        

        UIAnimation.instance.SwitchOverSteps(0);
    }

    void ResetCameraPos()
    {
        Vector3 NewCam = CurrentPlayer.transform.position;
        NewCam.y += 10;
        CameraObject.transform.position = NewCam;
    }

    void ActivateLevelObject()
    {
        RetryLevel();
        
        if (!CurrentActiveLevel.activeInHierarchy)
        {
            CurrentActiveLevel.SetActive(true);
        }
    }

    public void OnLevelComplete()
    {
        Time.timeScale = 0;
        TImerScript.instance.startCounter = false;
        CompletePanel.SetActive(true);
        CashText.text = LDetail[CurrentLevel].Cash.ToString();
        TimerText2.text = LDetail[CurrentLevel].Timer.ToString();
        if (DistanceText)
        {
            DistanceText.text = LDetail[CurrentLevel].Distance;
        }
        
        TimeBonusText.text = LDetail[CurrentLevel].TimeBonus.ToString();
        HealthBonusText.text = LDetail[CurrentLevel].HealthBonus.ToString();
        CurrentActiveLevel.SetActive(false);
        TimeBonusGet();
        HealthBonusGet();
        UIAnimation.instance.CompletePageOpen(true);
        PlayerPrefs.SetInt("UnlockNum", CurrentLevel + 1);
        TotalCash = LDetail[CurrentLevel].Cash + TimeBonus + HealthBonus;
        PlayManager.instance.Gold = PlayerPrefs.GetInt("MyMoney");
        PlayManager.instance.Gold += (int) TotalCash;
        PlayerPrefs.SetInt("MyMoney", PlayManager.instance.Gold);
        TotalCashText.text = TotalCash.ToString("f0");
        TimerText.text = TImerScript.instance.timerText.text;

        InvokeTimeTextM();

        if (PlayerPrefs.GetInt("twoex") == 2)
        {
            PlayManager.instance.DoubleClaim.interactable = false;
            PlayManager.instance.Gold += (int)Instance.TotalCash;
            Instance.TotalCash = Instance.TotalCash * 2;
            PlayManager.instance.SetGold();
            Instance.CashText.text = Instance.CashText.text + " X 2";
            Instance.TimeBonusText.text = Instance.TimeBonusText.text + " X 2";
            Instance.TotalCashText.text = Instance.TotalCash.ToString("f0");
        }


        Text[] texts = CompletePanel.GetComponentsInChildren<Text>();
        texts[0].text = "完成任务";
        texts[2].text = "花费时间";
        texts[3].text = "驾驶距离";
        texts[6].text = "赚取";
        texts[8].text = "时间奖励";
        texts[10].text = "总收入";
        texts[11].text = "主界面";
        texts[12].text = "下一关";
        texts[13].text = "";
        
        CompletePanel.GetComponentsInChildren<Button>()[0].gameObject.SetActive(false);

        #if UNITY_ANDROID && !UNITY_EDITOR
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity");
                unityPlayer.CallStatic("ShowPageAd", "show_success");
        #endif
        
        
    }

    private void InvokeTimeTextM()
    {
        TImerScript.instance.levelComplete = true;
        TImerScript.instance.ConvertSecondsToMinutes(TImerScript.instance._thetimetaken);
        if (debugOn)
        {
            Debug.Log("Time Taken Updated Invoke " + TImerScript.instance.timerText.text);
        }
    }

    public void TimeBonusGet()
    {
        float timeLimit = LDetail[CurrentLevel].Timer;

        float timeTaken = TImerScript.instance._thetimetaken;

        float result = Mathf.RoundToInt(timeLimit - timeTaken);

        result = (result * 500) / timeLimit;

        TimeBonus = Mathf.Max(result, 0);

        if (TimeBonus > 500)
        {
            TimeBonus = 500;
        }

        TimeBonusText.text = TimeBonus.ToString("f0");
    }

    public void HealthBonusGet()
    {
        HealthBonusText.text = HealthBonus.ToString();
    }

    public void CompleteToContinue()
    {
        Time.timeScale = 1;
        CompletePanel.SetActive(false);
    }

    public void RetryLevel()
    {
        RetryLevel(false);
    }
    
    public void RetryLevel(bool UseCheckPoint)
    {
       
        
        if (UseCheckPoint)
        {
            CurrentPlayer.transform.position = LastPoint.transform.position;
            CurrentPlayer.transform.rotation = LastPoint.transform.rotation;
        }
        else
        {
            LastPoint.transform.position = CurrentSpawn.transform.position;
            LastPoint.transform.rotation = CurrentSpawn.transform.rotation;
            CurrentPlayer.transform.position = LastPoint.transform.position;
            CurrentPlayer.transform.rotation = LastPoint.transform.rotation;
        }

        ResetCameraPos();
        PlayManager.instance.PlayerRB.velocity = Vector3.zero;

        if (debugOn)
        {
            Debug.Log("Load Trailer");
        }
        
        if (CurrentLevel != 0)
        {
            if (debugOn)
            {
                Debug.Log("Load Trailer Done");
            }
            PlayManager.instance.TrailerSet(LDetail[CurrentLevel].TrailerNumber);
            PlayManager.instance.TrailerM.ResetTrailerTransform();
        }
    }

    public void RetryLevelLoad()
    {
        UIAnimation.instance.SetOffRaodLevel(CurrentLevel);
    }

    public void NextLevel()
    {
        
        
        CurrentLevel++;
        if (debugOn)
        {
            Debug.Log("next level" + CurrentLevel);
        }
        
        UIAnimation.instance.SetOffRaodLevel(CurrentLevel);
        InitInstanceLevel();
        CompleteToContinue();
        
    }

    public void LoadLevel()
    {
        Time.timeScale = 0;
    }

    void LoadLevelwait()
    {
        
        RetryLevel();
        Time.timeScale = 1;
        LoadPanel.SetActive(false);
    }
    
    public void PlayHorn()
    {
        if (UIAnimation.instance.AudioActive)
        {
            Horn.Play();
        }
    }



}
