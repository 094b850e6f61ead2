// A stand-in for the Unity engine, not the engine: rigidbodies that take forces, box-shaped
// colliders and raycasts. No gravity, no integration of position, no contacts: the host sends
// contact messages itself.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>Forces and changes so far, applied at the physics step after FixedUpdate, as the engine does.</summary>
        internal Vector3 acceleration, change;
        public float mass = 1, drag;
        public bool freezeRotation, useGravity = true;
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MoveRotation(Quaternion rot) => rotation = rot;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force) acceleration += force / mass;
            else if (mode == ForceMode.Acceleration) acceleration += force;
            else if (mode == ForceMode.Impulse) change += force / mass;
            else change += force;
        }

        internal void PhysicsStep(float dt)
        {
            // Drag is not applied here, while Unity damps the velocity by drag at each physics
            // step.
            velocity += acceleration * dt + change;
            acceleration = change = Vector3.zero;
        }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);
        /// <summary>
        /// The position is ignored, so no torque results, while Unity's AddForceAtPosition also
        /// applies the torque that the force makes about the centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) => AddForce(force, mode);
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        /// <summary>Centre and half size in the world, axis-aligned.</summary>
        internal virtual (Vector3 center, Vector3 extents) Box(Vector3 center, Vector3 size)
        {
            var scale = transform.lossyScale;
            return (transform.position + transform.rotation * Vector3.Scale(center, scale), Vector3.Scale(size, scale) / 2);
        }
        internal virtual (Vector3 center, Vector3 extents) Bounds() => Box(Vector3.zero, Vector3.one);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override (Vector3, Vector3) Bounds() => Box(center, size);
    }

    /// <summary>Taken as its bounding box.</summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;
        internal override (Vector3, Vector3) Bounds() => Box(center, new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius));
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.rigidbody;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Ray ray) => Raycast(ray.origin, ray.direction, out _);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray.origin, ray.direction, out hitInfo, distance);
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) => Raycast(origin, direction, out _, distance);

        /// <summary>
        /// The nearest enabled collider on a layer in the mask whose box the ray meets within
        /// distance, not one that the ray starts inside.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = -1)
        {
            hitInfo = default;
            direction = direction.normalized;
            float best = distance;
            foreach (var col in Engine.Components().OfType<Collider>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0))
            {
                var (center, ext) = col.Bounds();
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = 0;
                for (int i = 0; i < 3; i++)
                {
                    float lo = center[i] - ext[i], hi = center[i] + ext[i];
                    if (Math.Abs(direction[i]) < 1e-8f)
                    {
                        if (origin[i] < lo || origin[i] > hi) { near = float.PositiveInfinity; break; }
                        continue;
                    }
                    float t1 = (lo - origin[i]) / direction[i], t2 = (hi - origin[i]) / direction[i];
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > near) { near = t1; axis = i; }
                    far = Math.Min(far, t2);
                }
                if (near < 0 || near > far || near > best) continue;
                best = near;
                var p = origin + direction * near;
                // Across the face met: x and z on a top or bottom face, else the face's horizontal then y.
                int u = axis == 0 ? 2 : 0, v = axis == 1 ? 2 : 1;
                // textureCoord is worked out here from the face met on any box, while Unity fills
                // it only for a MeshCollider and gives zero for other colliders.
                hitInfo = new RaycastHit
                {
                    point = p, distance = near, collider = col,
                    textureCoord = new Vector2((p[u] - center[u] + ext[u]) / (2 * ext[u]), (p[v] - center[v] + ext[v]) / (2 * ext[v])),
                };
            }
            return hitInfo.collider != null;
        }
    }
}
