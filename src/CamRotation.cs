/*
 * Orbits this object around the player's position about the vertical axis at ten degrees per
 * second.
 */
using UnityEngine;

public class CamRotation : MonoBehaviour
{
    private void Update()
    {
        transform.RotateAround(PlayManager.instance.playerIns.transform.position, Vector3.up, -10 * Time.deltaTime);
    }
}
