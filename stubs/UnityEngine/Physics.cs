// The engine's stand-in: colliders keep their state; raycasts hit nothing.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        /// <summary>
        /// This stub gives collider a setter. In Unity, RaycastHit.collider is read-only.
        /// </summary>
        public Collider collider { get; set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
    }
}
