/*
 * Turns a vehicle's driving and AI controller components on or off each frame depending on its
 * distance from the player's car, and builds a readout string from speed and that distance.
 */
using UnityEngine;

public class AIManager : MonoBehaviour
{
   public float ThisDistance;
   public string DistanceString;
   public float speed;
    public float LimitDistance = 1000;

    RCCCarControllerV2 carController;
    void Start()
    {
        carController = GetComponent<RCCCarControllerV2>();
    }
    void Update()
    {
        GetDistance();
    }
    void GetDistance()
    {
        Transform player = PlayManager.instance.playerIns.transform;

        ThisDistance = Vector3.Distance(player.position, transform.position);

        // The limit is inclusive: with the default 1000, a car exactly 1000 units away keeps both
        // controllers enabled, while one at 1000.1 has both turned off.
        if (ThisDistance <= LimitDistance)
        {
            if (GetComponent<RCCCarControllerV2>().enabled == false)
                GetComponent<RCCCarControllerV2>().enabled = true;
            if (GetComponent<RCCAICarController>().enabled == false)
                GetComponent<RCCAICarController>().enabled = true;
        }
        else
        {
            if (GetComponent<RCCCarControllerV2>().enabled == true)
                GetComponent<RCCCarControllerV2>().enabled = false;
            if (GetComponent<RCCAICarController>().enabled == true)
                GetComponent<RCCAICarController>().enabled = false;
        }

        // speed is only read here and is rounded to whole units, so 42.6 shows as 43.
        DistanceString = Mathf.Round(speed).ToString() + " Km/h 距离 = " + ThisDistance;


    }
}
