/*
 * Runs the truck game's mission select, payout and level-complete screens. Start finds the reward
 * counters, timer and game manager in the scene, and the payout methods read the current job from
 * NewGameManager through _currentCityNo and _currMissionIndex. After a delivery,
 * ContinueLevelCOmplete zeroes the counters, removes the loaded truck and points the camera at the
 * main truck, then its coroutine removes the drop point, hides loading and resets the timer. The
 * control mode is stored in PlayerPrefs under "con" and applied to the scene's RCCCarControllerV2
 * by SteeringOrButtons.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;


public class NewUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; a later Awake replaces it.
    /// </summary>
    public static NewUIManager instance;

    public NewGameManager _gmInstance;
    public GameObject _lvlSelectPropmt;
    public GameObject[] _garageAttributesPannel;
    public GameObject _currTruck;
    public GameObject _loadingPannel;

    public Text _totalTimeBonus;
    public Text _totalDistancePoints;
    public Text _jobMoney;
    public Text _goodDamagedCharges;
    public Text _trafficViolations;
    public Text _totalRevenue;
    public TrafficViolationCharges _trafficInstance;
    public GoodDamageCharges _goodsDamage;
    public TotalTImeBonus _tymBonusInstance;
    public JobMoneyBonus _jbInstance;
    public DistanceBonus _distInstance;
    public GameObject _conCompltPannel;

    public Sprite[] _swipeInages;
    public GameObject _steeringButtons;
    public GameObject _buttonsCOntrols;

    public GameObject _homscrTruck;
    public Text _truckText;
    public Sprite _buySprite;
    public Sprite _selectSprite;
    public GameObject _priceTag;
    public GameObject _cashText;
    public GameObject _homeScreenPannel;
    public int currentSelectdTruck;
    public Text _truckNameText;
    public Transform _truckInstantiatePosition;
    public GameObject _garagePannelUIObject;
    public GameObject _currentMissionTriggerPoint;
    public GameObject _levelCompletePannelFinishScreen;

    public TotalRevenueBonus _totRvInstance;
    public TImerScript _tymResetInstance;


    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // These searches replace any Inspector assignments, and each field is null if no such
        // object is active.
        _gmInstance = FindObjectOfType<NewGameManager>();
        _trafficInstance = FindObjectOfType<TrafficViolationCharges>();
        _goodsDamage = FindObjectOfType<GoodDamageCharges>();
        _tymBonusInstance = FindObjectOfType<TotalTImeBonus>();
        _jbInstance = FindObjectOfType<JobMoneyBonus>();
        _distInstance = FindObjectOfType<DistanceBonus>();
        _conCompltPannel = GameObject.FindGameObjectWithTag("contractsPage");

        _totRvInstance = FindObjectOfType<TotalRevenueBonus>();
        _tymResetInstance = FindObjectOfType<TImerScript>();

        // Invoke looks the method up by name, so renaming HomeScreen silently drops this delayed
        // call.
        Invoke("HomeScreen", 0.5f);
    }




    public void StartEngine()
    {
        RCCCarControllerV2 carController = FindObjectOfType<RCCCarControllerV2>();

        // This needs a car controller in the scene; without one, carController is null and the line
        // throws.
        _currTruck = carController.gameObject;

        carController.engineRunning = true;
    }

    // Show level slection Prompt in Home SCreen
    public void LevelSelectScreenPrompt()
    {
        GameObject startIcon = GameObject.FindGameObjectWithTag("MissionStartPoint");
        // Hiding the pin keeps the mission start point from firing again while the prompt is open.
        // Only ContinueLevelCOmplete shows it again, so on a later visit it may already be hidden.
        if (startIcon != null)
        {
            startIcon.SetActive(false);
            startIcon.transform.GetChild(0).gameObject.SetActive(false);   //set the child of loaction pin icon off
        }

        // Children 4 through 8 are five mission buttons fed missions 0 to 4 in order, so the city
        // needs at least five missions and the prompt at least nine children.
        int _missionIndex = 0;
        for (int i = 4; i <= 8; i++)
        {
            _lvlSelectPropmt.transform.GetChild(i).transform.GetChild(0).transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = _gmInstance._gmMissionsLevels[_gmInstance._currentCityNo]._missions[_missionIndex]._shipMentTitle;
            _lvlSelectPropmt.transform.GetChild(i).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Text>().text = _gmInstance._gmMissionsLevels[_gmInstance._currentCityNo]._missions[_missionIndex]._cashPoints.ToString();
            // The key must be set before LockUnlockMission so the button decides its lock state
            // for the right mission.
            _lvlSelectPropmt.transform.GetChild(i).GetComponent<MissionButtonScript>().missionkey = _gmInstance._gmMissionsLevels[_gmInstance._currentCityNo]._missions[_missionIndex]._keyIndex;
            _lvlSelectPropmt.transform.GetChild(i).GetComponent<MissionButtonScript>().LockUnlockMission();

            _missionIndex++;
        }

    }


    // Level COmplete UI Manager
    public void EnableStartButtons()
    {
        // GUI.enabled only affects immediate-mode GUI drawn in OnGUI, not UnityEngine.UI buttons.
        GUI.enabled = true;
    }

    public void DisableStartButtons()
    {
        GUI.enabled = false;
    }


    public float CalculateTimeBonus()
    {
        // The limit is read from the current city's job.
        float _timeLimit = _gmInstance._gmMissionsLevels[_gmInstance._currentCityNo]._missions[_gmInstance._currMissionIndex]._timers;

        TImerScript timer = TImerScript.instance;
        // Example: 4 minutes and 0 seconds gives 240 seconds.
        float _timeTaken = (timer.minutes * 60) + timer.seconds;


        // Example: a limit of 300 s and 240 s taken gives 60, then 60 * 500 / 300 = 100. An overrun
        // pays 0. The result is capped at 500, and a zero limit divides by zero.
        float timeBonus = Mathf.RoundToInt(_timeLimit - _timeTaken);

        timeBonus = timeBonus * 500f / _timeLimit;
        timeBonus = Mathf.Max(timeBonus, 0);

        if (timeBonus > 500)
        {
            timeBonus = 500;
        }

        return timeBonus;

    }


    // METHOD TO Calculate the Traffic voilations
    public float trafficViolationPenalty()
    {
        float penalty;
        // Each ticket costs 250, so 3 tickets give 750.
        penalty = _gmInstance._trafficTickets * 250f;

        return penalty;
    }


    // METHOD to Calculate Good Damage Charges
    public float GoodsDamageCharges()
    {
        float goodsDamage = PlayManager.instance.GoodsDamage;
        float totCash = _gmInstance._gmMissionsLevels[_gmInstance._currentCityNo]._missions[_gmInstance._currMissionIndex]._cashPoints;
        // Example: a 1000-cash job with GoodsDamage 0.1 charges 100.
        float charges = totCash * goodsDamage;


        // Only a delivery with zero charges counts as a secured drop.
        if (charges == 0)
        {
            if (!PlayerPrefs.HasKey("SecuredDrop"))
            {
                // The first clean drop only creates the counter at 0, so it reaches 3 on the
                // fourth clean drop.
                PlayerPrefs.SetInt("SecuredDrop", 0);
            }
            else
            {
                int securedDrops = PlayerPrefs.GetInt("SecuredDrop");
                securedDrops++;
                PlayerPrefs.SetInt("SecuredDrop", securedDrops);
                // Only the drop that brings the count to exactly 3 can report; later drops count
                // past 3 and do not report again.
                if (securedDrops == 3)
                {
                    if (!PlayerPrefs.HasKey("Secured") || PlayerPrefs.GetInt("Secured") == 0)
                    {
                        if (Social.localUser.authenticated)
                        {
                            Social.ReportProgress("YOUR_ACHIEVEMENT_ID", 100, (bool success) =>
                            {
                                // The success flag is not checked, so Secured becomes 1 whenever
                                // the callback runs.
                                PlayerPrefs.SetInt("Secured", 1);
                            });
                        }
                    }
                }

            }
        }

        return charges;
    }

    // METHOD  TO CALCULATE JOB MONEY BONUS
    public float JobMoneyBonus()
    {
        float totCash = _gmInstance._gmMissionsLevels[_gmInstance._currentCityNo]._missions[_gmInstance._currMissionIndex]._cashPoints;

        return totCash;
    }


    // METHOD TO CALCULATE  DISTANCE POINT BONUS
    public float TDistanceBonus()
    {
        // Every delivery earns the same 200 distance points.
        return 200;
    }

    // UI FUNCTIONS
    public void LevelCompletePannelEnable()
    {

    }


    // UI MANAGER FUCNTIONS
    public void EnableLoadingPannel()
    {
        _loadingPannel.SetActive(true);
    }

    public void DisableLoadingPannel()
    {
        _loadingPannel.SetActive(false);
    }


    public void PausePannel()
    {
        // Both calls need an RCCCarControllerV2 in the scene.
        DisableSteeringCOntrols();
        DisableStartButtons();
    }


    public void ContinuePauseButton()
    {
        EnableStartButtons();
        GUI.enabled = true;
        // Reapplies the stored mode so the controller matches the choice made before pausing.
        SteeringOrButtons();
    }



    // SET CONTROL FUNCTION
    public void SteeringSelect()
    {
        PlayerPrefs.SetInt("con", 1);

        // The two selection methods need at least four sprites in _swipeInages.
        _steeringButtons.GetComponent<Image>().sprite = _swipeInages[1]; //STEERING SPRITE 
        _buttonsCOntrols.GetComponent<Image>().sprite = _swipeInages[2];  //ARROW SPRITE

    }


    public void ButtonControl()
    {
        PlayerPrefs.SetInt("con", 0);

        _steeringButtons.GetComponent<Image>().sprite = _swipeInages[0];
        _buttonsCOntrols.GetComponent<Image>().sprite = _swipeInages[3];
    }


    public void EnableSteeringControls()
    {
        RCCCarControllerV2 carController = FindObjectOfType<RCCCarControllerV2>();
        carController.steeringWheelControl = true;
    }

    public void DisableSteeringCOntrols()
    {
        RCCCarControllerV2 carController = FindObjectOfType<RCCCarControllerV2>();
        carController.steeringWheelControl = false;
    }

    public void SteeringOrButtons()
    {
        // A missing key reads as 0 and gives button controls; any value other than 0 or 1 leaves
        // the controller unchanged.
        if (PlayerPrefs.GetInt("con") == 0)
        {
            DisableSteeringCOntrols();
        }
        else if (PlayerPrefs.GetInt("con") == 1)
        {
            EnableSteeringControls();

        }
    }

    // Level Complete FUNCTIONS
    public void ContinueLevelCOmplete()
    {
        GameObject earlierTruck = GameObject.FindGameObjectWithTag("loadedTruck");
        // FindGameObjectWithTag returns null when no loaded truck exists, and this line then
        // throws.
        Transform temp_3 = earlierTruck.transform;

        // Zeroing every counter starts the next level-complete tally from nothing.
        _trafficInstance._rewards = 0;
        _trafficInstance._earnedRewards = 0;
        _goodsDamage._rewards = 0;
        _goodsDamage._earnedRewards = 0;

        _tymBonusInstance._earnedRewards = 0;
        _tymBonusInstance._rewards = 0;
        _jbInstance._earnedRewards = 0;
        _jbInstance._rewards = 0;
        _distInstance._earnedRewards = 0;
        _distInstance._rewards = 0;


        // DestroyImmediate removes the truck at once rather than at the end of the frame.
        DestroyImmediate(earlierTruck);

        // The camera follows the tagged object's grandparent, the root of the truck hierarchy.
        GameObject truckRoot = GameObject.FindGameObjectWithTag("mainTruck").transform.parent.transform.parent.gameObject;

        _currentMissionTriggerPoint.SetActive(true);

        RCCCarCamera carCamera = FindObjectOfType<RCCCarCamera>();
        carCamera.playerCar = truckRoot.transform;

        StartCoroutine(ContinueButtonLevelCOmpleteRoutine());

    }


    /// <summary>
    /// WaitForSeconds uses scaled time, so with Time.timeScale at 0 this coroutine stalls at its
    /// first wait.
    /// </summary>
    public IEnumerator ContinueButtonLevelCOmpleteRoutine()
    {
        NewDropPoint _dropPoint = FindObjectOfType<NewDropPoint>();
        // The time bonus is zeroed again here after ContinueLevelCOmplete has already cleared it.
        _tymBonusInstance._rewards = 0;
        _tymBonusInstance._earnedRewards = 0;
        // A missing NewDropPoint makes this line throw before any wait.
        DestroyImmediate(_dropPoint.gameObject);
        yield return new WaitForSeconds(1.4f);
        _loadingPannel.SetActive(false);
        EnableStartButtons();

        // The finish screen is hidden for 1.8 seconds and then shown again, about 3.2 seconds
        // after the coroutine starts.
        _levelCompletePannelFinishScreen.SetActive(false);
        yield return new WaitForSeconds(1.8f);
        _levelCompletePannelFinishScreen.SetActive(true);


        _tymResetInstance.ResetTImer();






    }


    // Truck Selext Home Screem
    public void HomeScreen()
    {
    }


    public void Drive()
    {


        StartCoroutine(DriveRoutine());
    }


    public IEnumerator DriveRoutine()
    {
        // Loading shows first, and the home-screen truck is removed 0.12 seconds later.
        _loadingPannel.SetActive(true);
        _homscrTruck = GameObject.FindGameObjectWithTag("homeScr");
        yield return new WaitForSeconds(0.12f);
        DestroyImmediate(_homscrTruck);
        RCCCarCamera carCamera = FindObjectOfType<RCCCarCamera>();

        // The camera is pointed at the root before loading is hidden, and GUI returns about 0.3
        // seconds after the start.
        GameObject truckRoot = GameObject.FindGameObjectWithTag("mainTruck").transform.parent.transform.parent.gameObject;

        carCamera.playerCar = truckRoot.transform;

        _loadingPannel.SetActive(false);
        yield return new WaitForSeconds(0.18f);
        EnableStartButtons();



    }
}
