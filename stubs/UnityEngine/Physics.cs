// Stand-in for the Unity engine (UnityEngine), not the engine: the camera and the 3D and 2D physics
// queries. Screen and world coordinates are the same.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The live camera tagged MainCamera.</summary>
        public static Camera main =>
            PlayerLoop.liveObjects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;

        public Ray ScreenPointToRay(Vector3 position) => new Ray(position, Vector3.forward);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    /// <summary>A 3D box collider of the given size around its object's position.</summary>
    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        /// <summary>Hits on enabled colliders of live objects whose x-y bounds hold the ray's point.</summary>
        public static RaycastHit[] RaycastAll(Ray ray) =>
            Enabled<Collider>().Where(c => Holds(new Bounds(c.transform.position, Scaled(c.transform, c.size)), ray.origin))
                .Select(c => new RaycastHit { collider = c }).ToArray();

        internal static IEnumerable<T> Enabled<T>() where T : Behaviour =>
            PlayerLoop.liveObjects.SelectMany(o => o.components.OfType<T>()).Where(c => c.enabled);

        internal static bool Holds(Bounds bounds, Vector3 point) =>
            point.x >= bounds.min.x && point.x <= bounds.max.x && point.y >= bounds.min.y && point.y <= bounds.max.y;

        internal static Vector3 Scaled(Transform transform, Vector3 size) =>
            new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y, 0);
    }

    public abstract class Collider2D : Behaviour
    {
        public abstract Bounds bounds { get; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public override Bounds bounds => new Bounds(transform.position, Physics.Scaled(transform, new Vector3(radius * 2, radius * 2, 0)));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public override Bounds bounds => new Bounds(transform.position, Physics.Scaled(transform, size));
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>Enabled colliders of live objects whose bounds overlap the rectangle from a to b.</summary>
        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB)
        {
            Vector3 min = new Vector3(System.Math.Min(pointA.x, pointB.x), System.Math.Min(pointA.y, pointB.y), 0);
            Vector3 max = new Vector3(System.Math.Max(pointA.x, pointB.x), System.Math.Max(pointA.y, pointB.y), 0);
            return Physics.Enabled<Collider2D>().Where(c => c.bounds.min.x < max.x && c.bounds.max.x > min.x && c.bounds.min.y < max.y && c.bounds.max.y > min.y).ToArray();
        }

        /// <summary>The front-most (lowest z) enabled collider holding the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) =>
            new RaycastHit2D { collider = Physics.Enabled<Collider2D>().Where(c => Physics.Holds(c.bounds, origin)).OrderBy(c => c.transform.position.z).FirstOrDefault() };
    }
}
