// The engine's stand-in: navigation without a baked mesh; every point is walkable and an agent walks straight to its destination.
namespace UnityEngine
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    // A Behaviour in the engine; a MonoBehaviour here so that the frame loop moves it each Update.
    public sealed class NavMeshAgent : MonoBehaviour
    {
        Vector3 m_Destination;
        bool m_HasPath;
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float radius { get; set; } = 0.5f;
        public bool isStopped { get; set; }
        public float stoppingDistance { get; set; }
        // Every point is walkable and the path straight: it is found at once and always complete.
        public bool pathPending { get { return false; } }
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
        public Vector3 destination { get { return m_HasPath ? m_Destination : transform.position; } set { SetDestination(value); } }
        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }
        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) return false;
            m_Destination = target; m_HasPath = true;
            return true;
        }
        public void ResetPath() { m_HasPath = false; }
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; m_HasPath = false; return true; }

        void Update()
        {
            if (!m_HasPath || isStopped) return;
            Vector3 pos = transform.position, to = m_Destination - pos;
            transform.position = Vector3.MoveTowards(pos, m_Destination, speed * Time.deltaTime);
            Vector3 flat = new Vector3(to.x, 0f, to.z);
            if (flat.sqrMagnitude > 1E-6f) transform.rotation = Quaternion.LookRotation(flat);
            if (transform.position == m_Destination) m_HasPath = false;
        }
    }
}
