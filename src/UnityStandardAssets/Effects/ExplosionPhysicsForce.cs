/*
 * Applies a one-time impulse explosion to the rigidbodies around this object, scaled by the
 * ParticleSystemMultiplier on the same object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace UnityStandardAssets.Effects
{
    public class ExplosionPhysicsForce : MonoBehaviour
    {
        public float explosionForce = 4f;
        IEnumerator Start()
        {
            // wait one frame because some explosions instantiate debris which should then
            // be pushed by physics force
            yield return null;

            float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;
            // Radius, force and lift all scale with the multiplier: with multiplier 2 the radius
            // is 20, the force is 8 at the default explosionForce, and the upward modifier is 2.
            float r = 10*multiplier;
            var cols = Physics.OverlapSphere(transform.position, r);
            var rigidbodies = new List<Rigidbody>();
            foreach (var col in cols)
            {
                // Several colliders can share one rigidbody, so each body is collected, and
                // pushed, only once.
                if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
                {
                    rigidbodies.Add(col.attachedRigidbody);
                }
            }
            foreach (var rb in rigidbodies)
            {
                rb.AddExplosionForce(explosionForce * multiplier, transform.position, r, 1*multiplier, ForceMode.Impulse);
            }
        }
    }
}
