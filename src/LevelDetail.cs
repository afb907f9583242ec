/*
 * Plain data for one level, with pickup and drop transforms, payout, timer and bonuses.
 */
using UnityEngine;
using DG.Tweening;

#region Current Scene <PlayTwo> Manager
[System.Serializable]
public class LevelDetail
{
    public Transform PickPoint;
    public Transform DropPoint;
    public float Cash;
    /// <summary>
    /// FuelSystem doubles this value to size the tank in the PlayTwo scene.
    /// </summary>
    public float Timer;
    public float TimeBonus;
    public float HealthBonus;
    public int TrailerNumber;
    public int JobNumber;
    public string Distance;
}
#endregion
