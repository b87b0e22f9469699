// Stand-in for the Unity engine (not Unity itself): rays and overlaps against axis-aligned boxes,
// contacts that the host reports, rigid bodies that move by their velocity, and a top-down camera.
// Moving bodies are not collided here: the host reports a contact with SendMessage.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component { }

    // A box around its transform's position, not turned with it.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal Vector3 min => transform.position + center - size / 2f;
        internal Vector3 max => transform.position + center + size / 2f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class LayerMask
    {
        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(n => Array.IndexOf(Host.layers, n)).Where(i => i >= 0).Aggregate(0, (mask, i) => mask | 1 << i);
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, ~0);

        // The nearest active box that the ray enters; one that holds the ray's origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (BoxCollider box in Boxes(layerMask))
            {
                float enter = 0f, exit = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = ray.origin[axis], d = ray.direction[axis];
                    if (Math.Abs(d) < 1e-7f) { if (o < box.min[axis] || o > box.max[axis]) exit = -1f; continue; }
                    float t1 = (box.min[axis] - o) / d, t2 = (box.max[axis] - o) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                bool inside = Enumerable.Range(0, 3).All(a => ray.origin[a] >= box.min[a] && ray.origin[a] <= box.max[a]);
                if (!inside && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { collider = box, point = ray.origin + ray.direction * enter };
                }
            }
            return hitInfo.collider;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Boxes(layerMask).Where(box => Vector3.Distance(position, new Vector3(
                Math.Clamp(position.x, box.min.x, box.max.x), Math.Clamp(position.y, box.min.y, box.max.y), Math.Clamp(position.z, box.min.z, box.max.z))) <= radius)
            .ToArray<Collider>();

        static BoxCollider[] Boxes(int layerMask) => Host.Components<BoxCollider>().Where(b => (layerMask & 1 << b.gameObject.layer) != 0).ToArray();
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;

        public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
    }

    // A contact that the host reports: the other body's object and the points of contact.
    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;

        public Collision(GameObject gameObject, params ContactPoint[] contacts) { this.gameObject = gameObject; this.contacts = contacts; }
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 1, FreezeRotationY = 2, FreezeRotationZ = 4 }

    // Each fixed step moves its transform by its velocity.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force) => velocity += force / mass * Time.deltaTime;
    }

    // A plain top-down camera: a screen point's x and y are the world's x and z.
    public class Camera : Behaviour
    {
        public static Camera main => Host.Components<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, transform.position.y, pos.y), -Vector3.up);
    }
}
