/*
 * Collects the particle systems on this object and its children at Start, and Extinguish stops
 * their emission, which relies on Start having run first.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ExtinguishableParticleSystem : MonoBehaviour
    {
        private ParticleSystem[] m_Systems;
        public float multiplier = 1f;
        // Use this for initialization
        void Start()
        {
            m_Systems = GetComponentsInChildren<ParticleSystem>();
        }

        public void Extinguish()
        {
            foreach (var system in m_Systems)
            {
                system.enableEmission = false;
            }
        }
    }
}
