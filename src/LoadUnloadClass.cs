/*
 * Spawns copies of this object's children when a "mainTruck"-tagged collider enters the trigger
 * while ActiveTrigger is Enter. OnValidate refills LoadList from the direct children, and
 * LoadEnterAI instantiates each entry at that entry's own position and rotation, one every
 * SpawnTime seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadUnloadClass : MonoBehaviour
{
    [System.Serializable]
	public struct TriggerName
	{
		private string name;
	}

    public enum TriggerType
    {
        Enter,
        Stay,
        Exit
    }

    public GameObject[] LoadList;
	public float SpawnTime = 0.35f;
    public bool SpawnActive;
    public TriggerType ActiveTrigger;
    public TriggerName TName;
	 

	/// <summary>
	/// OnValidate runs in the editor whenever the component loads or changes, so manual edits to
	/// LoadList are replaced by the current children.
	/// </summary>
	void OnValidate()
	{
		GetObjectList();
	}
	void OnTriggerEnter(Collider other)
	{
		if (ActiveTrigger == TriggerType.Enter)
		{
			if (other.gameObject.CompareTag("mainTruck"))
			{
				StartCoroutine(LoadEnterAI());
			}
		} 
	}
    void OnTriggerExit(Collider other)
    {
        if (ActiveTrigger == TriggerType.Exit)
        {
            if (other.gameObject.CompareTag("mainTruck"))
            {
               
            }
        } 
    }
    public void GetObjectList()
    {
        List<GameObject> list = new List<GameObject>();
        foreach (Transform childs in gameObject.transform)
            list.Add(childs.gameObject);
        LoadList = new GameObject[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            LoadList[i] = list[i];
        }
    }
    IEnumerator LoadEnterAI()
	{
        foreach (GameObject item in LoadList)
        {
            // The wait comes before each copy, so with 4 items at 0.35 s the first appears after
            // 0.35 s and the last after 1.4 s.
            yield return new WaitForSeconds(SpawnTime);
            Instantiate(item, item.transform.position, item.transform.rotation);
        }
        yield return new WaitForSeconds(SpawnTime);
        StopCoroutine("LoadEnterAI");
    }
}
