/*
 * Holds two groups of lights set in the inspector, a left set and a right set.
 */
using UnityEngine;

public class LightManager : MonoBehaviour
{
    public Light[] LightLeft;
    public Light[] LightRight;


}
