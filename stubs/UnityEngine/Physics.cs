// Stand-in for the Unity engine (Unity 5's API): colliders, rigid bodies and navigation as plain
// data. Nothing is simulated; a ray meets each collider as the plane through it facing its up.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius, suspensionDistance, rpm, steerAngle;

        // No tyre is simulated, so the wheel reports no contact.
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = default;
            return false;
        }
    }

    public struct WheelHit
    {
        public Vector3 point;
        public float force, forwardSlip, sidewaysSlip;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest collider, wheels aside, whose plane the ray meets within maxDistance.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Numerics.Vector3 ray = Numerics.Vector3.Normalize(direction.N);
            float nearest = maxDistance;
            foreach (Collider collider in GameObject.Live<Collider>())
            {
                Numerics.Vector3 normal = collider.transform.up.N;
                float facing = Numerics.Vector3.Dot(ray, normal);
                if (collider is WheelCollider || MathF.Abs(facing) < 1e-6f)
                    continue;
                float distance = Numerics.Vector3.Dot((collider.transform.position - origin).N, normal) / facing;
                if (distance >= 0f && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { point = new Vector3(origin.N + ray * distance), collider = collider };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public float mass = 1f;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = FreezePositionX | FreezePositionY | FreezePositionZ,
    }

    // Keeps the destination where it can be read; no path is found and nothing moves.
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
