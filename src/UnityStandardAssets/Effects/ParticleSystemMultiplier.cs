using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // This script can be used to multiply the size, speed and lifetime
        // of a particle system, and all of its children.
        public float multiplier = 1;
        private void Start()
        {
            ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem system in systems)
            {
                system.startSize *= multiplier;
                system.startSpeed *= multiplier;
                // Lifetime scales by the midpoint of multiplier and 1, so a multiplier of 3 gives
                // twice the lifetime.
                system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);
                // Clear and replay so the new start values apply from the first emitted particle.
                system.Clear();
                system.Play();
            }
        }
    }
}
