/*
 * Awake registers the static instance and seeds save defaults, writing each PlayerPrefs key only
 * when it is absent so existing progress is kept; NewDropPoint reads the mission list and indices
 * held here.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class NewGameManager : MonoBehaviour
{
		public static NewGameManager instance;
		public GameObject _dropPoint;
		/// <summary>
		/// Indexes _missions within the city's entry in _gmMissionsLevels, selected by
		/// _currentCityNo.
		/// </summary>
		public int _currMissionIndex;
		public List<GameLevels> _gmMissionsLevels = new List<GameLevels>();
		public float _trafficTickets, _goodsDamage, _xpPoints;
		public int _currentCityNo;
		public Collider[] _trailersTriggersandColliders;
		void Awake()
		{
				instance = this;
				if (!PlayerPrefs.HasKey ("crTruck")) {
						PlayerPrefs.SetInt ("crTruck", 0);
				}
				if (!PlayerPrefs.HasKey ("xpPoints")) {
						PlayerPrefs.SetInt ("xpPoints", 0);
				}
				// Numeric keys are the mission _keyIndex strings that
				// NewDropPoint.UnlockNextMission sets to 1, so these missions start unlocked.
				if (!PlayerPrefs.HasKey ("3")) {
						PlayerPrefs.SetInt ("3", 1);
				}
				if (!PlayerPrefs.HasKey ("5")) {
						PlayerPrefs.SetInt ("5", 1);
				}
				if (!PlayerPrefs.HasKey ("17")) {
						PlayerPrefs.SetInt ("17", 1);
				}
				if (!PlayerPrefs.HasKey ("23")) {
						PlayerPrefs.SetInt ("23", 1);
				}
				if (!PlayerPrefs.HasKey ("41")) {
						PlayerPrefs.SetInt ("41", 1);
				}
				if (!PlayerPrefs.HasKey ("43")) {
						PlayerPrefs.SetInt ("43", 1);
				}
				if (!PlayerPrefs.HasKey ("61")) {
						PlayerPrefs.SetInt ("61", 1);
				}
				if (!PlayerPrefs.HasKey ("67")) {
						PlayerPrefs.SetInt ("67", 1);
				}
		}
}
