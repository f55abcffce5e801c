// Stand-in for the Unity engine: Collider, the box a ray can hit (no physics simulation).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger = false;

        // Box in the object's own space; a unit cube unless the collider says otherwise.
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        // World axis-aligned box around the local box, placed by the transform.
        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 scale = t.lossyScale;
                Quaternion rot = t.rotation;
                Vector3 pos = t.position;
                Vector3 c = LocalCenter, e = LocalSize * 0.5f;
                Bounds b = new Bounds(pos + rot * Vector3.Scale(c, scale), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    b.Encapsulate(pos + rot * Vector3.Scale(c + corner, scale));
                }
                return b;
            }
        }

        // Hits the world bounds within maxDistance; a ray starting inside does not hit, as in the engine.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Bounds b = bounds;
            float distance;
            if (b.Contains(ray.origin) || !b.IntersectRay(ray, out distance) || distance > maxDistance)
                return false;
            hitInfo.point = ray.GetPoint(distance);
            hitInfo.distance = distance;
            hitInfo.collider = this;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    // The mesh itself is an asset that is not loaded: it hits as a unit cube.
    public class MeshCollider : Collider
    {
        public bool convex = false;
    }
}
