using UnityEngine;

/// <summary>
/// The drop-off zone counts wheel colliders inside it and finishes the delivery once four are in
/// and the truck is stopped.
/// </summary>
public class DropPoinTrigger : MonoBehaviour
{
    public bl_MiniMapItem instance;

    //WheelCount will determine the number of wheels allowed to pass through the collider.
    // This enables the developer to understand if the collider has four wheels
    //If the truck can pass with in the zone
    public bool StopBus;
    public int WheelCount;

    void Start()
    {
        WheelCount = 0;
        StopBus = false;
    }
    private void OnEnable()
    {
        // The count starts from zero each time the zone is switched on or off.
        WheelCount = 0;
    }

    private void OnDisable()
    {
        WheelCount = 0;
    }

    //Detect whether the player has stopped within the dropoff zone
    private void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("WheelObj"))
        {
            WheelCount++;
        }

        // Four or more WheelObj colliders inside mark the truck as parked in the zone.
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
        // Speed is rounded, so anything below 0.5 counts as stopped; for example, 0.4 rounds to 0.
        if (StopBus && other.gameObject.CompareTag("mainTruck") && Mathf.Round(PlayManager.instance.speed) == 0)
        {
            if (PlayManager.instance.OffroadActive)
            {
                OffroadManager.Instance.OnLevelComplete();
                // The zone destroys itself so the delivery completes only once.
                Destroy(gameObject);
            }
            else
            {
                NewDropPoint.instance.JobDoneTrigger();
                PlayManager.instance.MissionActive = false;
                instance.DestroyItem(true);
                Destroy(gameObject);
            }
        }

    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("WheelObj"))
        {
            WheelCount--;
        }

        // StopBus is recomputed after every exit, so one wheel leaving drops it back to false.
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
