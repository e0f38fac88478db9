// Plain stand-in for the Unity engine (not Unity's code): sphere colliders, rays, triggers,
// particle hits, the character controller on a ground plane at y = 0, and a straight-line agent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Every collider is a sphere: center is its offset from the object, radius its size.</summary>
    public class Collider : Component
    {
        public Vector3 center;
        public float radius = 0.5f;
        public bool isTrigger;

        internal Vector3 worldCenter => transform.position + transform.rotation * center;

        internal bool Touches(Vector3 point, float range) => Vector3.Distance(point, worldCenter) <= radius + range;
    }

    public class CapsuleCollider : Collider { }

    public class SphereCollider : Collider { }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            var p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }

    public class ParticleSystem : Component
    {
        public float radius;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new() { value = value };
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new();

        static IEnumerable<Collider> Colliders(int layerMask) =>
            Engine.Live<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0);

        /// <summary>The nearest collider that the ray enters, skipping those that hold its origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            foreach (var c in Colliders(~0)) {
                var offset = origin - c.worldCenter;
                float b = Vector3.Dot(offset, d), disc = b * b - Vector3.Dot(offset, offset) + c.radius * c.radius;
                if (offset.magnitude <= c.radius || disc < 0) continue;
                float distance = -b - Mathf.Sqrt(disc);
                if (distance >= 0 && distance <= maxDistance) {
                    maxDistance = distance;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Colliders(layerMask).Any(c => c.Touches(position, radius));

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            var d = end - start;
            return Colliders(layerMask).Any(c => {
                float t = Mathf.Clamp(Vector3.Dot(c.worldCenter - start, d) / System.Math.Max(Vector3.Dot(d, d), 1e-6f), 0, 1);
                return c.Touches(start + d * t, 0);
            });
        }

        /// <summary>Trigger messages to both objects, then one particle for each collider in a particle system.</summary>
        internal static void Step()
        {
            var all = Engine.Live<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++) {
                for (int j = i + 1; j < all.Count; j++) {
                    var (a, b) = (all[i], all[j]);
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !a.Touches(b.worldCenter, b.radius)) continue;
                    now.Add((a, b));
                    Message(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                }
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1.live && p.Item2.live)) Message(a, b, "OnTriggerExit");
            touching = now;

            foreach (var particles in Engine.Live<ParticleSystem>()) {
                foreach (var c in all.Where(c => c.live && !c.isTrigger && c.gameObject != particles.gameObject)) {
                    if (c.Touches(particles.transform.position, particles.radius)) Engine.Send(particles.gameObject, "OnParticleCollision", c.gameObject);
                }
            }
        }

        static void Message(Collider a, Collider b, string message)
        {
            Engine.Send(a.gameObject, message, b);
            Engine.Send(b.gameObject, message, a);
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>No navmesh: each frame the agent moves straight at its destination, stopping short by stoppingDistance.</summary>
    public class NavMeshAgent : Component
    {
        public Vector3 destination;
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 velocity { get; private set; }

        internal void Move()
        {
            var way = destination - transform.position;
            float step = System.Math.Min(speed * Time.deltaTime, way.magnitude - stoppingDistance);
            velocity = step > 0 ? way.normalized * (step / Time.deltaTime) : Vector3.zero;
            if (step > 0) transform.position += way.normalized * step;
        }
    }
}
