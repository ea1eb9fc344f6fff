// Stand-in for the engine's physics: rigid bodies, sphere colliders, rays and collisions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1;

        public Vector3 velocity;

        public bool freezeRotation;

        // A force changes the velocity by force / mass over one physics step; an impulse at once.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);

        public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);
    }

    // Its radius is half the object's scale.
    public class SphereCollider : Component
    {
        /// <summary>
        /// Unity's radius is the local value, 0.5 by default, with scale applied on top; here it is
        /// already the scaled world radius.
        /// </summary>
        public float radius => transform.localScale.x / 2;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        static List<SphereCollider> Spheres() => Object.FindObjectsOfType(typeof(SphereCollider)).Cast<SphereCollider>().ToList();

        // The nearest sphere the ray meets within its length, on the layers the mask lets through.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float nearest = maxDistance;
            foreach (SphereCollider sphere in Spheres().Where(s => (layerMask & (1 << s.gameObject.layer)) != 0))
            {
                Vector3 toCentre = sphere.transform.position - ray.origin;
                float along = toCentre.x * ray.direction.x + toCentre.y * ray.direction.y + toCentre.z * ray.direction.z;
                float across = toCentre.sqrMagnitude - along * along;
                float hit = along - MathF.Sqrt(sphere.radius * sphere.radius - across);
                if (across <= sphere.radius * sphere.radius && hit >= 0 && hit <= nearest)
                {
                    nearest = hit;
                    hitInfo.transform = sphere.transform;
                }
            }
            return hitInfo.transform != null;
        }

        // Moves each body by its velocity, then tells both sides of each pair that begins to touch.
        internal static void Step()
        {
            foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)))
            {
                // There is no gravity and no collision response: bodies only drift by their
                // velocity and pass through each other, where Unity pulls them down by default and
                // pushes touching colliders apart.
                body.transform.position += body.velocity * Time.deltaTime;
            }
            List<SphereCollider> spheres = Spheres();
            HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < spheres.Count; i++)
            {
                for (int j = i + 1; j < spheres.Count; j++)
                {
                    SphereCollider a = spheres[i], b = spheres[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }
    }
}
