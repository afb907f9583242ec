/*
 * Marks a city stop zone that opens the mission panel once the vehicle is parked fully inside it.
 * Trigger enter and exit keep a count of WheelObj colliders, and StopBus holds while at least four
 * are inside. While StopBus holds and the mainTruck collider stays with rounded speed zero, the
 * zone stores its city as current. It then runs the PlayManager halt and job steps, enables the
 * accept button and disables itself.
 */
using UnityEngine;

public class MissionSelectTrigger : MonoBehaviour
{
    public int _currentCityIndex;
    public bool StopBus;
    public int WheelCount;
    public MapSelection JobSelection;
    // Start is called before the first frame update
    void Start()
    {
        WheelCount = 0;
        StopBus = false;
    }

    private void OnEnable()
    {
        WheelCount = 0;
        JobSelection.ResetSelectPoint();
    }

    private void OnDisable()
    {
        WheelCount = 0;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("WheelObj"))
            WheelCount++;
        // Four or more wheels inside means the whole vehicle is in the zone; OnTriggerExit repeats
        // the same test.
        if (WheelCount >= 4)
        {
            StopBus = true;
        }
        else
        {
            StopBus = false;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (StopBus)
        {
            if (other.gameObject.CompareTag("mainTruck"))
            {
                // Speed is rounded, so 0.4 counts as stopped and 0.6 does not.
                if (Mathf.Round(PlayManager.instance.speed) == 0)
                {
                    NewGameManager.instance._currentCityNo = _currentCityIndex;
                    PlayManager.instance.MissionPanelActivate();
                    PlayManager.instance.currentMissionTrigger = this.gameObject;
                    PlayManager.instance.PlayerHolt();                 
                    PlayManager.instance.JobStatus();                   
                    NewAcceptButtonScript.instance.CurrCityMission();                    
                    // Disabling runs OnDisable, which zeroes WheelCount, and the next OnEnable
                    // also resets the selection point.
                    this.gameObject.SetActive(false);                                      
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("WheelObj"))
            WheelCount--;
        if (WheelCount >= 4)
        {
            StopBus = true;
        }
        else
        {
            StopBus = false;
        }
    }
}
