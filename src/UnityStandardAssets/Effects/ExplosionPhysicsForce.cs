using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ExplosionPhysicsForce : MonoBehaviour
    {
        public float explosionForce = 4f;             // The amount of force added to characters caught within the explosion.


        private IEnumerator Start ()
        {
            // Wait one frame because some explosions instantiate debris which should then
            // be pushed by physics force
            yield return null;
            float multiplier = 1.5f;
            // Radius is 15 scaled by the multiplier, so 22.5.
            float r = 15 * multiplier;
            var cols = Physics.OverlapSphere (transform.position, r);
            var rigidbodies = new List<Rigidbody> ();

            foreach (var col in cols)
            {
                // Collect each rigidbody once so a body with several colliders gets a single
                // impulse.
                if (col.attachedRigidbody != null && !rigidbodies.Contains (col.attachedRigidbody))
                {
                    rigidbodies.Add (col.attachedRigidbody);
                }
                // Sent per collider, so an object with several colliders in range receives Dg more
                // than once.
                col.gameObject.SendMessageUpwards("Dg", 50, SendMessageOptions.DontRequireReceiver);
            }
            
            foreach (var rb in rigidbodies)
            {
                rb.AddExplosionForce(explosionForce * multiplier, transform.position, r, 1f * multiplier, ForceMode.Impulse);
            }
        }
    }
}
