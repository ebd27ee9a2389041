// Stand-in for the Unity engine: plain physics with no collision response. Bodies move by their
// velocity each fixed step; the host declares contacts and Contact delivers their messages.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;
        public float mass = 1f;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            // Velocity changes at once here; Unity applies added force at the next physics step.
            velocity += mode switch
            {
                ForceMode.Force => force * (Time.fixedDeltaTime / mass),
                ForceMode.Acceleration => force * Time.fixedDeltaTime,
                ForceMode.Impulse => force / mass,
                _ => force,
            };
        }

        internal void Move(float dt)
        {
            // Only velocity moves the body here, with no gravity, drag or turning by
            // angularVelocity, unlike Unity.
            if (!isKinematic && constraints != RigidbodyConstraints.FreezeAll) transform.position += velocity * dt;
        }
    }

    /// <summary>A box of its size, centred on its object.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = Vector3.one;
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// motorTorque and brakeTorque move nothing in this stub, unlike Unity's wheel.
        /// </summary>
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;

        public bool isGrounded => Physics.Raycast(transform.position, Vector3.down, out _, radius);

        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation * Quaternion.Euler(0f, steerAngle, 0f);
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled, solid collider that the ray enters within maxDistance; one that it
        /// starts in is passed by, and wheels are not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            foreach (var c in SceneManager.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()))
            {
                if (!c.enabled || c.isTrigger || c is WheelCollider) continue;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    // Boxes stay axis-aligned here and triggers are skipped, while Unity's box
                    // colliders turn with their object and its raycasts hit triggers by default.
                    float low = c.transform.position[i] - c.size[i] / 2f, high = low + c.size[i];
                    if (d[i] == 0f)
                    {
                        if (origin[i] < low || origin[i] > high) far = -1f;
                        continue;
                    }
                    float t1 = (low - origin[i]) / d[i], t2 = (high - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || near < 0f || near > maxDistance || (hitInfo.collider != null && near >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = c, point = origin + d * near, distance = near };
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Two objects meet (enter) or part: each pair of their enabled colliders gives both objects
        /// OnTriggerEnter/Exit with the other's collider where either is a trigger, else
        /// OnCollisionEnter/Exit with a Collision.
        /// </summary>
        public static void Contact(GameObject a, GameObject b, bool enter)
        {
            foreach (var ca in a.GetComponents<Collider>().Where(c => c.enabled))
                foreach (var cb in b.GetComponents<Collider>().Where(c => c.enabled))
                {
                    if (ca.isTrigger || cb.isTrigger)
                    {
                        a.Message(enter ? "OnTriggerEnter" : "OnTriggerExit", cb);
                        b.Message(enter ? "OnTriggerEnter" : "OnTriggerExit", ca);
                        continue;
                    }
                    // The contact point is the midpoint of the two positions, not a surface point
                    // as in Unity.
                    var contacts = new[] { new ContactPoint { point = (a.transform.position + b.transform.position) / 2f } };
                    a.Message(enter ? "OnCollisionEnter" : "OnCollisionExit", new Collision { collider = cb, contacts = contacts });
                    b.Message(enter ? "OnCollisionEnter" : "OnCollisionExit", new Collision { collider = ca, contacts = contacts });
                }
        }
    }
}
