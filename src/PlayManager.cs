/*
 * Central singleton for a truck-driving game that runs in the Home, garage, PlayOne and PlayTwo
 * scenes, and most methods branch on the active scene name. Start reads the saved truck index and
 * calls GameStart, which wires up the player truck, control mode, purchase buttons and the first
 * panel layout. Update then calls GameUpdate every frame to refresh speed, engine UI, speeding
 * fines, distance and fuel. Gold, truck prices, control mode, spawn city, scene number and
 * achievement flags all live in PlayerPrefs keys that several methods read and write, so the order
 * of those calls matters. PanelSettings is the hub that hides every panel and then shows the set
 * for a numbered screen. Scene changes go through SceneTwo, SceneThree or SceneFour into an async
 * loader that drives a progress bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using DG.Tweening;
using UnityEngine.Advertisements;

public class PlayManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so other scripts can reach this manager from their own Start; a second
    /// PlayManager in a scene would replace the reference.
    /// </summary>
    public static  PlayManager instance;
    [Header("UI Settings")]
    public GameObject JobPanel, TimerPanel, MiniMap, PlayPanel, CompletePanel,
        PausePanel, ExitPanel, SettingPanel, InfoPanel, StorePanel, HomeGarage, GarageMiddlePanel,
         GoodsPanel, TimeOutPanel, ProfileTopPanel, ProfileBottomPanel, TruckPanel, TrailerPanel,
        GearBack, GearForward, GBI, GFI, SettingBack, FinePanel, GoodsInfoPanel;
    /// <summary>
    /// Forward-gear flag. GearChange flips it together with the GFI and GBI indicators, and Awake
    /// forces it back to true on every scene load.
    /// </summary>
    public bool GearUp = true;
    /// <summary>
    /// Flipped by getDirection on each call; nothing else in this class reads or writes it.
    /// </summary>
    public bool cangoreverse;
    public GameObject PassLightOB;
    public Sprite PassLightOn, PassLightOff;
    public GameObject CityMapPanel, LoadingScreen;
    public Slider EffectSlider, MusicSlider;
    public GameObject LeftIn, RightIn;

    public float MapHight_T = 1f;


    public GameObject HeadLight_On_UI, EngineStart_UI, HandBrake_UI;
    public Slider FuelSlider;
    public GameObject SteerOn, TouchOn, AccelerometerOn;
    public Text SteerText, TouchText, AccelerometerText;
    public Color ControlColor;

    public GameObject Meter1, Meter2, Meter3, Meter4, Meter5;

    public GameObject MinMapObj;
    public GameObject MapTransform;

    public Text VersionText;

    public Button DoubleClaim;


    [Header("Map Settings")]
    public GameObject[] Mission, PickPoints;

    [Header("PlayerXP Settings")]
    public float xp;
    public float GoodsDamage;
    public float NewDistace;

    public Image PlayerImage;
    public Sprite PlayerGuestImage;
    public Text PlayerNameText, NameText, PriceText, DistaceText, SpeedText;
    public Text GoldText, SpeedFineText, GoodsFineText, GoodsInfoText;
    public string PlayerName;
    public string[] TruckName, TruckPriceString;
    public int[] TruckPrice;
    /// <summary>
    /// Working copy of the player's money. GetGold replaces it from the MyMoney key (500 on the
    /// first run), and GetSpeedFine and BuyTruck change it and then write it back.
    /// </summary>
    public int Gold = 200;
    public float[] speedlimit = new float[] { 50f, 50f, 50f, 50f, 80f };
    /// <summary>
    /// speed is copied from the truck controller every frame in PlayOne and PlayTwo. InCityLimit
    /// and OutCityLimit only appear in the fine text; the fine brackets themselves are fixed at 100
    /// and 110.
    /// </summary>
    public float speed, InCityLimit, OutCityLimit;
    public GameObject BuyInGarage, PriceTextButton, QualityPanel;
    public Button DriveButton;
    public Slider GoodsDamageSlider;
    /// <summary>
    /// AcceptMission resets the goods-damage slider to MaxHealth, and GetDamageFine charges on the
    /// gap between that maximum and the slider's current value.
    /// </summary>
    public float MaxHealth, MinDamage;

    [Header("Real Time Settings")]
    public GameObject SpawnPoint;
    public GameObject[] SpawnPoints;
    public GameObject currentMissionTrigger;
    public GameObject[] playerTruck;
    public GameObject[] PlayerTrailer;
    public int CurrentTrailer;
    public int CurrentTruck;
    private Vector2 MapMin, MapMax;
    public int MissionNum;
    /// <summary>
    /// Gates speeding fines, fuel gain, the distance readout and the mission info text. SceneThree
    /// clears it when leaving PlayOne, and SceneFour clears it when leaving PlayTwo.
    /// </summary>
    public bool MissionActive;
    /// <summary>
    /// Set by PanelSettings(4) and cleared by GameContinue. The control-mode cases use it to pick
    /// between the pause panel and the settings back button, and CheckCamView uses it to avoid
    /// re-showing the meters while paused.
    /// </summary>
    public bool PauseGame;


    /// <summary>
    /// Indicator state read by the IndecatorOn coroutine on every loop pass; clearing a flag ends
    /// the matching blink loop at its next check.
    /// </summary>
    bool turnLeftOn, turnRightOn, turnBothOn, EngineStartOn;
    /// <summary>
    /// CheckCamView treats view 6 as the one that hides the meters and the driver model, and
    /// StartCameraUI treats 1 as the view that gets panel 25.
    /// </summary>
    public int CameraCount;
    /// <summary>
    /// Reused for two counters in MissionUiTrigger, so after a delivery it holds the per-city count
    /// written last.
    /// </summary>
    public int dropCount;
    bool InfoPanelON;
    bool AccelActive;
    public string InCityFine = "限速 = 50 KMPH\n总罚款 = 500 $";
    public string OutCityFine = "限速 = 80 KMPH\n总罚款 = 1000 $";

    public int ShowPreview = 1;
    public int TutorialOn = 1;

    [Header("Tutorial Settings")]
    public GameObject TutorialPanel, StartTut, AcceleratorTut, TrailerTut, MapTut, NewTut;
    /// <summary>
    /// Last speeding fine charged by GetSpeedFine (100 or 500). It is shown in SpeedFineText,
    /// including when a bracket is re-entered while its flag is still set.
    /// </summary>
    public float CurruntFine = 100f;

    /// <summary>
    /// When true, scene changes go through LoadSceneByNumber and its progress coroutine; when
    /// false, the Scene methods load the build index directly.
    /// </summary>
    public bool UseLoadProgress = true;

    /// <summary>
    /// Record which speeding bracket was last charged (100–110 or over 110). GameStart clears both
    /// flags on every load.
    /// </summary>
    bool SpeedLimitFifty, SpeedLimitEighty;

    /// <summary>
    /// Mirror of the ThisScene key: HomeCall stores 0, SceneTwo 1, SceneThree 2 and SceneFour 3.
    /// GameStart maps 1 to panel 1, 2 to panel 16 and anything else to panel 0.
    /// </summary>
    private int ActiveScene;

    public int fuelTank = 100;
    [Header("Achievements Setup")]
    public bool firstCargoKey;
    public bool FirstSpeedKey;
    public bool FiveKey, TenKey;
    public bool TwoCargoKey, FiveCargoKey, FourCityKey, FirstPerchaseKey, ThreeNoDamageKey, TwoCityCargo, SecondSpeedKey;

    // timer

    private float seconds = 60f;
    public bool OnceInFiveSec = false;
    /// <summary>
    /// Cooldown in seconds handed to Invoke after each speed check. Invoke runs on scaled time, so
    /// the countdown does not advance while Time.timeScale is 0.
    /// </summary>
    public float OnceInSec = 5f;

    private float timetaken;
    private float minutes;
    private GameObject Driver;

    public GameObject TruckPanelButton, TrailerPanelButton;


    [Header("Job Settings")]
    public Text[] CourierCompany;
    public Text[] CourierName, CourierType, TypeName, CourierDest, CourierTime, CostText;

    public Text CityNameText;


    public string CityName;
    /// <summary>
    /// Indexed by NewGameManager's current city number to build the city heading in JobStatus.
    /// </summary>
    public string[] CurCityName;
    public Image[] TrailerImage;
    /// <summary>
    /// Indexed by each mission's _trailerIndex to pick the thumbnail shown in the job list.
    /// </summary>
    public Sprite[] TrailerSprite;

    [Header("Start Camera Setup")]
    public Transform[] T1, T2, T3, T4;

    [Header("Purchase Setup")]
    public GameObject SpacialOfferButton, SpacialOfferPanel;
    public Text SpacialOfferTimer;

    public GameObject unclockTrucksButton, unclockJobsButton;
    /// <summary>
    /// SpacialPurchaseCheck null-checks buttons 1 and 4 before using them but uses buttons 2 and 3
    /// directly, so 2 and 3 need to be assigned in PlayOne and PlayTwo.
    /// </summary>
    public Button unclockJobsButton2, unclockTrucksButton1, unclockTrucksButton2, unclockTrucksButton3, unclockTrucksButton4;
    public GameObject NoCoinPromptPanel, IAPSuccesPrompt, IAPSuccesPromptCoin, IAPSuccesPromptSpacial, IAPSuccesPromptOther, IAPSuccesPromptJobs, IAPSuccesPromptTrucks;
    /// <summary>
    /// SpacialPurchaseCheck reaches indices 0 to 5 in the garage and Home scenes, so at least six
    /// entries are needed there.
    /// </summary>
    public Button[] PurchaseButton;

    /// <summary>
    /// SteeringGet holds the wheel-steering choice; in PlayOne GameUpdate applies it to the
    /// controller only while the pause panel is hidden.
    /// </summary>
    public bool AdAvailable, SteeringGet;
    [Header("Player Reference")]
    public GameObject playerIns;
    /// <summary>
    /// PlayerRB, PlayerManager, TrailerM, Controls and LightMan are filled by PlayerReference from
    /// the selected truck; PlayerRB and TrailerM are not refreshed by PlayerUpdate or
    /// CurrentSelectTruck.
    /// </summary>
    public Rigidbody PlayerRB;
    public ManagerOnTruck PlayerManager;
    public TrailerManager TrailerM;
    public RCCCarControllerV2 Controls;
    public LightManager LightMan;
    public TotalRevenueBonus TotalRev;
    public JobMoneyBonus JobBonus;
    public DistanceBonus DistBonus;
    public TotalTImeBonus TimeBonus;

    [Header("Offroad Camera")]
    public RCCCamManager CamManager;
    public RCCCarCamera CarSelect;
    /// <summary>
    /// Set by GameStart from the scene: false in PlayOne and true in PlayTwo.
    /// </summary>
    public bool OffroadActive;

    [Header("Oil City Free Mode")]
    public bool IsFreeMode;
    public bool debugOn;
    public GameObject[] FreeModeObject;

    [SerializeField]
    private int scenenum;
    private AsyncOperation asyncOperation;


    /// <summary>
    /// Runs before Start on every object in the scene, so instance is already set when other
    /// scripts start and look it up.
    /// </summary>
    private void Awake()
    {
        instance = this;
        GearUp = true;
    }

    void Start()
    {
        // Gives the GameObject the fixed name PlayManager in every scene, so anything that finds
        // it by that name gets this object.
        this.name = "PlayManager";
        // On the first run, truck 0 is stored as the selected truck; later runs restore the last
        // value written by CurrentSelectTruck or PlayerReference.
        if (!PlayerPrefs.HasKey("ThisTruck"))
        {
            CurrentTruck = 0;
            PlayerPrefs.SetInt("ThisTruck", CurrentTruck);
            CurrentTruck = PlayerPrefs.GetInt("ThisTruck");
        }
        else
        {
            CurrentTruck = PlayerPrefs.GetInt("ThisTruck");
        }

        // Any exception from GameStart is caught and dropped, so the settings labels below are
        // still set. A throw part way through leaves the later steps of GameStart undone, and
        // nothing is logged.
        try
        {
            GameStart();

        }
        catch (System.Exception)
        {
        }
        // Overwrites the first four Text children of the settings panel with Chinese labels and
        // hides its sixth Button. This relies on the child order in the hierarchy; fewer children
        // would throw an index exception here.
        Text[] texts = SettingPanel.GetComponentsInChildren<Text>();
        texts[0].text = "设置";
        texts[1].text = "虚拟按钮";
        texts[2].text = "重力感应";
        texts[3].text = "方向盘";
        SettingPanel.GetComponentsInChildren<Button>()[5].gameObject.SetActive(false);

    }

    void Update()
    {
        // All per-frame work lives in GameUpdate, which branches on the scene name each frame.
        GameUpdate();

    }

    /// <summary>
    /// In PlayOne the truck is a scene object from playerTruck and is used as it is. In PlayTwo the
    /// chosen prefab is instantiated at SpawnPoint, which GameStart only sets after this call, so
    /// the SpawnPoint value already set on the component decides where that truck appears.
    /// </summary>
    public void PlayerReference()
    {
        playerIns = playerTruck[CurrentTruck];
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            PlayerRB = playerTruck[CurrentTruck].GetComponent<Rigidbody>();
            PlayerManager = playerTruck[CurrentTruck].GetComponent<ManagerOnTruck>();
            TrailerM = playerTruck[CurrentTruck].GetComponent<TrailerManager>();
            Controls = playerTruck[CurrentTruck].GetComponent<RCCCarControllerV2>();
            LightMan = playerIns.GetComponent<LightManager>();
            CarSelect.playerCar = playerIns.transform;
            playerIns.SetActive(true);
            Controls.canControl = true;
            Controls.engineRunning = true;
        }
        if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            // Saves the selection before spawning, so a reload brings the same truck back.
            PlayerPrefs.SetInt("ThisTruck", CurrentTruck);
            playerIns = Instantiate(playerTruck[CurrentTruck], SpawnPoint.transform.position, SpawnPoint.transform.rotation);
            PlayerRB = playerIns.GetComponent<Rigidbody>();
            PlayerManager = playerIns.GetComponent<ManagerOnTruck>();
            TrailerM = playerIns.GetComponent<TrailerManager>();
            Controls = playerIns.GetComponent<RCCCarControllerV2>();
            LightMan = playerIns.GetComponent<LightManager>();
            Controls.engineRunning = true;
            Controls.canControl = true;
            CarSelect.playerCar = playerIns.transform;
            playerIns.SetActive(true);
            // PlayGame hands the selection to RCCCarChange, and OffroadManager is told the level
            // has started only after the truck exists and is active.
            PlayGame();
            // Mode 1 in ControlsSet is wheel steering; only that mode changes the controller here.
            if (PlayerPrefs.GetInt("ControlsSet") == 1) { Controls.steeringWheelControl = true; }
            OffroadManager.Instance.OnLevelStart();
        }
    }
    /// <summary>
    /// Game Start Method
    /// </summary>
	public void GameStart()
    {
        // Only a stored 1 switches free mode on; a 0 leaves the value already set on the
        // component.
        if (PlayerPrefs.GetInt("IsFreeMode") == 1)
        {
            IsFreeMode = true;
        }

        // HideFreeModeObjects hides the FreeModeObject entries in free mode and shows them
        // otherwise; Home and garage leave those objects as they are.
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            OffroadActive = false;
            HideFreeModeObjects();
        }
        else if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            OffroadActive = true;
            HideFreeModeObjects();
        }
        // PlayerReference runs first because CheckControls writes to Controls in PlayOne, and
        // CurrentSelectTruck uses TrailerM there.
        PlayerReference();
        CurrentSelectTruck();
        CheckControls();
        SpacialPurchaseCheck();

        ExitPanel.SetActive(false);
        LoadingScreen.SetActive(false);
        // The handbrake button is kept active so it can be pressed, but its Image starts hidden;
        // HandBreackButton uses that Image's enabled flag as the brake state.
        if (!HandBrake_UI.activeInHierarchy)
        {
            HandBrake_UI.SetActive(true);
            HandBrake_UI.GetComponent<Image>().enabled = false;
        }

        // On the first run scene 0 is stored; afterwards ActiveScene mirrors what the last Scene
        // method or HomeCall wrote.
        if (!PlayerPrefs.HasKey("ThisScene"))
        {
            ActiveScene = 0;
            PlayerPrefs.SetInt("ThisScene", ActiveScene);
        }
        else
        {
            ActiveScene = PlayerPrefs.GetInt("ThisScene");
        }

        // Restores the spawn city chosen through CitySelected, storing index 0 on the first run.
        // The stored index must stay within SpawnPoints.
        if (!PlayerPrefs.HasKey("SpawnPoint"))
        {
            SpawnPoint = SpawnPoints[0];
            PlayerPrefs.SetInt("SpawnPoint", 0);
        }
        else
        {
            int spwNum = PlayerPrefs.GetInt("SpawnPoint");
            SpawnPoint = SpawnPoints[spwNum];
        }


        // Each PanelSettings call first hides every panel, so the call made from the scene name
        // below replaces this layout; only the last call decides what is shown.
        if (ActiveScene == 1)
        {
            PanelSettings(1);
        }
        else if (ActiveScene == 2)
        {
            PanelSettings(16);
        }
        else
        {
            PanelSettings(0);
        }




        if (SceneManager.GetActiveScene().name == "Home")
        {
            GetPlayerProfile();
            PanelSettings(16);
            // ifAdShow is static, so the value last set by setAdShow carries over across scene
            // loads.
            SpacialOfferButton.SetActive(ifAdShow);
        }
        else if (SceneManager.GetActiveScene().name == "garage")
        {
            GetPlayerProfile();
            VersionText.text = "Version V" + Application.version;
            PanelSettings(0);
        }
        else
        {
            PanelSettings(1);
        }



        // On the first run the value already set on the component is saved; after that the stored
        // value wins.
        if (!PlayerPrefs.HasKey("Tutorial"))
        {
            PlayerPrefs.SetInt("Tutorial", TutorialOn);
        }
        else
        {
            TutorialOn = PlayerPrefs.GetInt("Tutorial");
        }
        // Time.timeScale is static and survives scene loads, so a game left paused by
        // PanelSettings(4) would otherwise start frozen.
        GameContinue();
        PlayerUpdate();

        // Asks the social platform to sign in when the player is not signed in already.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(
              (bool success) =>
              {
                  if (!Social.localUser.authenticated)
                  {

                      if (PlayerPrefs.GetString("name") != string.Empty)
                      {
                          string name = PlayerPrefs.GetString("name");

                      }
                  }
              });
        }

        // Shows the signed-in player's avatar, or the guest image when signed out.
        StartCoroutine(downloadImg());

        // Clears the one-shot accelerator tutorial flag and both speeding flags, so the first
        // speeding spell after a load is fined again.
        AccelActive = false;
        SpeedLimitFifty = false;
        SpeedLimitEighty = false;
        // In PlayOne all pick points are shown, the truck is moved to the saved spawn, the job
        // list is filled and the minimap is pointed at the truck.
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            PickPointActive(0, 1);
            int spwNum = PlayerPrefs.GetInt("SpawnPoint");
            playerIns.transform.position = SpawnPoints[spwNum].transform.position;
            playerIns.transform.rotation = SpawnPoints[spwNum].transform.rotation;
            JobStatus();
            GetMapTartget();
        }


    }

    public void GameUpdate()
    {

        // While the truck panel is open outside PlayTwo, prices, gold and the buy buttons are
        // refreshed every frame from PlayerPrefs.
        if (SceneManager.GetActiveScene().name != "PlayTwo")
        {
            if (TruckPanel.activeInHierarchy)
            {
                CheckTruckPrice();
            }
        }

        // PlayTwo only tracks speed and mission status; PlayOne below also drives engine UI,
        // steering and camera checks.
        if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            if (playerIns != null)
            {
                speed = Controls.speed;
            }
            CheckMissionStatus();
        }

        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            if (playerIns != null)
            {
                EngineStartOn = Controls.engineRunning;
            }

            // The engine icon is shown only while the engine runs and the pause panel is hidden.
            if (EngineStartOn)
            {
                if (PausePanel.activeInHierarchy)
                {
                    EngineStart_UI.GetComponent<Image>().enabled = false;
                }
                else
                {
                    EngineStart_UI.SetActive(true);
                    EngineStart_UI.GetComponent<Image>().enabled = true;
                }

                // AccelActive makes this tutorial step run once per load, the first frame the
                // engine is running.
                if (TutorialOn == 1)
                {
                    if (!AccelActive)
                    {
                        AccelActive = true;
                        TutorialSetting(2);
                    }
                }
            }
            else
            {
                EngineStart_UI.GetComponent<Image>().enabled = false;
            }



            if (playerIns != null)
            {
                speed = Controls.speed;
            }

            // Re-applied every frame, so opening the pause panel turns wheel steering off and
            // closing it turns it back on.
            if (SteeringGet)
            {
                if (!PausePanel.activeInHierarchy)
                {
                    Controls.steeringWheelControl = true;
                }
                else
                {
                    Controls.steeringWheelControl = false;
                }
            }
            else
            {
                Controls.steeringWheelControl = false;
            }

            // Runs after speed is copied above, so fines and the speed label use this frame's
            // value.
            CheckMissionStatus();
            CheckCamView();
        }


    }

    public void getDirection()
    {
        cangoreverse = !cangoreverse;
    }

    /// <summary>
    /// Colours the chosen control label and shows its tick, and in PlayOne pushes the mode into the
    /// controller: 1 is steering wheel, 2 touch buttons, 3 accelerometer. With no saved key it only
    /// stores 2, leaving the labels white until the next call.
    /// </summary>
    public void CheckControls()
    {
        SteerText.color = Color.white;
        AccelerometerText.color = Color.white;
        TouchText.color = Color.white;

        if (PlayerPrefs.HasKey("ControlsSet"))
        {
            int controlsSet = PlayerPrefs.GetInt("ControlsSet");
            if (controlsSet == 1)
            {
                SteerOn.SetActive(true); TouchOn.SetActive(false); AccelerometerOn.SetActive(false);
                SteerText.color = ControlColor;
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    Controls.steeringWheelControl = true;
                    Controls.useAccelerometerForSteer = false;
                    SteeringGet = true;
                }
            }
            else if (controlsSet == 2)
            {
                SteerOn.SetActive(false); TouchOn.SetActive(true); AccelerometerOn.SetActive(false);
                TouchText.color = ControlColor;
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    Controls.steeringWheelControl = false;
                    Controls.useAccelerometerForSteer = false;
                    SteeringGet = false;
                }
            }
            else if (controlsSet == 3)
            {
                SteerOn.SetActive(false); TouchOn.SetActive(false); AccelerometerOn.SetActive(true);
                AccelerometerText.color = ControlColor;
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    Controls.steeringWheelControl = false;
                    Controls.useAccelerometerForSteer = true;
                    SteeringGet = false;
                }
            }

        }
        else
        {
            PlayerPrefs.SetInt("ControlsSet", 2);
        }

    }



    /// <summary>
    /// Initialises the Google Play Games platform with saved games, email, server auth code and ID
    /// token requests, activates it, starts the avatar download, and copies the effect and music
    /// slider values onto the truck's SoundManager.
    /// </summary>
    void AchivementCheck()
    {
        PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .RequestEmail()
            .RequestServerAuthCode(false)
            .RequestIdToken()
            .Build());
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();
        PlayerName = "";


        StartCoroutine(downloadImg());

        // Without a player truck, the first SoundManager found in the scene gets the volumes
        // instead.
        if (playerIns)
        {
            if (playerIns.GetComponent<SoundManager>().Horn)
            {
                playerIns.GetComponent<SoundManager>().Horn.volume = EffectSlider.value;
            }
            if (playerIns.GetComponent<SoundManager>().BGMusic)
            {
                playerIns.GetComponent<SoundManager>().BGMusic.volume = MusicSlider.value;
            }
        }
        else
        {
            if (FindObjectOfType<SoundManager>().Horn)
            {
                FindObjectOfType<SoundManager>().Horn.volume = EffectSlider.value;
            }
            FindObjectOfType<SoundManager>().BGMusic.volume = MusicSlider.value;
        }
    }


    public void showMyAchievement()
    {
    }

    Sprite _myImage;

    /// <summary>
    /// When signed in, downloads the Play Games avatar, turns it into a sprite and shows it. If the
    /// player is signed out, or no sprite results, the guest image is shown.
    /// </summary>
    IEnumerator downloadImg()
    {
        if (Social.localUser.authenticated)
        {
            // The 1×1 texture is only a holder; LoadImageIntoTexture resizes it to the downloaded
            // image.
            Texture2D texture = new Texture2D(1, 1);
            WWW www = new WWW(PlayGamesPlatform.Activate().GetUserImageUrl());

            // Suspends the coroutine until the download finishes.
            yield return www;

            // Sign-in is checked again because the player may have signed out during the download.
            if (www != null && Social.localUser.authenticated)
            {
                www.LoadImageIntoTexture(texture);
            }

            if (texture != null)

                _myImage = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

            if (_myImage != null && Social.localUser.authenticated)
            {
                PlayerImage.sprite = _myImage;
            }
            else
            {
                PlayerImage.sprite = PlayerGuestImage;
            }

            texture = null;
            www = null;
        }
        else
        {
            PlayerImage.sprite = PlayerGuestImage;
        }
        StopCoroutine(downloadImg());

    }


    /// <summary>
    /// Deletes every PlayerPrefs key, so the next GameStart takes each first-run branch: truck 0,
    /// 500 gold, spawn 0 and touch controls.
    /// </summary>
    public void ResetSaveData()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("Data Reset Done");
    }

    public void GetGameLink()
    {
    }

    public void MoreGames(string AppLink)
    {
    }


    /// <summary>
    /// Makes the main camera clear to the skybox.
    /// </summary>
    public void SceneOne()
    {
        Camera.main.clearFlags = CameraClearFlags.Skybox;
        Camera.main.backgroundColor = Color.black;
    }

    /// <summary>
    /// Stores scene 1 in ThisScene for the next GameStart and shows the loading screen before the
    /// load begins.
    /// </summary>
    public void SceneTwo()
    {
        PlayerPrefs.SetInt("ThisScene", 1);
        ActiveScene = PlayerPrefs.GetInt("ThisScene");

        LoadingScreen.SetActive(true);


        // Leaving Home or the garage sets the Preview key to 1 before the load.
        if (SceneManager.GetActiveScene().name == "Home" || SceneManager.GetActiveScene().name == "garage")
        {
            ShowPreview = 1;
            PlayerPrefs.SetInt("Preview", ShowPreview);
        }
        // With UseLoadProgress, scene 1 means the scene named Home; the other branch loads build
        // index 1, so both agree only when Home is at index 1.
        if (UseLoadProgress)
        {
            LoadSceneByNumber(1);
        }
        else
        {
            SceneManager.LoadScene(1);
        }

    }

    /// <summary>
    /// Stores scene 2 and loads PlayOne, ending any mission in progress there first.
    /// </summary>
    public void SceneThree()
    {
        PlayerPrefs.SetInt("ThisScene", 2);
        ActiveScene = PlayerPrefs.GetInt("ThisScene");
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            MissionActive = false;
        }
        LoadingScreen.SetActive(true);


        // Preview is 1 when coming from Home or the garage and 0 from any other scene.
        if (SceneManager.GetActiveScene().name == "Home" || SceneManager.GetActiveScene().name == "garage")
        {
            ShowPreview = 1;
            PlayerPrefs.SetInt("Preview", ShowPreview);
        }
        else
        {
            ShowPreview = 0;
            PlayerPrefs.SetInt("Preview", ShowPreview);
        }
        if (UseLoadProgress)
        {
            LoadSceneByNumber(2);
        }
        else
        {
            SceneManager.LoadScene(2);
        }
    }


    /// <summary>
    /// Stores scene 3 and loads PlayTwo, clearing MissionActive first when called from PlayTwo
    /// itself.
    /// </summary>
    public void SceneFour()
    {
        PlayerPrefs.SetInt("ThisScene", 3);
        ActiveScene = PlayerPrefs.GetInt("ThisScene");
        if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            MissionActive = false;
        }
        LoadingScreen.SetActive(true);
        if (UseLoadProgress)
        {
            LoadSceneByNumber(3);
        }
        else
        {
            SceneManager.LoadScene(3);
        }
    }

    public void Retry()
    {
        SceneTwo();
    }

    /// <summary>
    /// Returns from the completion screen to driving: plays the transition back, restores the
    /// minimap, mission trigger and truck physics, removes the trailer, shows all pick points and
    /// toggles the goods info panel.
    /// </summary>
    public void MissionContinue()
    {

        UIAnimation.instance.CompleteToGame();

        QualityPanel.SetActive(false);
        MiniMap.SetActive(true);
        currentMissionTrigger.SetActive(true);
        PlayerHoltGo();
        TrailerUnload();
        if (TutorialOn == 1)
        {
            TutorialSetting(5);
        }
        PickPointActive(0, 1);
        GetGoodsInfo();
    }

    /// <summary>
    /// Runs when a delivery completes: shows the completion screen, removes the trailer, disables
    /// the accept button, advances the delivery counters and reports any delivery achievements
    /// reached.
    /// </summary>
    public void MissionUiTrigger()
    {
        UIAnimation.instance.CompleteJob();
        SpacialPurchaseCheck();
        MiniMap.SetActive(false);
        TrailerM.TrailerOff();
        NewAcceptButtonScript.instance.ThisButton.interactable = false;
        // The first call stores 0 without counting. Later calls save stored + 1, also kept in
        // dropCount.
        if (!PlayerPrefs.HasKey("DropCount"))
        {
            PlayerPrefs.SetInt("DropCount", 0);
        }
        else
        {
            dropCount = PlayerPrefs.GetInt("DropCount") + 1;
            PlayerPrefs.SetInt("DropCount", dropCount);
        }

        // Same counting rule as DropCount, and dropCount is overwritten here, so afterwards it
        // holds the per-city count, not the total.
        if (!PlayerPrefs.HasKey("DropCountCity"))
        {
            PlayerPrefs.SetInt("DropCountCity", 0);
        }
        else
        {
            dropCount = PlayerPrefs.GetInt("DropCountCity") + 1;
            PlayerPrefs.SetInt("DropCountCity", dropCount);
        }

        // Achievement flags are written only inside the report callback, so while signed out
        // nothing is stored and the report is tried again on the next delivery.
        if (!PlayerPrefs.HasKey("FirstJobDone") || PlayerPrefs.GetInt("FirstJobDone") == 0)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_FIRST_JOB", 100, (bool success) =>
                {
                    PlayerPrefs.SetInt("FirstJobDone", 1);
                });
            }
        }
        // The second-drop achievement is only considered once FirstJobDone has been stored as 1.
        if (PlayerPrefs.GetInt("FirstJobDone") == 1)
        {

            if (!PlayerPrefs.HasKey("drop2") || PlayerPrefs.GetInt("drop2") == 0)
            {
                if (Social.localUser.authenticated)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_DROP_TWO", 100, (bool success) =>
                    {
                        PlayerPrefs.SetInt("drop2", 1);
                    });
                }
            }

        }
        // Because the first delivery stores 0, DropCountCity equals 4 on the fifth delivery,
        // DropCount equals 3 on the fourth and 5 on the sixth. The checks need exact equality, so
        // each milestone is only reported on that one delivery.
        if (PlayerPrefs.GetInt("DropCountCity") == 4)
        {
            if (!PlayerPrefs.HasKey("dropcity4") || PlayerPrefs.GetInt("dropcity4") == 0)
            {
                if (Social.localUser.authenticated)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_DROP_CITY_FOUR", 100, (bool success) =>
                    {
                        PlayerPrefs.SetInt("dropcity4", 1);
                    });
                }
            }
        }

        if (PlayerPrefs.GetInt("DropCount") == 5)
        {
            if (!PlayerPrefs.HasKey("drop5") || PlayerPrefs.GetInt("drop5") == 0)
            {
                if (Social.localUser.authenticated)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_DROP_FIVE", 100, (bool success) =>
                    {
                        PlayerPrefs.SetInt("drop5", 1);
                    });
                }
            }
        }

        if (PlayerPrefs.GetInt("DropCount") == 3)
        {
            if (!PlayerPrefs.HasKey("twin") || PlayerPrefs.GetInt("twin") == 0)
            {
                if (Social.localUser.authenticated)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_TWIN", 100, (bool success) =>
                    {
                        PlayerPrefs.SetInt("twin", 1);
                    });
                }
            }
        }

    }

    public void RetryTransform()
    {
        SpawnOnStart();
    }

    /// <summary>
    /// Restores normal time and clears the pause flag; PanelSettings cases 4, 6, 7, 19 and 20 are
    /// the ones that set timeScale to 0.
    /// </summary>
    public void GameContinue()
    {
        Time.timeScale = 1f;
        PauseGame = false;

    }

    /// <summary>
    /// Clears free mode for the next load, unpauses, stores scene 0, rewinds the fade panel tween
    /// and loads build index 0 with the loading screen shown.
    /// </summary>
    public void HomeCall()
    {
        ActiveFreeMode(0);

        GameContinue();

        PlayerPrefs.SetInt("ThisScene", 0);
        ActiveScene = PlayerPrefs.GetInt("ThisScene");
        UIAnimation.instance.FadePanel.DOPlayBackwards();
        if (ActiveScene == 1)
        {
            if (TutorialOn == 0)
            {
                TutorialSetting(6);
            }
        }
        LoadingScreen.SetActive(true);

        if (UseLoadProgress)
        {
            LoadSceneByNumber(0);
        }
        else
        {
            SceneManager.LoadSceneAsync(0);
        }

    }

    /// <summary>
    /// Stores a flag key before quitting. Application.Quit has no effect in the editor.
    /// </summary>
    public void QuitGame()
    {
        PlayerPrefs.SetInt("ChartBoostOn", 1);

        Application.Quit();
    }

    /// <summary>
    /// Closes the exit prompt, resets UIAnimation and replays the transition chosen by screenNum.
    /// It then rewinds the settings fade and every exit-menu tween, restores wheel steering in
    /// PlayOne when mode 1 is saved, and unpauses.
    /// </summary>
    public void ExitToGame()
    {

        ExitPanel.SetActive(false);
        UIAnimation.instance.DoReset();

        if (UIAnimation.instance.screenNum == 0) //from store
        {
            UIAnimation.instance.StoreToGarage();
        }
        else if (UIAnimation.instance.screenNum == 1)//from garage
        {
            UIAnimation.instance.GarageToStore();
        }
        else if (UIAnimation.instance.screenNum == 2) //from setting garage
        {
            UIAnimation.instance.StoreToGarage();
        }
        else if (UIAnimation.instance.screenNum == 3) //from Citymap
        {
            UIAnimation.instance.GarageToCityMap();
        }
        else if (UIAnimation.instance.screenNum == 4) //from Jobpage
        {
            UIAnimation.instance.GameToJobPage();
        }
        else if (UIAnimation.instance.screenNum == 5) //from CompletePage
        {
            UIAnimation.instance.CompleteJob();
        }

        UIAnimation.instance.FadeSettingPanel.gameObject.SetActive(false);
        UIAnimation.instance.FadeSettingPanel.DOPlayBackwards();

        foreach (DOTweenAnimation anim in UIAnimation.instance.ExitMenu)
        {
            anim.DOPlayBackwards();
        }

        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            if (PlayerPrefs.GetInt("ControlsSet") == 1)
            {
                SteeringGet = true;
            }
        }

        GameContinue();
    }

    /// <summary>
    /// Clears PlayerName, then loads the saved gold and shows it.
    /// </summary>
    void GetPlayerProfile()
    {
        if (PlayerPrefs.HasKey("PlayerName"))
        {

        }
        PlayerName = "";
        GetGold();
    }

    /// <summary>
    /// On the first run 500 gold is seeded and saved; otherwise the saved value is loaded. Both
    /// paths refresh GoldText.
    /// </summary>
    public void GetGold()
    {
        if (!PlayerPrefs.HasKey("MyMoney"))
        {
            Gold = 500;

            PlayerPrefs.SetInt("MyMoney", Gold);
            Gold = PlayerPrefs.GetInt("MyMoney");
            GoldText.text = Gold.ToString();
        }
        else
        {
            Gold = PlayerPrefs.GetInt("MyMoney");
            GoldText.text = Gold.ToString();
        }

    }

    /// <summary>
    /// Adds money, saves it, and lets GetGold reload and display it. For example, 500 gold plus 250
    /// is stored and shown as 750. A negative amount subtracts.
    /// </summary>
    public void GetMoreGold(int money)
    {
        Gold = Gold + money;
        PlayerPrefs.SetInt("MyMoney", Gold);
        GetGold();
    }

    /// <summary>
    /// Saves the in-memory Gold without reloading it, for callers that already changed the field.
    /// </summary>
    public void SetGold()
    {
        PlayerPrefs.SetInt("MyMoney", Gold);
        GoldText.text = Gold.ToString();
    }

    /// <summary>
    /// Called every frame while the truck panel is open. A price of 0 means the truck is owned: the
    /// buy controls hide and Drive is enabled; any other price shows the buy controls and disables
    /// Drive.
    /// </summary>
    void CheckTruckPrice()
    {
        if (TruckPanel.activeInHierarchy)
        {
            GetGold();
            CheckTruckPrefs(false);
            NameText.text = TruckName[CurrentTruck];
            PriceText.text = TruckPriceString[CurrentTruck];
            if (TruckPrice[CurrentTruck] != 0)
            {
                BuyInGarage.SetActive(true);
                PriceTextButton.SetActive(true);
                DriveButton.interactable = false;
            }
            else
            {
                BuyInGarage.SetActive(false);
                PriceTextButton.SetActive(false);
                DriveButton.interactable = true;
            }

            // AdRemove 1 unlocks truck index 6, and UnlockAllTruck 1 unlocks every truck; neither
            // changes the stored prices.
            if (PlayerPrefs.GetInt("AdRemove") == 1)

            {
                if (CurrentTruck == 6)
                {
                    BuyInGarage.SetActive(false);
                    PriceTextButton.SetActive(false);
                    DriveButton.interactable = true;
                }
            }

            if (PlayerPrefs.GetInt("UnlockAllTruck") == 1)
            {

                BuyInGarage.SetActive(false);
                PriceTextButton.SetActive(false);
                DriveButton.interactable = true;

            }

            // Prev is disabled at truck 0 and Next at index 6 or above; only the middle case turns
            // both back on.
            if (CurrentTruck <= 0)
            {
                UIAnimation.instance.Prev.interactable = false;
            }
            else if (CurrentTruck >= 6)
            {
                UIAnimation.instance.Next.interactable = false;
            }
            else
            {
                UIAnimation.instance.Prev.interactable = true;
                UIAnimation.instance.Next.interactable = true;
            }
        }
    }

    /// <summary>
    /// If Gold covers the price, it is paid, the truck's price becomes 0 to mark it owned, and gold
    /// and all prices are saved. For example, 3000 gold and a 2000 price leave 1000. Otherwise a
    /// native ad with a coin reward tag is requested when ads are on, or a not-enough-coins prompt
    /// opens.
    /// </summary>
    public void BuyTruck()
    {
        if (Gold >= TruckPrice[CurrentTruck])
        {
            Gold = Gold - TruckPrice[CurrentTruck];
            TruckPrice[CurrentTruck] = 0;

            SetGold();
            CheckTruckPrefs(true);
        }
        else
        {

            if (ifAdShow)
            {
                // Calls a static method on the app's Android activity through the Unity Java
                // bridge, passing the placement tag.
                AndroidJavaClass javaClass = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity");
                javaClass.CallStatic("ShowAd", "AdCoin");
            }
            else
            {
                // Sets the prompt's first Text and hides its second Button, counting inactive
                // buttons, so the layout of that prompt's children matters.
                NoCoinPromptPanel.GetComponentsInChildren<Text>()[0].text = "您的金币不足";
                NoCoinPromptPanel.GetComponentsInChildren<Button>(true)[1].gameObject.SetActive(false);
                NoCoinPromptPanel.SetActive(true);
            }

        }

    }

    /// <summary>
    /// Maps array index to key: 0 to Truck4, 1 to Truck3, 2 to Truck0, 3 to Truck1, 4 to Truck2, 5
    /// to Truck5 and 6 to Truck6. With CheckOn every price is written; without it, saved prices
    /// replace the array and only missing keys are seeded from it.
    /// </summary>
    void CheckTruckPrefs(bool CheckOn)
    {
        if (CheckOn)
        {
            for (int i = 0; i < TruckPrice.Length; i++)
            {
                string key = string.Empty;
                if (i == 0) key = "Truck4";
                else if (i == 1) key = "Truck3";
                else if (i == 2) key = "Truck0";
                else if (i == 3) key = "Truck1";
                else if (i == 4) key = "Truck2";
                else if (i == 5) key = "Truck5";
                else if (i == 6) key = "Truck6";
                if (!PlayerPrefs.HasKey(key))
                {
                    PlayerPrefs.SetInt(key, TruckPrice[i]);
                }
                else
                {
                    PlayerPrefs.SetInt(key, TruckPrice[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < TruckPrice.Length; i++)
            {
                string key = string.Empty;
                if (i == 0) key = "Truck4";
                else if (i == 1) key = "Truck3";
                else if (i == 2) key = "Truck0";
                else if (i == 3) key = "Truck1";
                else if (i == 4) key = "Truck2";
                else if (i == 5) key = "Truck5";
                else if (i == 6) key = "Truck6";
                if (!PlayerPrefs.HasKey(key))
                {
                    PlayerPrefs.SetInt(key, TruckPrice[i]);
                }
                else
                {
                    TruckPrice[i] = PlayerPrefs.GetInt(key);
                }
            }

        }

        // Compares the stored values of Truck0, Truck1 and Truck2 with 1 in that order and reports
        // on the first match; FirstBuy is set only by the report callback.
        if (!PlayerPrefs.HasKey("FirstBuy") || PlayerPrefs.GetInt("FirstBuy") == 0)
        {
            if (PlayerPrefs.GetInt("FirstBuy") == 0 || !PlayerPrefs.HasKey("FirstBuy"))
            {
                if (PlayerPrefs.GetInt("Truck0") == 1)
                {
                    if (Social.localUser.authenticated)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_FIRST_BUY", 100, (bool success) =>
                        {
                            PlayerPrefs.SetInt("FirstBuy", 1);
                        });
                    }
                }
                else if (PlayerPrefs.GetInt("Truck1") == 1)
                {
                    if (Social.localUser.authenticated)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_FIRST_BUY_ALT", 100, (bool success) =>
                        {
                            PlayerPrefs.SetInt("FirstBuy", 1);
                        });
                    }
                }
                else if (PlayerPrefs.GetInt("Truck2") == 1)
                {
                    if (Social.localUser.authenticated)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_FIRST_BUY_ALT", 100, (bool success) =>
                        {
                            PlayerPrefs.SetInt("FirstBuy", 1);
                        });
                    }
                }
            }

        }


    }

    public void GetMapTartget()
    {
        // Points the minimap at the selected truck object from the playerTruck array.
        bl_MiniMap.instance.m_Target = playerTruck[CurrentTruck];
    }

    public void PlayGame()
    {
        RCCCarChange.instance.SelectClick();
    }

    public void MapClick()
    {
        // In full-screen mode both anchors go to the centre; otherwise the stored MapMin and
        // MapMax anchors are restored.
        if (bl_MiniMap.isFullScreen)
        {
            MiniMap.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            MiniMap.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
        }
        else
        {
            MiniMap.GetComponent<RectTransform>().anchorMin = MapMin;
            MiniMap.GetComponent<RectTransform>().anchorMax = MapMax;
        }
    }

    /// <summary>
    /// The visible GFI indicator means forward, so a press switches to reverse and the next press
    /// switches back.
    /// </summary>
    public void GearChange()
    {
        if (GFI.activeInHierarchy)
        {
            GBI.SetActive(true);
            GFI.SetActive(false);
            GearUp = false;
        }
        else
        {
            GBI.SetActive(false);
            GFI.SetActive(true);
            GearUp = true;
        }
    }

    /// <summary>
    /// Restores time and truck physics. If the job panel is open, it shows the minimap and re-arms
    /// the mission trigger after 10 seconds, then plays the job-page-to-game transition.
    /// </summary>
    public void DeclineMission()
    {
        Time.timeScale = 1f;
        PlayerHoltGo();
        if (JobPanel.gameObject.activeInHierarchy)
        {
            MiniMap.SetActive(true);
            StartCoroutine(MissionTriggerActive());
        }

        // Wheel steering was turned off when the job panel opened, so mode 1 turns it back on
        // here.
        if (PlayerPrefs.GetInt("ControlsSet") == 1)
        {
            SteeringGet = true;
        }
        UIAnimation.instance.JobPageToGame();
    }

    IEnumerator MissionTriggerActive()
    {
        // WaitForSeconds uses scaled time, so the 10 seconds pause while Time.timeScale is 0.
        yield return new WaitForSeconds(10);
        currentMissionTrigger.SetActive(true);
        StopCoroutine(MissionTriggerActive());
    }

    /// <summary>
    /// Resets goods health to full and clears levelComplete, opens the driving HUD and loads the
    /// mission trailer. It then clears double-reward flags on all four bonus scripts, zeroes the
    /// saved failure-page counters and their UIAnimation copies, and notifies FuelSystem.
    /// </summary>
    public void AcceptMission()
    {

        if (PlayerPrefs.GetInt("ControlsSet") == 1)
        {
            SteeringGet = true;
        }
        TutorialSetting(3);
        GoodsDamageSlider.maxValue = MaxHealth;
        GoodsDamageSlider.value = MaxHealth;

        TImerScript.instance.levelComplete = false;
        QualityPanel.SetActive(true);
        if (JobPanel.gameObject.activeInHierarchy)
        {
            JobPanel.SetActive(false);
            MiniMap.SetActive(true);
            PlayPanel.SetActive(true);
            MinMapObj.SetActive(true);
        }
        ActiveOnMissionTrailer();

        UIAnimation.instance.JobPageToGame();
        TotalRev.doubleReward = false;
        JobBonus.doubleReward = false;
        TimeBonus.doubleReward = false;
        DistBonus.doubleReward = false;

        PlayerPrefs.SetInt("FallPageSave", 0);
        PlayerPrefs.SetInt("HealthPageSave", 0);
        PlayerPrefs.SetInt("TimeOutPageSave", 0);
        PlayerPrefs.SetInt("WorkerPageSave", 0);
        UIAnimation.instance.FallNum = 0;
        UIAnimation.instance.HealthNum = 0;
        UIAnimation.instance.TimeNum = 0;
        UIAnimation.instance.KillNum = 0;
        FuelSystem.instance.NotiFiFuelFillCity(true);
    }

    public void MissionPanelActivate()
    {
        SteeringGet = false;
        if (!JobPanel.gameObject.activeInHierarchy)
        {
            MiniMap.SetActive(false);
            UIAnimation.instance.GameToJobPage();
            if (!PlayerPrefs.HasKey("FirstJobDone") || PlayerPrefs.GetInt("FirstJobDone") == 0)
            {
                if (Social.localUser.authenticated)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_FIRST_JOB", 100, (bool success) =>
                    {
                        PlayerPrefs.SetInt("FirstJobDone", 1);
                    });
                }
            }
        }
    }

    /// <summary>
    /// PlayerTrailer is indexed by city number; the trailer model inside it comes from the current
    /// mission's _trailerIndex.
    /// </summary>
    void ActiveOnMissionTrailer()
    {
        int cityIndex = NewGameManager.instance._currentCityNo;
        int trailerIndex = NewGameManager.instance._gmMissionsLevels[cityIndex]._missions[NewGameManager.instance._currMissionIndex]._trailerIndex;
        PlayerTrailer[cityIndex].GetComponent<TrailerManager>().GetTrailer(trailerIndex);
    }

    /// <summary>
    /// Hides the tutorial panel and every tutorial step object.
    /// </summary>
    public void TutorialSetting(int num)
    {
        TutorialPanel.SetActive(false);
        StartTut.SetActive(false);
        AcceleratorTut.SetActive(false);
        TrailerTut.SetActive(false);
        MapTut.SetActive(false);
        NewTut.SetActive(false);

    }

    /// <summary>
    /// Sends a debug message carrying Num to the Android side, hides every panel listed
    /// (SettingBack is switched on instead), then shows the set for Num. Cases 2, 3, 10, 12, 17 and
    /// 25 leave everything hidden.
    /// </summary>
    public void PanelSettings(int Num)
    {
        AndroidJavaClass javaClass = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity");
        javaClass.CallStatic("ShowTestMesssage", "----------------PanelSettings---------------------" + Num);

        PlayPanel.SetActive(false);
        TimerPanel.SetActive(false);
        MiniMap.SetActive(false);
        GoodsPanel.SetActive(false);
        TimeOutPanel.SetActive(false);
        PausePanel.SetActive(false);
        SettingPanel.SetActive(false);
        InfoPanel.SetActive(false);
        StorePanel.SetActive(false);
        CompletePanel.SetActive(false);

        HomeGarage.SetActive(false);
        GarageMiddlePanel.SetActive(false);
        JobPanel.SetActive(false);
        ProfileTopPanel.SetActive(false);
        ProfileBottomPanel.SetActive(false);
        FinePanel.SetActive(false);
        GoodsInfoPanel.SetActive(false);
        CityMapPanel.SetActive(false);
        LoadingScreen.SetActive(false);
        MinMapObj.SetActive(false);
        SettingBack.SetActive(true);
        TruckPanel.SetActive(false);
        TrailerPanel.SetActive(false);
        switch (Num)
        {
            // Garage layout: home garage, middle panel and both profile bars.
            case 0:
                HomeGarage.SetActive(true);
                GarageMiddlePanel.SetActive(true);
                ProfileTopPanel.SetActive(true);
                ProfileBottomPanel.SetActive(true);
                break;
            // Driving HUD. The goods quality bar shows only during a mission.
            case 1:
                if (TutorialOn == 1)
                {
                    TutorialSetting(1);
                }
                if (MissionActive)
                {
                    QualityPanel.SetActive(true);
                }
                else
                {
                    QualityPanel.SetActive(false);
                }
                MinMapObj.SetActive(true);
                PlayPanel.SetActive(true);
                TimerPanel.SetActive(true);
                MiniMap.SetActive(true);

                break;
            case 2:

                break;
            case 3:

                break;
            // Pause: freezes time, marks the game paused and shows settings with the pause panel
            // in place of the back button.
            case 4:
                Time.timeScale = 0f;
                PauseGame = true;
                SettingPanel.SetActive(true);
                SettingBack.SetActive(false);
                PausePanel.SetActive(true);
                break;

            case 5:
                SettingPanel.SetActive(true);
                break;
            // Time-out and goods screens freeze time until another case or GameContinue restores
            // it.
            case 6:
                Time.timeScale = 0f;
                TimeOutPanel.SetActive(true);
                break;
            case 7:
                Time.timeScale = 0f;
                GoodsPanel.SetActive(true);
                break;
            case 8:
                UIAnimation.instance.CompleteJob();
                break;
            case 9:
                JobPanel.SetActive(true);
                break;
            case 10:

                break;
            // Flips InfoPanelON and restores the garage layout, then blanks and hides the first
            // Text under the profile top bar.
            case 11:
                if (!InfoPanelON)
                {
                    InfoPanelON = true;
                }
                else
                {
                    InfoPanelON = false;
                    InfoPanel.SetActive(false);
                }
                GarageMiddlePanel.SetActive(true);
                HomeGarage.SetActive(true);
                ProfileTopPanel.SetActive(true);
                ProfileBottomPanel.SetActive(true);

                if (ProfileTopPanel != null)
                {
                    if (ProfileTopPanel.GetComponentsInChildren<Text>().Length != 0)
                    {
                        ProfileTopPanel.GetComponentsInChildren<Text>()[0].text = "";
                        ProfileTopPanel.GetComponentsInChildren<Text>()[0].gameObject.SetActive(false);
                    }
                }


                break;

            case 12:

                break;

            // Cases 13 to 15 save control mode 1, 2 or 3 and open settings. When paused, the pause
            // panel stays and SettingBack hides. In PlayTwo the wheel stays off even for mode 1;
            // PlayerReference turns it on at load when mode 1 is saved.
            case 13:
                PlayerPrefs.SetInt("ControlsSet", 1);
                SettingPanel.SetActive(true);
                if (PauseGame)
                {
                    SettingBack.SetActive(false);
                    PausePanel.SetActive(true);
                }
                else
                {
                    SettingBack.SetActive(true);
                    PausePanel.SetActive(false);
                }
                SteerOn.SetActive(true);
                TouchOn.SetActive(false);
                AccelerometerOn.SetActive(false);
                SteerText.color = ControlColor;
                AccelerometerText.color = Color.white;
                TouchText.color = Color.white;
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    Controls.useAccelerometerForSteer = false;
                    Controls.steeringWheelControl = true;
                    SteeringGet = true;
                }
                if (SceneManager.GetActiveScene().name == "PlayTwo")
                {
                    Controls.steeringWheelControl = false;
                    Controls.useAccelerometerForSteer = false;
                }
                break;


            // Touch mode clears SteeringGet in every scene, so GameUpdate stops re-enabling the
            // wheel.
            case 14:
                PlayerPrefs.SetInt("ControlsSet", 2);
                SettingPanel.SetActive(true);
                if (PauseGame)
                {
                    SettingBack.SetActive(false);
                    PausePanel.SetActive(true);
                }
                else
                {
                    SettingBack.SetActive(true);
                    PausePanel.SetActive(false);
                }
                SteerOn.SetActive(false);
                TouchOn.SetActive(true);
                AccelerometerOn.SetActive(false);
                SteerText.color = Color.white;
                AccelerometerText.color = Color.white;
                TouchText.color = ControlColor;

                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    Controls.steeringWheelControl = false;
                    Controls.useAccelerometerForSteer = false;
                }
                if (SceneManager.GetActiveScene().name == "PlayTwo")
                {
                    Controls.steeringWheelControl = false;
                    Controls.useAccelerometerForSteer = false;
                }
                SteeringGet = false;
                break;
            // Accelerometer mode turns on accelerometer steering in both play scenes.
            case 15:
                PlayerPrefs.SetInt("ControlsSet", 3);
                SettingPanel.SetActive(true);
                if (PauseGame)
                {
                    SettingBack.SetActive(false);
                    PausePanel.SetActive(true);
                }
                else
                {
                    SettingBack.SetActive(true);
                    PausePanel.SetActive(false);
                }
                SteerOn.SetActive(false);
                TouchOn.SetActive(false);
                AccelerometerOn.SetActive(true);
                SteerText.color = Color.white;
                AccelerometerText.color = ControlColor;
                TouchText.color = Color.white;
                if (SceneManager.GetActiveScene().name == "PlayOne")
                {
                    Controls.steeringWheelControl = false;
                    Controls.useAccelerometerForSteer = true;
                }
                if (SceneManager.GetActiveScene().name == "PlayTwo")
                {
                    Controls.steeringWheelControl = false;
                    Controls.useAccelerometerForSteer = true;
                }
                break;


            // TruckPanel was just hidden above, so TruckPanelC takes its opening branch, and
            // outside Home it also moves the truck back to the spawn point.
            case 16:
                ProfileTopPanel.SetActive(true);
                if (ProfileTopPanel != null)
                {
                    if (ProfileTopPanel.GetComponentsInChildren<Text>().Length != 0)
                    {
                        ProfileTopPanel.GetComponentsInChildren<Text>()[0].text = "";
                        ProfileTopPanel.GetComponentsInChildren<Text>()[0].gameObject.SetActive(false);
                    }
                }
                TruckPanelC();
                break;


            case 17:


                break;


            case 18:
                SettingPanel.SetActive(true);
                break;

            // Goods-damage screen: during a mission time freezes and steering stops only when
            // goods health is 0 or below. Without a mission time runs and the quality bar hides.
            case 19:
                if (MissionActive)
                {
                    if (GoodsDamageSlider.value <= 0)
                    {
                        Time.timeScale = 0f;
                        SteeringGet = false;
                        QualityPanel.SetActive(true);
                    }
                }
                else
                {
                    Time.timeScale = 1f;
                    QualityPanel.SetActive(false);
                }
                SpacialPurchaseCheck();
                GoodsPanel.SetActive(true);
                PlayPanel.SetActive(true);
                TimerPanel.SetActive(true);
                MiniMap.SetActive(true);
                MinMapObj.SetActive(true);
                break;
            // Time-out screen: freezes time whenever a mission is active.
            case 20:
                if (MissionActive)
                {
                    Time.timeScale = 0f;
                    QualityPanel.SetActive(true);
                }
                else
                {
                    Time.timeScale = 1f;
                    QualityPanel.SetActive(false);
                }
                SpacialPurchaseCheck();
                TimeOutPanel.SetActive(true);
                PlayPanel.SetActive(true);
                MinMapObj.SetActive(true);
                TimerPanel.SetActive(true);
                MiniMap.SetActive(true);
                break;
            case 21:
                if (MissionActive)
                {
                    QualityPanel.SetActive(true);
                }
                else
                {
                    QualityPanel.SetActive(false);
                }
                PlayPanel.SetActive(true);
                MinMapObj.SetActive(true);
                TimerPanel.SetActive(true);
                MiniMap.SetActive(true);
                break;
            // Refuel reward: adds half the fuel capacity. With a max of 100, 30 becomes 80, and 70
            // ends at 100 because the slider clamps to its max.
            case 22:

                Time.timeScale = 1f;
                float halfFuelAdd = FuelSlider.maxValue / 2;
                FuelSlider.value += halfFuelAdd;
                if (MissionActive)
                {
                    QualityPanel.SetActive(true);
                }
                else
                {
                    QualityPanel.SetActive(false);
                }
                PlayPanel.SetActive(true);
                MinMapObj.SetActive(true);
                TimerPanel.SetActive(true);
                MiniMap.SetActive(true);
                break;
            // Extra-time reward: sets the timer to a quarter of the mission's full timer rather
            // than adding to it, so 20 becomes 5.
            case 23:
                Time.timeScale = 1f;
                float quarterTimer = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex]._timers;
                quarterTimer = quarterTimer / 4;
                TImerScript.instance.minutes = quarterTimer;
                if (MissionActive)
                {
                    QualityPanel.SetActive(true);
                }
                else
                {
                    QualityPanel.SetActive(false);
                }
                PlayPanel.SetActive(true);
                TimerPanel.SetActive(true);
                MinMapObj.SetActive(true);
                MiniMap.SetActive(true);
                break;
            // Fills the first four city labels by child order before showing the map.
            case 24:
                Text[] texts = CityMapPanel.GetComponentsInChildren<Text>();
                texts[0].text = "里加,拉脱维亚";
                texts[1].text = "布达佩斯,匈牙利";
                texts[2].text = "明斯特,德国";
                texts[3].text = "里斯本,葡萄牙";

                CityMapPanel.SetActive(true);
                break;
            case 25:

                break;
            case 26:
                LoadingScreen.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Adds Time.deltaTime each frame while a mission runs, so the slider gains one unit per second
    /// of scaled time until it reaches its max.
    /// </summary>
    public void GetFuel()
    {
        if (MissionActive)
        {
            if (FuelSlider.value <= FuelSlider.maxValue)
            {
                FuelSlider.value = FuelSlider.value + Time.deltaTime;
            }
            else
            {
                FuelSlider.value = FuelSlider.maxValue;
            }

        }
    }

    /// <summary>
    /// Converts world-space distance to the shown figure, cutting the integer part first. A unit is
    /// 4 m: at 250 units or more the figure is units/250 with a "km" label, 1000 units gives 4 km.
    /// Below that it is units × 4 with an "m" label: 200 units gives 800 m.
    /// </summary>
    void GetDistance()
    {
        if (MissionActive)
        {
            Transform truck = playerIns.transform;
            // The drop point comes from the current mission of the current city in NewGameManager.
            Transform dropPoint = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex]._dropPoint;
            float distance = Vector3.Distance(truck.position, dropPoint.position);
            NewDistace = distance;
            if (distance >= 250)
            {
                // The cast applies to distance only, so 1499.7 becomes 1499 / 250 = 5.996, shown
                // as 6 km.
                NewDistace = (int)distance / 250f;
                DistaceText.text = Mathf.Round(NewDistace).ToString() + " km";
            }
            else
            {
                NewDistace = (int)distance * 4f;
                DistaceText.text = Mathf.Round(NewDistace).ToString() + " m";
            }
        }
        // The speed label updates on every call, mission or not.
        SpeedText.text = Mathf.Round(speed).ToString() + " Km/h";
    }

    /// <summary>
    /// Fines and fuel only change during a mission; distance is refreshed either way because it
    /// also sets the speed label.
    /// </summary>
    void CheckMissionStatus()
    {
        if (MissionActive)
        {
            GetSpeedFine();
            GetDistance();
            GetFuel();
        }
        else
        {
            GetDistance();
        }
    }

    /// <summary>
    /// Charges 10 per missing health point, capped at 1000: max 100 with 40 left gives 600, and 0
    /// left gives 1000.
    /// </summary>
    public void GetDamageFine()
    {
        float fine = GoodsDamageSlider.maxValue - GoodsDamageSlider.value;
        fine = fine * 10;
        if (fine < 1000)
        {
            GoodsDamage = fine;
        }
        else
        {
            GoodsDamage = 1000;
        }
    }

    /// <summary>
    /// Runs one speed check, then blocks further checks until InvokeOnceInFiveSec clears
    /// OnceInFiveSec after OnceInSec seconds (5 by default). The field starts false, so the first
    /// check runs at once.
    /// </summary>
    private void GetSpeedFine()
    {
        if (!OnceInFiveSec)
        {
            if (MissionActive)
            {
                OnceInFiveSec = true;
                // Gold is reloaded from MyMoney, so the fine comes out of the saved balance.
                Gold = PlayerPrefs.GetInt("MyMoney");
                // A speed over 100 up to 110 charges a flat 100 against InCityLimit, and over 110
                // 500 against OutCityLimit. The fine is charged only while neither limit flag is set.
                // Both flags clear once speed drops to 100 or below, so each spell costs once.
                if (speed > 100 && speed <= 110)
                {
                    if (!FinePanel.activeInHierarchy)
                    {
                        if (!SpeedLimitFifty && !SpeedLimitEighty)
                        {
                            CurruntFine = 100f;
                            // A fine larger than the balance empties it to 0 instead of going
                            // negative: 60 gold against a 100 fine leaves 0.
                            if (Gold >= CurruntFine)
                            {
                                Gold = Gold - int.Parse(CurruntFine.ToString());
                            }
                            else
                            {
                                Gold = 0;
                            }

                            PlayerPrefs.SetInt("MyMoney", Gold);
                            if (speed > 70)
                            {
                                if (!PlayerPrefs.HasKey("whizz") || PlayerPrefs.GetInt("whizz") == 0)
                                {
                                    if (Social.localUser.authenticated)
                                    {
                                        Social.ReportProgress("ACHIEVEMENT_ID_WHIZZ", 100, (bool success) =>
                                        {
                                            PlayerPrefs.SetInt("whizz", 1);
                                        });
                                    }
                                }
                            }
                        }
                        // The flag and fine panel are set even when no charge was made, so the
                        // panel shows the last CurruntFine.
                        SpeedLimitFifty = true;
                        SpeedLimitEighty = false;
                        FinePanel.SetActive(true);
                        SpeedFineText.text = "限速 = " + InCityLimit + " KMPH" + "\n总罚款 = " + CurruntFine + " $";
                    }
                }
                else if (speed > 110)
                {
                    if (!FinePanel.activeInHierarchy)
                    {
                        if (!SpeedLimitEighty && !SpeedLimitFifty)
                        {
                            CurruntFine = 500f;
                            if (Gold >= CurruntFine)
                            {
                                Gold = Gold - int.Parse(CurruntFine.ToString());
                            }
                            else
                            {
                                Gold = 0;
                            }

                            PlayerPrefs.SetInt("MyMoney", Gold);
                        }
                        SpeedLimitFifty = false;
                        SpeedLimitEighty = true;
                        FinePanel.SetActive(true);
                        SpeedFineText.text = "限速 = " + OutCityLimit + " KMPH" + "\n总罚款 = " + CurruntFine + " $";
                    }
                }
                else
                {
                    // At 100 or below both flags clear and the fine panel closes.
                    SpeedLimitFifty = false;
                    SpeedLimitEighty = false;
                    FinePanel.SetActive(false);
                    SpeedFineText.text = "没有任务";
                }
            }

            // The expert achievement is checked at 100 or more, also on checks that charge
            // nothing.
            if (speed >= 100)
            {
                if (!PlayerPrefs.HasKey("expert") || PlayerPrefs.GetInt("expert") == 0)
                {
                    if (Social.localUser.authenticated)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_EXPERT", 100, (bool success) =>
                        {
                            PlayerPrefs.SetInt("expert", 1);
                        });
                    }
                }
            }

            // Schedules the flag reset, so the next check can only run after OnceInSec seconds of
            // scaled time.
            Invoke("InvokeOnceInFiveSec", OnceInSec);
        }

    }

    private void InvokeOnceInFiveSec()
    {
        OnceInFiveSec = false;
    }

    /// <summary>
    /// Toggles the goods info panel. During a mission it also fills the panel from the current
    /// mission; without one, the panel is closed.
    /// </summary>
    public void GetGoodsInfo()
    {
        if (!GoodsInfoPanel.activeInHierarchy)
        {
            GoodsInfoPanel.SetActive(true);
        }
        else
        {
            GoodsInfoPanel.SetActive(false);
        }

        if (MissionActive)
        {
            string Company = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex].CouriorCompany;
            string Cargo = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex].CouriorType;
            string Dest = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex].CouriorCity;
            string Cost = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex]._cashPoints.ToString();
            string Dist = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex].ShowDistance;
            string TravelTime = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex].ShowTime;
            // Travel time is swapped first, then every h becomes the hours word and every min the
            // minutes word, wherever they occur in the text.
            TravelTime = TravelTime.Replace("Travel time", "运输时间"); TravelTime = TravelTime.Replace("h", "小时"); TravelTime = TravelTime.Replace("min", "分钟");
            // Replaces the four English city names with Chinese ones; the same replacement is used
            // in JobStatus.
            Dest = Dest.Replace("RIGA", "里加");
            Dest = Dest.Replace("BUDAPEST", "布达佩斯");
            Dest = Dest.Replace("MUNSTER", "明斯特");
            Dest = Dest.Replace("LISBON", "里斯本");
            string MissionInfo = "公司 = " + Company + "\n" +
            "运输产品 = " + Cargo + "\n" +
            "目的地 = " + Dest + "\n" +
            "报酬 = " + Cost + " $" + "\n" +
            "运输距离 = " + Dist + "\n" + TravelTime;
            GoodsInfoText.text = MissionInfo;

        }
        else
        {
            if (GoodsInfoPanel.activeInHierarchy)
            {
                GoodsInfoPanel.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Flips the controller's headlight flag and mirrors it on the button image.
    /// </summary>
    public void HeadLightON()
    {
        Controls.headLightsOn = !Controls.headLightsOn;
        if (Controls.headLightsOn)
        {
            HeadLight_On_UI.GetComponent<Image>().enabled = true;
        }
        else
        {
            HeadLight_On_UI.GetComponent<Image>().enabled = false;
        }
    }

    /// <summary>
    /// Toggles the left indicator and turns off right and hazard. A blink coroutine is started for
    /// the new state, and any running loop ends once its own flag is cleared.
    /// </summary>
    public void TurnLeft()
    {
        turnLeftOn = !turnLeftOn;
        turnRightOn = false;
        turnBothOn = false;
        StartCoroutine(IndecatorOn());
    }

    public void TurnRight()
    {
        turnRightOn = !turnRightOn;
        turnLeftOn = false;
        turnBothOn = false;
        StartCoroutine(IndecatorOn());
    }

    /// <summary>
    /// Hazard mode sets or clears all three flags together.
    /// </summary>
    public void TurnBothOn()
    {
        if (!turnBothOn)
        {
            turnBothOn = true;
            turnLeftOn = true;
            turnRightOn = true;
        }
        else
        {
            turnBothOn = false;
            turnLeftOn = false;
            turnRightOn = false;
        }
        StartCoroutine(IndecatorOn());
    }

    /// <summary>
    /// Picks a mode from the flags when it starts: both set blinks both sides, one set blinks that
    /// side. Each pass waits 0.5 s, lights lamps and icons, waits 0.5 s and turns them off. Each
    /// loop tests only its own flag, so the hazard loop ends when turnLeftOn clears.
    /// </summary>
    IEnumerator IndecatorOn()
    {
        if (turnLeftOn && turnRightOn)
        {
            while (turnLeftOn)
            {
                yield return new WaitForSeconds(0.5f);
                foreach (Light g in LightMan.LightLeft)
                {
                    g.enabled = true;
                }
                LeftIn.GetComponent<Image>().enabled = true;
                foreach (Light g in LightMan.LightRight)
                {
                    g.enabled = true;
                }
                RightIn.GetComponent<Image>().enabled = true;
                yield return new WaitForSeconds(0.5f);
                foreach (Light g in LightMan.LightLeft)
                {
                    g.enabled = false;
                }
                LeftIn.GetComponent<Image>().enabled = false;
                foreach (Light g in LightMan.LightRight)
                {
                    g.enabled = false;
                }
                RightIn.GetComponent<Image>().enabled = false;
            }
        }
        else if (turnLeftOn && !turnRightOn)
        {
            while (turnLeftOn)
            {
                yield return new WaitForSeconds(0.5f);
                foreach (Light g in LightMan.LightLeft)
                {
                    g.enabled = true;
                }
                LeftIn.GetComponent<Image>().enabled = true;
                yield return new WaitForSeconds(0.5f);
                foreach (Light g in LightMan.LightLeft)
                {
                    g.enabled = false;
                }
                LeftIn.GetComponent<Image>().enabled = false;
            }
        }
        else if (turnRightOn && !turnLeftOn)
        {
            while (turnRightOn)
            {
                yield return new WaitForSeconds(0.5f);
                foreach (Light g in LightMan.LightRight)
                {
                    g.enabled = true;
                }
                RightIn.GetComponent<Image>().enabled = true;
                yield return new WaitForSeconds(0.5f);
                foreach (Light g in LightMan.LightRight)
                {
                    g.enabled = false;
                }
                RightIn.GetComponent<Image>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Sets the spawn for the chosen city and saves its index for GameStart and SpawnOnStart.
    /// </summary>
    public void CitySelected(int num)
    {
        SpawnPoint = SpawnPoints[num];
        PlayerPrefs.SetInt("SpawnPoint", num);
    }

    /// <summary>
    /// Same anchor switch as MapClick.
    /// </summary>
    public void MiniMapCall()
    {
        if (bl_MiniMap.isFullScreen)
        {
            MiniMap.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            MiniMap.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
        }
        else
        {
            MiniMap.GetComponent<RectTransform>().anchorMin = MapMin;
            MiniMap.GetComponent<RectTransform>().anchorMax = MapMax;
        }
    }
    #region Player
    /// <summary>
    /// Player Controls 
    /// </summary>

    public void PlayerUpdate()
    {
        // In PlayOne it re-points playerIns, the minimap and the chase camera at the selected
        // truck.
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            playerIns = playerTruck[CurrentTruck];
            bl_MiniMap.instance.m_Target = playerIns;
            RCCCarCamera.instance.playerCar = playerIns.transform;
        }

        // Reports the cash achievements once Gold reaches 5000 and 10000; the flags are stored
        // only in the report callback.
        if (!PlayerPrefs.HasKey("cash1") || PlayerPrefs.GetInt("cash1") == 0)
        {
            if (Gold >= 5000)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_CASH_ONE", 100, (bool success) =>
                {
                    PlayerPrefs.SetInt("cash1", 1);
                });
            }
        }
        if (!PlayerPrefs.HasKey("cash2") || PlayerPrefs.GetInt("cash2") == 0)
        {
            if (Gold >= 10000)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_CASH_TWO", 100, (bool success) =>
                {
                    PlayerPrefs.SetInt("cash2", 1);
                });
            }
        }
    }

    /// <summary>
    /// A kinematic Rigidbody ignores forces, so the truck stays put until PlayerHoltGo.
    /// </summary>
    public void PlayerHolt()
    {
        PlayerRB.isKinematic = true;
    }

    public void PlayerHoltGo()
    {
        PlayerRB.isKinematic = false;
    }

    /// <summary>
    /// Freezing all three position axes pins the truck while rotation stays free; the button image
    /// shows the brake state.
    /// </summary>
    public void HandBreackButton()
    {
        if (HandBrake_UI.GetComponent<Image>().enabled == false)
        {
            HandBrake_UI.GetComponent<Image>().enabled = true;
            PlayerRB.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
        }
        else
        {
            HandBrake_UI.GetComponent<Image>().enabled = false;
            PlayerRB.constraints = RigidbodyConstraints.None;
        }
    }
    #endregion

    /// <summary>
    /// The current truck is kept in previousTruck before PlayerUpdate reassigns playerIns, so its pose can
    /// be copied onto the selected truck.
    /// </summary>
    public void TrailerLoad()
    {
        GameObject previousTruck = playerIns;
        PlayerUpdate();
        // The held truck is released after 0.5 s by HoltGo, which gives the moved truck and
        // trailer time to settle.
        PlayerHolt();
        playerTruck[CurrentTruck].transform.position = previousTruck.transform.position;
        playerTruck[CurrentTruck].transform.rotation = previousTruck.transform.rotation;
        if (TutorialOn == 1)
        {
            TutorialSetting(4);
        }
        if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            TrailerM.ResetTrailerTransform();
        }
        Invoke("HoltGo", 0.5f);



    }

    void HoltGo()
    {
        PlayerHoltGo();
    }

    /// <summary>
    /// Moves the selected truck onto the previous truck's pose, then hides the current city's
    /// trailer object.
    /// </summary>
    public void TrailerUnload()
    {
        GameObject previousTruck = playerIns;
        PlayerUpdate();
        playerTruck[CurrentTruck].transform.position = previousTruck.transform.position;
        playerTruck[CurrentTruck].transform.rotation = previousTruck.transform.rotation;
        PlayerTrailer[NewGameManager.instance._currentCityNo].SetActive(false);
    }

    /// <summary>
    /// Wraps around at the end: with four loaders, index 3 sets -1 and the recursive call moves it
    /// to 0.
    /// </summary>
    public void TrailerNext()
    {
        if (CurrentTrailer < TrailerM.PlayerLoader.Length - 1)
        {
            CurrentTrailer++;
            TrailerM.GetTrailer(CurrentTrailer);
        }
        else
        {
            CurrentTrailer = -1;
            TrailerNext();
        }
    }

    /// <summary>
    /// Wraps around at the start: from 0 it sets Length and the recursive call moves it to Length −
    /// 1.
    /// </summary>
    public void TrailerPre()
    {
        if (CurrentTrailer > 0)
        {
            CurrentTrailer--;
            TrailerM.GetTrailer(CurrentTrailer);
        }
        else
        {
            CurrentTrailer = TrailerM.PlayerLoader.Length;
            TrailerPre();
        }
    }

    /// <summary>
    /// Turns the trailer on before selecting the model.
    /// </summary>
    public void TrailerSet(int Num)
    {
        CurrentTrailer = Num;
        TrailerM.TrailerOn();
        TrailerM.GetTrailer(CurrentTrailer);
    }


    /// <summary>
    /// Same wrap as TrailerNext: with seven trucks, index 6 moves to 0.
    /// </summary>
    public void TruckNext()
    {
        if (CurrentTruck < playerTruck.Length - 1)
        {

            CurrentTruck++;
            CurrentSelectTruck();
        }
        else

        {
            CurrentTruck = -1;
            TruckNext();
        }
    }

    /// <summary>
    /// From truck 0 it wraps to the last truck.
    /// </summary>
    public void TruckPrev()
    {
        if (CurrentTruck > 0)
        {
            CurrentTruck--;
            CurrentSelectTruck();

        }
        else
        {
            CurrentTruck = playerTruck.Length;
            TruckPrev();
        }
    }

    /// <summary>
    /// Outside PlayTwo all trucks are hidden first, so only the selected one stays visible. It
    /// saves the choice, reloads the trailer in PlayOne and updates the vehicle bar in Home.
    /// </summary>
    public void CurrentSelectTruck()
    {
        if (SceneManager.GetActiveScene().name != "PlayTwo")
        {
            foreach (GameObject g in playerTruck)
            {
                g.SetActive(false);
            }
        }

        PlayerPrefs.SetInt("ThisTruck", CurrentTruck);
        playerTruck[CurrentTruck].SetActive(true);
        playerIns = playerTruck[CurrentTruck];
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            TrailerM.GetTrailer(CurrentTrailer);
        }
        if (SceneManager.GetActiveScene().name == "Home")
        {
            UIAnimation.instance.VehicleBar(CurrentTruck);
        }
    }

    /// <summary>
    /// Toggles the truck panel: when open it returns to the driving HUD; when closed it opens the
    /// panel and, outside Home, moves the truck back to the spawn point.
    /// </summary>
    public void TruckPanelC()
    {
        if (TruckPanel.activeInHierarchy)
        {
            PanelSettings(1);
        }
        else
        {
            TruckPanel.SetActive(true);
            if (SceneManager.GetActiveScene().name != "Home")
            {
                SpawnOnStart();
            }

        }

    }

    public void TrailerPanelC()
    {
        TrailerPanel.SetActive(true);
    }

    /// <summary>
    /// Closes the truck and trailer panels, restores the HUD and re-points the minimap and camera.
    /// </summary>
    public void TruckPanelDone()
    {
        TruckPanel.SetActive(false);
        PlayPanel.SetActive(true);
        MiniMap.SetActive(true);
        TrailerPanel.SetActive(false);
        PlayerUpdate();
    }

    /// <summary>
    /// done 0 shows only pick point num and its minimap marker; any other value shows every pick
    /// point.
    /// </summary>
    public void PickPointActive(int num, int done)
    {
        if (done == 0)
        {
            foreach (GameObject g in PickPoints)
            {
                g.SetActive(false);
                g.GetComponentInChildren<bl_MiniMapItem>().HideItem();
            }
            PickPoints[num].SetActive(true);
            PickPoints[num].GetComponentInChildren<bl_MiniMapItem>().ShowItem();
        }
        else
        {
            foreach (GameObject g in PickPoints)
            {
                g.SetActive(true);
                g.GetComponentInChildren<bl_MiniMapItem>().ShowItem();
            }
        }
    }

    /// <summary>
    /// Re-reads the saved spawn index and moves the truck there. In PlayOne it also holds the
    /// physics, unpauses, restores the HUD and releases the truck after one second.
    /// </summary>
    public void SpawnOnStart()
    {
        // playerIns is only re-pointed when it already refers to a truck.
        if (playerIns)
        {
            playerIns = playerTruck[CurrentTruck];
        }
        if (SpawnPoint)
        {
            int spwNum = PlayerPrefs.GetInt("SpawnPoint");
            SpawnPoint = SpawnPoints[spwNum];
        }
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            int spwNum = PlayerPrefs.GetInt("SpawnPoint");
            playerIns.transform.position = SpawnPoints[spwNum].transform.position;
            playerIns.transform.rotation = SpawnPoints[spwNum].transform.rotation;
            PlayerHolt();
            Time.timeScale = 1f;
            PanelSettings(1);
            Invoke("PlayerHoltGo", 1f);
        }
        else
        {
            int spwNum = PlayerPrefs.GetInt("SpawnPoint");
            playerIns.transform.position = SpawnPoints[spwNum].transform.position;
            playerIns.transform.rotation = SpawnPoints[spwNum].transform.rotation;
        }
    }

    /// <summary>
    /// Activates every pick point without touching the minimap markers.
    /// </summary>
    public void PickPointsActive()
    {
        foreach (GameObject g in PickPoints)
        {
            g.SetActive(true);
        }
    }

    /// <summary>
    /// Plays the horn only while audio is on in UIAnimation.
    /// </summary>
    public void HornPlay()
    {
        if (UIAnimation.instance.AudioActive)
        {
            playerIns.GetComponent<SoundManager>().PlayHorn();
        }
    }

    /// <summary>
    /// View 6 hides all five meters and the driver model. Other views restore them only while
    /// unpaused with the play panel visible.
    /// </summary>
    public void CheckCamView()
    {
        if (CameraCount == 6)
        {
            Meter1.SetActive(false);
            Meter2.SetActive(false);
            Meter3.SetActive(false);
            Meter4.SetActive(false);
            Meter5.SetActive(false);
            if (PlayerManager.Driver.activeInHierarchy)
            {
                PlayerManager.Driver.SetActive(false);
            }
        }
        else
        {
            if (!PauseGame)
            {
                if (PlayPanel.activeInHierarchy)
                {
                    MiniMap.SetActive(true);
                    Meter1.SetActive(true);
                    Meter2.SetActive(true);
                    Meter3.SetActive(true);
                    Meter4.SetActive(true);
                    Meter5.SetActive(true);
                    if (!PlayerManager.Driver.activeInHierarchy)
                    {
                        PlayerManager.Driver.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Camera view 1 gets panel 25; every other view gets the driving HUD.
    /// </summary>
    public void StartCameraUI()
    {
        if (CameraCount == 1)
        {
            PanelSettings(25);
        }
        else
        {
            PanelSettings(1);
        }
    }

    /// <summary>
    /// Fills one job row per mission of the current city by position, not by the current mission:
    /// trailer thumbnail, company, cities, distance, time and pay. It then sets the city heading
    /// and requests a native ad for the job page.
    /// </summary>
    public void JobStatus()
    {
        JobPanel.GetComponentsInChildren<Text>()[0].text = "任务";
        int cityIndex = NewGameManager.instance._currentCityNo;
        int trailerIndex = NewGameManager.instance._gmMissionsLevels[cityIndex]._missions[NewGameManager.instance._currMissionIndex]._trailerIndex;
        for (int i = 0; i < CourierCompany.Length; i++)
        {
            TrailerImage[i].sprite = TrailerSprite[NewGameManager.instance._gmMissionsLevels[cityIndex]._missions[i]._trailerIndex];
        }
        for (int i = 0; i < CourierCompany.Length; i++)
        {
            CourierCompany[i].text = NewGameManager.instance._gmMissionsLevels[cityIndex]._missions[i].CouriorCompany;
            string Dest = NewGameManager.instance._gmMissionsLevels[cityIndex]._missions[i].CityName;
            Dest = Dest.Replace("RIGA", "里加");
            Dest = Dest.Replace("BUDAPEST", "布达佩斯");
            Dest = Dest.Replace("MUNSTER", "明斯特");
            Dest = Dest.Replace("LISBON", "里斯本");
            CourierName[i].text = Dest;
            CourierType[i].text = NewGameManager.instance._gmMissionsLevels[cityIndex]._missions[i].CouriorType;
            Dest = NewGameManager.instance._gmMissionsLevels[cityIndex]._missions[i].CouriorCity;
            Dest = Dest.Replace("RIGA", "里加");
            Dest = Dest.Replace("BUDAPEST", "布达佩斯");
            Dest = Dest.Replace("MUNSTER", "明斯特");
            Dest = Dest.Replace("LISBON", "里斯本");
            TypeName[i].text = Dest;
            CourierDest[i].text = NewGameManager.instance._gmMissionsLevels[cityIndex]._missions[i].ShowDistance;
            string time = NewGameManager.instance._gmMissionsLevels[cityIndex]._missions[i].ShowTime;
            time = time.Replace("Travel time", "运输时间");
            time = time.Replace("h", "小时"); time = time.Replace("min", "分钟");
            CourierTime[i].text = time;
            CostText[i].text = "$" + NewGameManager.instance._gmMissionsLevels[cityIndex]._missions[i]._cashPoints.ToString();
        }
        CityName = CurCityName[NewGameManager.instance._currentCityNo];
        CityName = CityName.Replace("RIGA", "里加");
        CityName = CityName.Replace("BUDAPEST", "布达佩斯");
        CityName = CityName.Replace("MUNSTER", "明斯特");
        CityName = CityName.Replace("LISBON", "里斯本");
        CityNameText.text = "所在城市 " + CityName;
        AndroidJavaClass javaClass = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity");
        javaClass.CallStatic("ShowAd", "s_ad_job");
    }

    /// <summary>
    /// Converts the text with Convert.ToInt32, which throws for text that is not a number and gives
    /// 0 for null, then adds the amount.
    /// </summary>
    public void getGold(string str)
    {
        int moreMoney = System.Convert.ToInt32(str);
        GetMoreGold(moreMoney);
    }


    /// <summary>
    /// Refreshes purchase and unlock buttons from PlayerPrefs flags for the active scene. Missing
    /// keys are seeded with 0, and purchased flags disable their buttons; those branches never
    /// re-enable them.
    /// </summary>
    public void SpacialPurchaseCheck()
    {
        if (SceneManager.GetActiveScene().name == "garage")
        {
            if (PlayerPrefs.HasKey("AdRemove"))
            {
                if (PlayerPrefs.GetInt("AdRemove") == 1)
                {
                    PurchaseButton[4].interactable = false;
                }
            }
            else
            {

                PlayerPrefs.SetInt("AdRemove", 0);
            }

            if (PlayerPrefs.GetInt("AdRemove") == 1) PurchaseButton[4].interactable = false;


            // getall disables buttons 0–5, 3in1 disables 1, 2 and 4, 2in1 disables 2, twoex 3,
            // adoff 4, and twoexadoff 3, 4 and 5.
            if (PlayerPrefs.GetInt("getall") == 1)
            {
                PurchaseButton[0].interactable = false;
                PurchaseButton[1].interactable = false;
                PurchaseButton[2].interactable = false;
                PurchaseButton[3].interactable = false;
                PurchaseButton[4].interactable = false;
                PurchaseButton[5].interactable = false;
            }

            if (PlayerPrefs.GetInt("3in1") == 1)
            {
                PurchaseButton[1].interactable = false;
                PurchaseButton[2].interactable = false;
                PurchaseButton[4].interactable = false;
            }


            if (PlayerPrefs.GetInt("2in1") == 1)
            {
                PurchaseButton[2].interactable = false;
            }

            if (PlayerPrefs.GetInt("twoex") == 1)
            {
                PurchaseButton[3].interactable = false;
            }

            if (PlayerPrefs.GetInt("adoff") == 1)
            {
                PurchaseButton[4].interactable = false;
            }

            if (PlayerPrefs.GetInt("twoexadoff") == 1)
            {
                PurchaseButton[3].interactable = false;
                PurchaseButton[4].interactable = false;
                PurchaseButton[5].interactable = false;
            }




        }

        if (SceneManager.GetActiveScene().name == "Home")
        {

            if (PlayerPrefs.HasKey("UnlockAllTruck"))
            {
                if (PlayerPrefs.GetInt("UnlockAllTruck") == 1)
                {
                    unclockTrucksButton.SetActive(false);
                }
                else
                {
                    unclockTrucksButton.SetActive(true);
                }
            }
            else
            {
                PlayerPrefs.SetInt("UnlockAllTruck", 0);
                unclockTrucksButton.SetActive(true);
            }

            if (PlayerPrefs.GetInt("AdRemove") == 1) PurchaseButton[4].interactable = false;


            if (PlayerPrefs.GetInt("getall") == 1)
            {
                PurchaseButton[0].interactable = false;
                PurchaseButton[1].interactable = false;
                PurchaseButton[2].interactable = false;
                PurchaseButton[3].interactable = false;
                PurchaseButton[4].interactable = false;
                PurchaseButton[5].interactable = false;
            }

            if (PlayerPrefs.GetInt("3in1") == 1)
            {
                PurchaseButton[1].interactable = false;
                PurchaseButton[2].interactable = false;
                PurchaseButton[4].interactable = false;
            }


            if (PlayerPrefs.GetInt("2in1") == 1)
            {
                PurchaseButton[2].interactable = false;
            }

            if (PlayerPrefs.GetInt("twoex") == 1)
            {
                PurchaseButton[3].interactable = false;
            }

            if (PlayerPrefs.GetInt("adoff") == 1)
            {
                PurchaseButton[4].interactable = false;
            }

            if (PlayerPrefs.GetInt("twoexadoff") == 1)
            {
                PurchaseButton[3].interactable = false;
                PurchaseButton[4].interactable = false;
                PurchaseButton[5].interactable = false;
            }

            // unlockAllJobs and then UnlockAllLevel both set the jobs unlock button, so the
            // UnlockAllLevel result is the one that stays.
            if (PlayerPrefs.HasKey("unlockAllJobs"))
            {
                if (PlayerPrefs.GetInt("unlockAllJobs") == 1)
                {
                    unclockJobsButton.SetActive(false);
                }
                else
                {
                    unclockJobsButton.SetActive(true);
                }
            }
            else
            {
                PlayerPrefs.SetInt("unlockAllJobs", 0);
                unclockJobsButton.SetActive(true);
            }

            UIAnimation.instance.UnlockLevel();

            if (PlayerPrefs.HasKey("UnlockAllLevel"))
            {
                if (PlayerPrefs.GetInt("UnlockAllLevel") == 1)
                {
                    unclockJobsButton.SetActive(false);
                }
                else
                {
                    unclockJobsButton.SetActive(true);
                    UIAnimation.instance.UnlockLevel();
                }
            }
            else
            {
                PlayerPrefs.SetInt("UnlockAllLevel", 0);
                unclockJobsButton.SetActive(true);
                UIAnimation.instance.UnlockLevel();
            }
        }

        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            if (PlayerPrefs.HasKey("unlockAllJobs"))
            {
                if (PlayerPrefs.GetInt("unlockAllJobs") == 1)
                {
                    unclockJobsButton.SetActive(false);
                    unclockJobsButton2.interactable = false;

                }
                else
                {
                    unclockJobsButton.SetActive(true);
                    unclockJobsButton2.interactable = true;
                }
            }
            else
            {
                PlayerPrefs.SetInt("unlockAllJobs", 0);
                unclockJobsButton.SetActive(true);
                unclockJobsButton2.enabled = true;
            }

            if (PlayerPrefs.HasKey("UnlockAllTruck"))
            {
                if (PlayerPrefs.GetInt("UnlockAllTruck") == 1)
                {
                    if (unclockTrucksButton1)
                    {
                        unclockTrucksButton1.interactable = false;
                    }
                    unclockTrucksButton2.interactable = false;
                    unclockTrucksButton3.interactable = false;
                    if (unclockTrucksButton4)
                    {
                        unclockTrucksButton4.interactable = false;
                    }

                }
                else
                {
                    if (unclockTrucksButton1)
                    {
                        unclockTrucksButton1.interactable = true;
                    }
                    unclockTrucksButton2.interactable = true;
                    unclockTrucksButton3.interactable = true;
                    if (unclockTrucksButton4)
                    {
                        unclockTrucksButton4.interactable = true;
                    }

                }
            }
            else
            {
                PlayerPrefs.SetInt("UnlockAllTruck", 0);
                if (unclockTrucksButton1)
                {
                    unclockTrucksButton1.enabled = true;
                }
                if (unclockTrucksButton4)
                {
                    unclockTrucksButton4.enabled = true;
                }
                unclockTrucksButton2.enabled = true;
                unclockTrucksButton3.enabled = true;
            }
            if (PlayerPrefs.GetInt("twoexadoff") == 1)
            {

                PurchaseButton[0].interactable = false;

            }
            // UIAnimation's UnlockAll re-shows and re-enables the jobs unlock buttons, overriding
            // the flag checks above.
            if (UIAnimation.instance.UnlockAll)
            {
                unclockJobsButton.SetActive(true);
                unclockJobsButton2.interactable = true;
            }
        }


        if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            UIAnimation.instance.UnlockLevel();
            if (PlayerPrefs.HasKey("UnlockAllLevel"))
            {
                if (PlayerPrefs.GetInt("UnlockAllLevel") == 1)
                {
                    unclockJobsButton.SetActive(false);
                    unclockJobsButton2.interactable = false;
                    UIAnimation.instance.IAPDone();
                }
                else
                {
                    unclockJobsButton.SetActive(true);
                    unclockJobsButton2.interactable = true;
                }
            }
            else
            {
                PlayerPrefs.SetInt("UnlockAllLevel", 0);
                unclockJobsButton.SetActive(true);
                unclockJobsButton2.enabled = true;
            }

            if (PlayerPrefs.HasKey("UnlockAllTruck"))
            {
                if (PlayerPrefs.GetInt("UnlockAllTruck") == 1)
                {
                    if (unclockTrucksButton1)
                    {
                        unclockTrucksButton1.interactable = false;
                    }

                    if (unclockTrucksButton4)
                    {
                        unclockTrucksButton4.interactable = false;
                    }
                    unclockTrucksButton2.interactable = false;
                    unclockTrucksButton3.interactable = false;
                }
                else
                {
                    if (unclockTrucksButton1)
                    {
                        unclockTrucksButton1.interactable = true;
                    }
                    if (unclockTrucksButton4)
                    {
                        unclockTrucksButton4.interactable = true;
                    }
                    unclockTrucksButton2.interactable = true;
                    unclockTrucksButton3.interactable = true;
                }
            }
            else
            {
                PlayerPrefs.SetInt("UnlockAllTruck", 0);
                unclockTrucksButton2.enabled = true;
                unclockTrucksButton3.enabled = true;
            }
        }

    }

    /// <summary>
    /// Asks the Android side to show the special-offer ad placement.
    /// </summary>
    public void spacialOfferCall()
    {
        AndroidJavaClass javaClass = new AndroidJavaClass("com.bratelio.ozkcmn.MainActivity");
        javaClass.CallStatic("ShowAd", "spacialOffer");
    }

    /// <summary>
    /// Calls LockUnlockMission on every mission button, then forces open any that still show a
    /// lock. It marks them clickable, hides child 3, enables the button, fills title and cost from
    /// its mission and hides the lock image.
    /// </summary>
    public void UnclockAllJobs()
    {
        MissionButtonScript[] buttons = FindObjectsOfType<MissionButtonScript>();
        foreach (MissionButtonScript button in buttons)
        {
            button.LockUnlockMission();
            if (button.LockImage.enabled)
            {
                button.clickableTrue = true;
                button.gameObject.transform.GetChild(3).gameObject.SetActive(false);
                button.gameObject.GetComponent<Button>().interactable = true;
                button._shipmentTitles.text = button._gmInstance._gmMissionsLevels[button._currentCity]._missions[button._missionIndex]._shipMentTitle;
                button._costs.text = button._gmInstance._gmMissionsLevels[button._currentCity]._missions[button._missionIndex]._cashPoints.ToString();
                button.LockImage.sprite = button.UnLock;
                button.LockImage.enabled = false;
            }
        }

    }

    /// <summary>
    /// Closes the no-coins prompt and moves to the store.
    /// </summary>
    public void PromptToStore()
    {
        NoCoinPromptPanel.SetActive(false);
        UIAnimation.instance.GarageToStore();
    }

    /// <summary>
    /// The prompt state is read before SuccessPromtCallFalse forces it on, so the call toggles it,
    /// and the sub-prompt variants end up hidden either way.
    /// </summary>
    public void SuccessPromtCall()
    {
        if (IAPSuccesPrompt.activeInHierarchy)
        {
            SuccessPromtCallFalse();
            IAPSuccesPrompt.SetActive(false);
        }
        else
        {
            SuccessPromtCallFalse();
            IAPSuccesPrompt.SetActive(true);
        }
        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            SpacialPurchaseCheck();
        }
    }

    /// <summary>
    /// Turns on the success prompt and hides all five variant panels, so callers can then show just
    /// one of them.
    /// </summary>
    public void SuccessPromtCallFalse()
    {
        IAPSuccesPrompt.SetActive(true);
        IAPSuccesPromptCoin.SetActive(false);
        IAPSuccesPromptJobs.SetActive(false);
        IAPSuccesPromptTrucks.SetActive(false);
        IAPSuccesPromptOther.SetActive(false);
        IAPSuccesPromptSpacial.SetActive(false);
    }

    /// <summary>
    /// Saves the free-mode choice for the next GameStart.
    /// </summary>
    public void ActiveFreeMode(int num)
    {
        PlayerPrefs.SetInt("IsFreeMode", num);
    }

    void HideFreeModeObjects()
    {
        if (IsFreeMode)
        {
            foreach (GameObject freeModeObject in FreeModeObject)
            {
                freeModeObject.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject freeModeObject in FreeModeObject)
            {
                freeModeObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Stores the target for LoadSceneWithProgress, which picks the scene from scenenum.
    /// </summary>
    void LoadSceneByNumber(int num)
    {
        scenenum = num;
        if (UseLoadProgress)
        {
            StartCoroutine(LoadSceneWithProgress());
        }
        else
        {
            // Without progress display, the target is loaded by build index with no progress
            // shown.
            asyncOperation = SceneManager.LoadSceneAsync(scenenum);
        }
    }

    IEnumerator LoadSceneWithProgress()
    {
        // Waits one frame so the loading screen can draw before the load starts.
        yield return null;
        if (scenenum == 0)
        {
            asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(0);
        }
        if (scenenum == 1)
        {
            asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Home");
        }
        if (scenenum == 2)
        {
            asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("PlayOne");
        }
        if (scenenum == 3)
        {
            asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("PlayTwo");
        }
        // With activation held, Unity stops progress at 0.9 until activation is allowed.
        asyncOperation.allowSceneActivation = false;
        if (debugOn)
        {
            Debug.Log("Pro :" + asyncOperation.progress);
        }
        while (!asyncOperation.isDone)
        {
            if (UIAnimation.instance.Progress_Text)
            {
                // Formats progress as a whole percent, so 0.45 shows as 45%.
                UIAnimation.instance.Progress_Text.text = (asyncOperation.progress * 100).ToString("f0") + "%";
            }
            UIAnimation.instance.LoadingFill.fillAmount = asyncOperation.progress;

            // At 0.9 the bar fills, the text reads 99% and activation is released; isDone turns
            // true once the new scene takes over.
            if (asyncOperation.progress >= 0.9f)
            {
                if (UIAnimation.instance.Progress_Text)
                {
                    UIAnimation.instance.Progress_Text.text = "99%";
                }
                UIAnimation.instance.LoadingFill.fillAmount = 1;
                asyncOperation.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Static flag for ads, read by GameStart in Home and by BuyTruck.
    /// </summary>
    public static bool ifAdShow = false;
    /// <summary>
    /// Only the exact, case-sensitive string show turns ads on, and any other text turns them off;
    /// a null argument throws on Equals.
    /// </summary>
    public void setAdShow(string str)
    {
        if (str.Equals("show"))
        {
            ifAdShow = true;
        }
        else
        {
            ifAdShow = false;
        }
    }
}
