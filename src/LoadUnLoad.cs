/*
 * Turns a list of child objects on or off when a "mainTruck"-tagged collider touches this box
 * trigger, at the moment chosen by ActiveTrigger. GetObjectList fills LoadList and UnLoadList with
 * the same children, and it has to run first because the coroutines read LoadList[0], so an empty
 * list throws. Enter and Stay change one object every SpawnTime seconds, while Exit switches them
 * all at once. Other flags let the trigger destroy "Finish"-tagged objects and start LoadEnterAI
 * while SpawnContinue stays true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public partial class LoadUnLoad : MonoBehaviour
{
    #region public variables

    /// <summary>
    /// Parent whose direct children are collected; when null, this object is used and stored here.
    /// </summary>
    public GameObject GetList;
    public float SpawnTime = 0.2f;
    public float ReSpawnTime = 15f;
    public bool Load;
    public bool UnLoad;
    public bool SpawnActive;
    public bool DestroyActive;
    public bool SpawnContinue;
    public enum TriggerType
    {
        Enter,
        Stay,
        Exit
    }
    public TriggerType ActiveTrigger;
    public GameObject[] LoadList;
    public GameObject[] UnLoadList;
    #endregion
    public void GetObjectList()
    {
        // Only direct children are collected, in hierarchy order; grandchildren are not included.
        List<GameObject> list = new List<GameObject>();
        if (GetList != null)
        {
            foreach (Transform childs in GetList.transform)
                list.Add(childs.gameObject);
        }
        else
        {
            GetList = gameObject;
            foreach (Transform childs in GetList.transform)
                list.Add(childs.gameObject);
        }
        // Both arrays hold the same objects in the same order, so UnLoad switches off exactly what
        // Load switched on.
        LoadList = new GameObject[list.Count];
        UnLoadList = new GameObject[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            LoadList[i] = list[i];
            UnLoadList[i] = list[i];
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (ActiveTrigger == TriggerType.Enter)
        {
            if (other.gameObject.CompareTag("mainTruck"))
            {
                StartCoroutine(LoadEnter());
            }
            if (DestroyActive && other.gameObject.CompareTag("Finish"))
            {
                // Destruction is delayed by 0.2 seconds.
                Destroy(other.gameObject, 0.2f);
            }
            if (SpawnActive && other.gameObject.CompareTag("mainTruck"))
            {
                // Stays true until the truck leaves the trigger.
                SpawnContinue = true;
                StartCoroutine(LoadEnterAI());
            }
        }
    }
    IEnumerator LoadEnter()
    {
        // LoadList[0] stands for the whole list: with Load set and it inactive, objects switch on
        // one by one, so 5 objects at SpawnTime 0.2 take 1 s. With both flags set, the next check
        // finds LoadList[0] active and switches them all back off.
        if (Load && !LoadList[0].activeInHierarchy)
        {
            for (int i = 0; i < LoadList.Length; i++)
            {
                LoadList[i].SetActive(true);
                yield return new WaitForSeconds(SpawnTime);
            }
        }
        if (UnLoad && LoadList[0].activeInHierarchy)
        {
            for (int i = 0; i < LoadList.Length; i++)
            {
                LoadList[i].SetActive(false);
                yield return new WaitForSeconds(SpawnTime);
            }
        }
        StopCoroutine(LoadEnter());
    }
    void OnTriggerStay(Collider other)
    {
        if (ActiveTrigger == TriggerType.Stay)
        {
            if (other.gameObject.CompareTag("mainTruck"))
            {
                // OnTriggerStay fires every physics step while the truck stays inside, so a new
                // LoadStay starts each step; with only Load set, later runs skip the loop once
                // LoadList[0] is active.
                StartCoroutine(LoadStay());
            }
        }
    }
    IEnumerator LoadStay()
    {
        if (Load && !LoadList[0].activeInHierarchy)
        {
            for (int i = 0; i < LoadList.Length; i++)
            {
                LoadList[i].SetActive(true);
                yield return new WaitForSeconds(SpawnTime);
            }
        }
        if (UnLoad && LoadList[0].activeInHierarchy)
        {
            for (int i = 0; i < LoadList.Length; i++)
            {
                LoadList[i].SetActive(false);
                yield return new WaitForSeconds(SpawnTime);
            }
        }
        StopCoroutine(LoadStay());
    }
    void OnTriggerExit(Collider other)
    {
        if (ActiveTrigger == TriggerType.Exit)
        {
            if (other.gameObject.CompareTag("mainTruck"))
            {
                if (Load)
                {
                    // Exit changes every object in the same frame, with no SpawnTime delay and no
                    // LoadList[0] check.
                    foreach (GameObject item in LoadList)
                    {
                        item.SetActive(true);
                    }
                }
                if (UnLoad)
                {
                    foreach (GameObject item in UnLoadList)
                    {
                        item.SetActive(false);
                    }
                }
            }
            if (DestroyActive && other.gameObject.CompareTag("Finish"))
            {
                Destroy(other.gameObject, 0.2f);
            }
        }
        // This check sits outside the ActiveTrigger test, so SpawnContinue clears when the truck
        // leaves, whatever trigger type is set.
        if (SpawnActive && other.gameObject.CompareTag("mainTruck"))
        {
            SpawnContinue = false;
        }
    }
    IEnumerator LoadExit()
    {
        if (Load && !LoadList[0].activeInHierarchy)
        {
            for (int i = 0; i < LoadList.Length; i++)
            {
                LoadList[i].SetActive(true);
                yield return new WaitForSeconds(SpawnTime);
            }
        }
        if (UnLoad && LoadList[0].activeInHierarchy)
        {
            for (int i = 0; i < LoadList.Length; i++)
            {
                LoadList[i].SetActive(false);
                yield return new WaitForSeconds(SpawnTime);
            }
        }
        StopCoroutine(LoadExit());
    }
}
