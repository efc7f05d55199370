// Stand-in for UnityEngine's physics and navigation (Physics, Collider, Ray, NavMesh, NavMeshAgent): no colliders are hit; the nav mesh is an open plane.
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

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            return false;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => new RaycastHit[0];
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
