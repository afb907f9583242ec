/*
 * Shows stat bars for the current truck. CurTruck maps PlayManager's CurrentTruck index to speed,
 * pickup and handling levels. TruckFeatures hides every object in each array, then activates as
 * many leading objects as the level.
 */
using UnityEngine;

public class TruckConfig : MonoBehaviour {


	public GameObject[] speed;
	public GameObject[] pickup;
	public GameObject[] handling;

	public  int SpeedL;
	public  int PickupL;
	public  int HandlingL;

	private int truck;


	void Start()
	{
		truck = PlayManager.instance.CurrentTruck;
		CurTruck ();
	}

	// Update is called once per frame
	void Update () 
	{
		// Only refreshes the stored index; the bars change when CurTruck is called again.
		truck = PlayManager.instance.CurrentTruck;
	}

	public void CurTruck()
	{
		// An index outside 0 to 6 keeps the previous levels.
		if (truck==0)
		{
			SpeedL = 2;
			PickupL = 5;
			HandlingL = 3;
		}
		else if (truck==1)
		{
			SpeedL = 3;
			PickupL = 4;
			HandlingL = 3;
		}
		else if (truck==2)
		{
			SpeedL = 4;
			PickupL = 3;
			HandlingL = 4;
		}
		else if (truck==3)
		{
			SpeedL = 5;
			PickupL = 4;
			HandlingL = 5;
		}
		else if (truck==4)
		{
			SpeedL = 5;
			PickupL = 4;
			HandlingL = 5;
		}
		else if (truck==5)
		{
			SpeedL = 4;
			PickupL = 5;
			HandlingL = 5;
		}
		else if (truck==6)
		{
			SpeedL = 6;
			PickupL = 4;
			HandlingL = 5;
		}

		TruckFeatures ();
	}

	void TruckFeatures ()
	{
		foreach (GameObject child in speed) {
			child.SetActive (false);
		}
		foreach (GameObject child in pickup) {
			child.SetActive (false);
		}
		foreach (GameObject child in handling) {
			child.SetActive (false);
		}

		// Each array needs at least as many entries as its level, for example six speed objects
		// for truck 6.
		for(int i=0;i<SpeedL;i++)
		{
			speed [i].SetActive (true);
		}
		for(int i=0;i<PickupL;i++)
		{
			pickup [i].SetActive (true);
		}
		for(int i=0;i<HandlingL;i++)
		{
			handling [i].SetActive (true);
		}
	}
}
