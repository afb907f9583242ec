/*
 * Starts the selected mission when the accept button is pressed, and stays non-interactable from
 * Start until CurrCityMission enables it. A click looks up the mission by the game manager's
 * current city and mission index. It spawns the drop point there, passes the mission's timer to
 * the timer script and shows only the matching mission object and pick point. Finally it tells
 * PlayManager to accept the mission, release the player, show the city's trailer and mark the
 * mission active.
 */
using UnityEngine;
using UnityEngine.UI;
public class NewAcceptButtonScript : MonoBehaviour
{
    public static NewAcceptButtonScript instance;
    public NewGameManager GMinstance;
    public NewUIManager _uimng;
    public TImerScript _tyminstance;
    public Button ThisButton;

    private void Awake()
    {
        instance = this;
        // The cash and xpoints prefs are seeded with 0 only when missing, so saved totals carry
        // over between sessions.
        if (!PlayerPrefs.HasKey("cash"))
        {
            PlayerPrefs.SetFloat("cash",0);
        }
        if (!PlayerPrefs.HasKey("xpoints"))
        {
            PlayerPrefs.SetFloat("xpoints", 0);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        GMinstance = NewGameManager.instance;
        _uimng = NewUIManager.instance;
        _tyminstance = TImerScript.instance;
        this.gameObject.GetComponent<Button>().onClick.AddListener(AcceptClickButton);
        if (!ThisButton)
        {
            ThisButton = this.gameObject.GetComponent<Button>();
        }
        // The button starts disabled, and CurrCityMission is the method here that turns it on.
        ThisButton.interactable = false;
    }
    public void CurrCityMission()
    {
        ThisButton.interactable = true;
    }
    public void AcceptClickButton()
    {
        Debug.Log("Click Tracked");
        _tyminstance = TImerScript.instance;
        // Spawns the shared drop point prefab at the position and rotation of the chosen mission's
        // drop transform.
        Instantiate(GMinstance._dropPoint, GMinstance._gmMissionsLevels[GMinstance._currentCityNo]._missions[GMinstance._currMissionIndex]._dropPoint.position, GMinstance._gmMissionsLevels[GMinstance._currentCityNo]._missions[GMinstance._currMissionIndex]._dropPoint.rotation);
        _tyminstance.ConvertSecondsToMinutes(GMinstance._gmMissionsLevels[GMinstance._currentCityNo]._missions[GMinstance._currMissionIndex]._timers);
        foreach(var item in PlayManager.instance.Mission)
        {
            item.SetActive(false);
        }
        // Mission objects are laid out five per city, so city 2 with mission 3 activates
        // Mission[13]. A city number outside 0 to 3 matches no branch, and then no mission object
        // is turned back on.
        if (GMinstance._currentCityNo == 0)
        {
            PlayManager.instance.Mission[GMinstance._currMissionIndex].SetActive(true);
            PlayManager.instance.PickPointActive(0,0);
            PlayManager.instance.MissionNum = GMinstance._currMissionIndex;
        }
        else if(GMinstance._currentCityNo == 1)
        {
            PlayManager.instance.Mission[GMinstance._currMissionIndex + 5].SetActive(true);
            PlayManager.instance.PickPointActive(1,0);
            PlayManager.instance.MissionNum = GMinstance._currMissionIndex + 5;
        }
        else if (GMinstance._currentCityNo == 2)
        {
            PlayManager.instance.Mission[GMinstance._currMissionIndex + 10].SetActive(true);
            PlayManager.instance.PickPointActive(2,0);
            PlayManager.instance.MissionNum = GMinstance._currMissionIndex + 10;
        }
        else if (GMinstance._currentCityNo == 3)
        {
            PlayManager.instance.Mission[GMinstance._currMissionIndex + 15].SetActive(true);
            PlayManager.instance.PickPointActive(3,0);
            PlayManager.instance.MissionNum = GMinstance._currMissionIndex + 15;
        }

        PlayManager.instance.AcceptMission();
        PlayManager.instance.PlayerHoltGo();
        PlayManager.instance.PlayerTrailer[NewGameManager.instance._currentCityNo].SetActive(true);
        PlayManager.instance.MissionActive = true;
        // The fuel slider's range equals the mission timer; for example, a timer of 300 gives a
        // maxValue of 300.
        PlayManager.instance.FuelSlider.maxValue = GMinstance._gmMissionsLevels[GMinstance._currentCityNo]._missions[GMinstance._currMissionIndex]._timers;
        // The counter is started last, after the timer has received its converted time.
        _tyminstance.startCounter = true;
    }

}
