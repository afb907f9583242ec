/*
 * Serializable data for one delivery job, read by city and index from the game manager's mission
 * lists.
 */
using System;

using UnityEngine;
[System.Serializable]
public class Missions 
{
    public Transform _pickUpPoint, _dropPoint;
    public float _timers,_expPoints,_cashPoints;
    public int _trailerIndex,_keyIndex,_cityNo;
    public string _shipMentTitle, _destination,_product,_time,_distance;
    public string CouriorCompany, CityName, CouriorType, CouriorCity, ShowDistance, ShowTime;
}
