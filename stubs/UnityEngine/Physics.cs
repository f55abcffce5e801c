// Stand-in for the Unity engine: Physics ray casts against the colliders' world bounds.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        // Every layer but "Ignore Raycast" (2).
        const int DefaultRaycastLayers = ~(1 << 2);

        // Hits of enabled colliders on active objects in the layer mask, nearest first.
        static RaycastHit[] Hits(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                RaycastHit hit;
                if (c.Raycast(ray, out hit, distance))
                    hits.Add(hit);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static RaycastHit[] RaycastAll(Ray ray)
        {
            return Hits(ray, float.PositiveInfinity, DefaultRaycastLayers);
        }

        // The nearest hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] hits = Hits(ray, distance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }
    }
}
