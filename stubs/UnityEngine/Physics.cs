// Stand-in for the Unity engine (not Unity's code): box colliders as triggers, bodies that explosions
// push, and a navigation agent that drives straight to its destination.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        internal virtual Vector3 HalfSize => Vector3.zero;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, h = HalfSize + other.HalfSize;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
        }

        internal float DistanceTo(Vector3 point)
        {
            Vector3 d = point - transform.position, h = HalfSize;
            return new Vector3(Math.Max(Math.Abs(d.x) - h.x, 0), Math.Max(Math.Abs(d.y) - h.y, 0), Math.Max(Math.Abs(d.z) - h.z, 0)).magnitude;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Half the size with the transform's rotation and scale ignored, unlike Unity's
        /// BoxCollider, which turns and scales with its transform.
        /// </summary>
        internal override Vector3 HalfSize => size / 2f;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.Find<Collider>().Where(c => c.enabled && c.DistanceTo(position) <= radius).ToArray();
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        Vector3 velocity;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        /// <summary>Pushes the body away from the blast, less the farther it stands.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            var away = position - explosionPosition;
            if (isKinematic || away.magnitude > explosionRadius) return;
            velocity += away.normalized * (explosionForce * (1f - away.magnitude / explosionRadius));
        }

        /// <summary>
        /// No gravity or mass here, unlike a Unity Rigidbody, which falls under gravity by default;
        /// velocity only fades at a fixed rate.
        /// </summary>
        internal override void Tick(float deltaTime)
        {
            position += velocity * deltaTime;
            velocity *= Math.Max(0f, 1f - 4f * deltaTime);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal override void Tick(float deltaTime)
        {
            if (!enabled || isStopped || destination == null) return;
            var way = destination.Value - transform.position;
            float step = speed * deltaTime;
            if (way.magnitude <= step) { transform.position = destination.Value; return; }
            transform.position += way.normalized * step;
            if (way.x != 0f || way.z != 0f) transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z), Vector3.up);
        }
    }

    public class NavMeshObstacle : Behaviour { }

    public class NavMeshPath { }
}
