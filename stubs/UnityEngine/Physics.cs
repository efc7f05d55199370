// Stand-in for UnityEngine's physics and navigation (Physics, Collider, BoxCollider, Ray, NavMesh, NavMeshAgent): a ray hits the active box colliders
// of the layers asked for where it enters them (where it starts, from inside); the nav mesh is an open plane.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }

        // How far along the ray it enters the box (0 from inside), or null if it misses within maxDistance.
        internal float? Enter(Ray ray, float maxDistance)
        {
            Vector3 min = transform.position + center - size / 2, max = min + size;
            float near = 0, far = maxDistance;
            foreach ((float o, float d, float lo, float hi) in new[] { (ray.origin.x, ray.direction.x, min.x, max.x), (ray.origin.y, ray.direction.y, min.y, max.y), (ray.origin.z, ray.direction.z, min.z, max.z) })
            {
                if (d == 0)
                {
                    if (o < lo || o > hi)
                    {
                        return null;
                    }
                    continue;
                }
                near = Math.Max(near, Math.Min((lo - o) / d, (hi - o) / d));
                far = Math.Min(far, Math.Max((lo - o) / d, (hi - o) / d));
            }
            // A ray that starts inside the box hits it at distance 0 here, while Unity's raycasts
            // do not detect a collider that contains the ray's origin.
            return near <= far ? near : (float?)null;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = RaycastAll(ray, maxDistance, layerMask).OrderBy(h => Vector3.Distance(ray.origin, h.point)).FirstOrDefault();
            return hitInfo.collider != null;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => PlayerLoop.Objects
            .Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0).SelectMany(g => g.GetComponents<BoxCollider>())
            .Select(c => (c, at: c.Enter(ray, maxDistance))).Where(h => h.at != null)
            .Select(h => new RaycastHit { collider = h.c, point = ray.origin + ray.direction * h.at.Value }).ToArray();
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public static class NavMesh
    {
        /// <summary>
        /// Every name gives area 0 here; Unity returns -1 for an area name it does not know.
        /// </summary>
        public static int GetAreaFromName(string areaName) => 0;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }

        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition };
            return false;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public int areaMask { get; set; } = -1;
        public bool isOnNavMesh => isActiveAndEnabled;
        public float height { get; set; } = 2;
        public float radius { get; set; } = 0.5f;

        public void Move(Vector3 offset) => transform.position += offset;
    }
}
