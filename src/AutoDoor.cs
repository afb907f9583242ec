/*
 * Slides two door objects toward their open targets while a "mainTruck"-tagged collider is inside
 * this trigger, and back toward their closed targets otherwise. The trigger callbacks set DoorOn
 * and take a single step, and LateUpdate does the steady movement each frame in whichever
 * direction DoorOn selects.
 */
using UnityEngine;
using UnityEngine.Events;

public class AutoDoor : MonoBehaviour
{
    #region public variables
    public bool DoorOn;
    /// <summary>
    /// Each MoveTowards step is DoorSpeed * deltaTime, so at 1 and 0.02 s per frame a door moves at
    /// most 0.02 units per frame and stops exactly on its target without overshooting.
    /// </summary>
    public float DoorSpeed = 1f;
    public GameObject LeftDoor;
    /// <summary>
    /// LeftDoorOpen and RightDoorOpen are the open targets; LeftDoorPos and RightDoorPos are the
    /// closed targets the doors return to.
    /// </summary>
    public GameObject LeftDoorOpen;
    public GameObject RightDoor;
    public GameObject RightDoorOpen;
    public GameObject LeftDoorPos;
    public GameObject RightDoorPos;
    #endregion

    #region private variables
    bool DoorActive;
    #endregion

    void OnEnable()
    {
        DoorActive = false;

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "mainTruck")
        {
            DoorActive = true;
            DoorOn = true;
            LeftDoor.transform.position = Vector3.MoveTowards(LeftDoor.transform.position, LeftDoorOpen.transform.position, DoorSpeed * Time.deltaTime);
            RightDoor.transform.position = Vector3.MoveTowards(RightDoor.transform.position, RightDoorOpen.transform.position, DoorSpeed * Time.deltaTime);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "mainTruck")
        {
            DoorOn = false;
            LeftDoor.transform.position = Vector3.MoveTowards(LeftDoor.transform.position, LeftDoorPos.transform.position, DoorSpeed * Time.deltaTime);
            RightDoor.transform.position = Vector3.MoveTowards(RightDoor.transform.position, RightDoorPos.transform.position, DoorSpeed * Time.deltaTime);
        }
        // This runs for any collider leaving the trigger, not only the truck.
        DoorActive = false;
    }
    void LateUpdate()
    {
        // DoorOn only changes in the trigger callbacks, so the doors keep moving toward one pair
        // of targets until the truck enters or leaves again.
        if (DoorOn)
        {
            LeftDoor.transform.position = Vector3.MoveTowards(LeftDoor.transform.position, LeftDoorOpen.transform.position, DoorSpeed * Time.deltaTime);
            RightDoor.transform.position = Vector3.MoveTowards(RightDoor.transform.position, RightDoorOpen.transform.position, DoorSpeed * Time.deltaTime);
        }
        else
        {
            LeftDoor.transform.position = Vector3.MoveTowards(LeftDoor.transform.position, LeftDoorPos.transform.position, DoorSpeed * Time.deltaTime);
            RightDoor.transform.position = Vector3.MoveTowards(RightDoor.transform.position, RightDoorPos.transform.position, DoorSpeed * Time.deltaTime);
        }
    }

}
