/*
 * When a mainTruck-tagged collider enters, hides the parent trailer object and passes the parent
 * TrailerManager's CurrentTrailer to PlayManager's TrailerLoad then TrailerSet.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectTrailerTriggerScript : MonoBehaviour
{
	public int Number;


	void OnTriggerEnter (Collider other)
	{
		Number = gameObject.transform.parent.gameObject.GetComponent<TrailerManager> ().CurrentTrailer;

		if (other.gameObject.CompareTag ("mainTruck")) {

			gameObject.transform.parent.gameObject.SetActive (false);
			PlayManager.instance.TrailerLoad ();
			PlayManager.instance.TrailerSet (Number);
		}
	}
}
