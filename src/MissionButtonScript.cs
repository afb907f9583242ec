/*
 * Drives one mission button in a city's job list. It shows that mission's title and cost from the
 * game manager's table, decides whether the mission is locked, and on click makes it the current
 * choice. Start finds the shared detail texts by tag, hooks ClickFunction to the button and
 * schedules LockUnlockMission half a second later. LockUnlockMission reads the city number from
 * the game manager. It then sets the overlay, the interactable flag and the lock sprite from a
 * saved key, followed by two global overrides. The mission row is always _gmMissionsLevels[current
 * city]._missions[_missionIndex].
 */
using UnityEngine;
using UnityEngine.UI;
public class MissionButtonScript : MonoBehaviour
{
    public static MissionButtonScript instance;
    public Text _shipmentTitles, _costs, _destination, _product, _distance, _timetext;
    public Image LockImage;
    public Sprite Lock, UnLock;
    public NewGameManager _gmInstance;
    public bool clickableTrue;
    public float missionkey;
    public int missionNumber;
    public Button _thisbutton;
    public int _currentCity,_currentMission,_missionIndex;
    public NewAcceptButtonScript _nwaccptbtnInstance;

    private void Awake()
    {
        // Every button assigns the shared static instance here, so it ends up referring to
        // whichever button's Awake ran last.
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // The detail texts are shared panel objects found by tag, so Start throws if a tag has no
        // object or that object has no Text.
        _thisbutton = this.gameObject.GetComponent<Button>();
        _destination = GameObject.FindGameObjectWithTag("Destination").GetComponent<Text>();
        _product = GameObject.FindGameObjectWithTag("Product").GetComponent<Text>();
        _distance = GameObject.FindGameObjectWithTag("distance").GetComponent<Text>();
        _timetext = GameObject.FindGameObjectWithTag("timetex").GetComponent<Text>();
        _gmInstance = FindObjectOfType<NewGameManager>();       
        // The half-second delay means the lock state is set after Start. Until then clickableTrue
        // keeps its serialized value, and that is the value ChangeColorGreen reads at the end of
        // Start.
        Invoke("LockUnlockMission",0.5f);       
        _thisbutton.onClick.AddListener(ClickFunction);
        ChangeColorGreen();
    }
    public void LockUnlockMission()
    {       
        _currentCity = NewGameManager.instance._currentCityNo;
         _shipmentTitles.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._shipMentTitle;
         _costs.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._cashPoints.ToString();               

        // The unlock record is a PlayerPrefs key named by missionkey's text; for example,
        // missionkey 3 gives the key "3". Only the key's presence matters, and its stored value is
        // never read.
        if (PlayerPrefs.HasKey(missionkey.ToString()))
        {           
            Debug.Log("3 " + this.gameObject.transform.GetChild(3).gameObject.name);            
            clickableTrue = true;           
            // Child index 3 serves as the lock overlay, so the button needs at least four
            // children.
            this.gameObject.transform.GetChild(3).gameObject.SetActive(false);            
            this.gameObject.GetComponent<Button>().interactable = true;            
            _shipmentTitles.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._shipMentTitle;          
            _costs.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._cashPoints.ToString();
            LockImage.sprite = UnLock;
            LockImage.enabled = false;
        }        
        else if (!PlayerPrefs.HasKey(missionkey.ToString()))
        {
            Debug.Log(this.gameObject.transform.GetChild(3).gameObject.name);            
            this.gameObject.transform.GetChild(3).gameObject.SetActive(true);            
            clickableTrue = false;            
            this.gameObject.GetComponent<Button>().interactable = false;           
            _shipmentTitles.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._shipMentTitle;            
            _costs.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._cashPoints.ToString();
            LockImage.sprite = Lock;
            LockImage.enabled = true;
        }

        // Both overrides run after the saved-key check and so take precedence over it. Either the
        // unlockAllJobs pref set to 1 or the UnlockAll flag opens this button whatever its own key
        // says.
        if (PlayerPrefs.HasKey("unlockAllJobs") && PlayerPrefs.GetInt("unlockAllJobs") == 1)
        {
            
            clickableTrue = true;
            
            this.gameObject.transform.GetChild(3).gameObject.SetActive(false);
            
            this.gameObject.GetComponent<Button>().interactable = true;
            
            _shipmentTitles.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._shipMentTitle;
            
            _costs.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._cashPoints.ToString();
            LockImage.sprite = UnLock;
            LockImage.enabled = false;
        }

        if (UIAnimation.instance.UnlockAll)
        {
            clickableTrue = true;
            this.gameObject.transform.GetChild(3).gameObject.SetActive(false);
            this.gameObject.GetComponent<Button>().interactable = true;
            _shipmentTitles.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._shipMentTitle;
            _costs.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._cashPoints.ToString();
            LockImage.sprite = UnLock;
            LockImage.enabled = false;
        }
    }

    private void ClickFunction()
    {
        _currentCity = NewGameManager.instance._currentCityNo;
        // A locked button still refreshes its title and cost below, but it changes neither the
        // details panel nor the current mission index.
        if (clickableTrue)
        {
           _destination.text= _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._destination;
            _product.text= _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._product;
            _distance.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._distance;
            _timetext.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._time;
            // The accept button reads this index to choose the mission it starts.
            _gmInstance._currMissionIndex = _missionIndex;
            ChangeColorGreen();
        }          
        _shipmentTitles.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._shipMentTitle;            
        _costs.text = _gmInstance._gmMissionsLevels[_currentCity]._missions[_missionIndex]._cashPoints.ToString();
    }

    public void ChangeColorGreen()
    {
        if (clickableTrue)
        {
            // This only makes the accept button interactable; nothing here turns it off again.
            NewAcceptButtonScript.instance.CurrCityMission();
        }
    }
    public void ChangeColorWhite()
    {
    }
}
