/*
 * Plays the Target tween forward when an object tagged "mainTruck" enters this trigger and
 * backwards when it leaves, only while DoorActive is true; enabling the object in free mode sets
 * DoorActive true.
 */
using UnityEngine;
using DG.Tweening;

public class TriggerTag : MonoBehaviour
{

    public DOTweenAnimation Target;
    public bool DoorOn,DoorActive = true;

    void Start()
    {
        DoorOn = false;
    }

    void OnEnable()
    {
        if (PlayerPrefs.GetInt("IsFreeMode") ==1)
        {
            DoorActive = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (DoorActive)
        {
            if(other.gameObject.tag == "mainTruck")
            {
                DoorOn = true;
                PlayAnime();

            }
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (DoorActive)
        {
            if(other.gameObject.tag == "mainTruck")
            {
                DoorOn = false;
                PlayAnime();

            }
        }
    }

    /// <summary>
    /// The direction comes from DoorOn, which each trigger handler sets just before calling.
    /// </summary>
    void PlayAnime()
    {
        if (DoorOn)
        {
            Target.DOPlayForward();
        }

        else
        {
            Target.DOPlayBackwards();
        }
    }
}
