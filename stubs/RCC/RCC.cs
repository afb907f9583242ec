// Stand-in for the car controller package (RCC): the truck's controller state, its cameras, the car
// selection and the trailer's centre of mass. Nothing drives: the host sets speed and position.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool engineRunning;
    public bool canControl;
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
    public bool headLightsOn;
    public float speed;
}

public class RCCAICarController : MonoBehaviour { }

public class RCCCarCamera : MonoBehaviour
{
    public static RCCCarCamera instance;
    public Transform playerCar;

    void Awake()
    {
        instance = this;
    }
}

public class RCCCamManager : MonoBehaviour { }

public class RCCCarChange : MonoBehaviour
{
    public static RCCCarChange instance;

    void Awake()
    {
        instance = this;
    }

    public void SelectClick()
    {
        Debug.Log("RCCCarChange.SelectClick");
    }
}

public class RCCTruckTrailer : MonoBehaviour
{
    public Transform COM;
}
