// Stand-in for Unity's physics and camera (not Unity): axis-aligned box colliders, bodies that move
// by velocity and gravity with no contact response, collision-enter messages, raycasts, and a camera
// that projects the screen straight ahead.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float mass = 1;
        public bool useGravity = true, isKinematic;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
                velocity += change(force, mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
                angularVelocity += change(torque, mode);
        }

        // The force falls off to nothing at the radius; the upwards modifier lowers the centre.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0)
        {
            float distance = (position - explosionPosition).magnitude;
            if (distance <= explosionRadius)
                AddForce((position - explosionPosition + Vector3.up * upwardsModifier).normalized * explosionForce * (1 - distance / explosionRadius));
        }

        private Vector3 change(Vector3 value, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.VelocityChange: return value;
                case ForceMode.Impulse: return value / mass;
                case ForceMode.Acceleration: return value * Engine.FrameStep;
                default: return value * Engine.FrameStep / mass;
            }
        }

        /// <summary>
        /// Velocity is never damped and angular velocity never turns the body here, unlike Unity,
        /// which applies drag and rotation.
        /// </summary>
        internal override void Step(float deltaTime)
        {
            if (isKinematic)
                return;
            if (useGravity)
                velocity += Physics.gravity * deltaTime;
            position += velocity * deltaTime;
        }
    }

    public class Collider : Component
    {
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body)
                        return body;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        private Vector3 min
        {
            get { return transform.position + center - size / 2; }
        }

        private Vector3 max
        {
            get { return transform.position + center + size / 2; }
        }

        internal bool Overlaps(BoxCollider other)
        {
            for (int i = 0; i < 3; i++)
                if (min[i] >= other.max[i] || other.min[i] >= max[i])
                    return false;
            return true;
        }

        internal bool Intersects(Ray ray, out float distance)
        {
            // A ray that starts inside a box hits it at distance 0 here; Unity's raycasts miss
            // colliders that contain their origin.
            float near = 0, far = float.MaxValue;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                float origin = ray.origin[i], direction = ray.direction[i];
                // Vector3 indexer: any index other than 0 or 1 gives z here, where Unity throws
                // for an index outside 0 to 2.
                if (Mathf.Abs(direction) < 1e-6f)
                {
                    if (origin < min[i] || origin > max[i])
                        return false;
                    continue;
                }
                float a = (min[i] - origin) / direction, b = (max[i] - origin) / direction;
                near = Mathf.Max(near, Mathf.Min(a, b));
                far = Mathf.Min(far, Mathf.Max(a, b));
                if (near > far)
                    return false;
            }
            distance = near;
            return true;
        }
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            foreach (var box in Engine.Active<BoxCollider>())
                if (box.Intersects(ray, out float distance) && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = box, distance = distance, point = ray.origin + ray.direction * distance };
            return hitInfo.collider != null;
        }

        // A pair of colliders that starts to overlap sends OnCollisionEnter to both.
        internal static void Step()
        {
            var boxes = Engine.Active<BoxCollider>().ToList();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    // Any two overlapping boxes count, with or without a Rigidbody, and no stay or
                    // exit message follows, unlike Unity.
                    if (!boxes[i].Overlaps(boxes[j]))
                        continue;
                    touching.Add((boxes[i], boxes[j]));
                    if (!_touching.Contains((boxes[i], boxes[j])))
                    {
                        Engine.SendToScripts(boxes[i].gameObject, "OnCollisionEnter", new Collision { collider = boxes[j] });
                        Engine.SendToScripts(boxes[j].gameObject, "OnCollisionEnter", new Collision { collider = boxes[i] });
                    }
                }
            }
            _touching = touching;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return Engine.Active<Camera>().FirstOrDefault(); }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float unit = orthographicSize * 2 / Screen.height;
            return new Ray(transform.position + new Vector3((pos.x - Screen.width / 2f) * unit, (pos.y - Screen.height / 2f) * unit, 0), Vector3.forward);
        }
    }
}
