// Stand-in for the Unity engine's navigation agent (UnityEngine.AI): the path to a destination is
// the straight line that NavMesh.CalculatePath gives (Navigation.cs; on open ground, the line itself),
// and each frame the agent moves along its path's corners at its speed until it is within its stopping
// distance of the last one. Warp places it; Move shifts it, stopped at the mesh's border. The tuning
// values (angular speed, acceleration, braking, radius, height) are kept. A hidden runner object
// drives the live agents once per frame.
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        static readonly List<NavMeshAgent> s_Agents = new List<NavMeshAgent>();
        static Runner s_Runner;

        class Runner : MonoBehaviour
        {
            void Update()
            {
                s_Agents.RemoveAll(a => !a);
                foreach (NavMeshAgent a in s_Agents.ToArray()) if (a.isActiveAndEnabled) a.Tick(Time.deltaTime);
            }
        }

        readonly List<Vector3> m_Corners = new List<Vector3>();
        Vector3 m_Destination;
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120;
        public float acceleration { get; set; } = 8;
        public bool autoBraking { get; set; } = true;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public float stoppingDistance { get; set; }
        public bool hasPath { get; private set; }
        public bool pathPending => false;
        public bool isStopped { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 nextPosition => transform.position;
        public Vector3 destination { get => m_Destination; set => SetDestination(value); }
        public float remainingDistance
        {
            get
            {
                if (!hasPath) return 0;
                float d = 0;
                Vector3 at = transform.position;
                foreach (Vector3 c in m_Corners) { d += Vector3.Distance(at, c); at = c; }
                return d;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            var path = new NavMeshPath();
            return CalculatePath(target, path) && SetPath(path);
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) =>
            NavMesh.CalculatePath(transform.position, targetPosition, NavMesh.AllAreas, path);

        /// <summary>Follows the path's corners after the first (where the agent stands).</summary>
        public bool SetPath(NavMeshPath path)
        {
            Vector3[] corners = path.m_Corners;
            if (corners.Length == 0) { ResetPath(); return false; }
            m_Corners.Clear();
            for (int i = 1; i < corners.Length; i++) m_Corners.Add(corners[i]);
            m_Destination = corners[corners.Length - 1];
            hasPath = true;
            if (!s_Agents.Contains(this)) s_Agents.Add(this);
            if (s_Runner == null)
            {
                var go = new GameObject("NavMeshAgents") { hideFlags = HideFlags.HideAndDontSave };
                DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<Runner>();
            }
            return true;
        }

        public void ResetPath() { hasPath = false; m_Corners.Clear(); velocity = Vector3.zero; }

        public bool Raycast(Vector3 targetPosition, out NavMeshHit hit) =>
            NavMesh.Raycast(transform.position, targetPosition, out hit, NavMesh.AllAreas);

        public bool Warp(Vector3 newPosition)
        {
            ResetPath();
            transform.position = newPosition;
            return true;
        }

        public void Move(Vector3 offset)
        {
            Vector3 to = transform.position + offset;
            transform.position = NavMesh.Raycast(transform.position, to, out NavMeshHit hit, NavMesh.AllAreas) ? hit.position : to;
        }

        void Tick(float dt)
        {
            float left = remainingDistance - stoppingDistance;
            if (!hasPath || isStopped || left <= 0) { velocity = Vector3.zero; return; }
            // The last step goes just inside the stopping distance, so that the agent counts as arrived.
            float step = speed * dt;
            bool arrive = step >= left;
            if (arrive) step = Mathf.Min(left + 1e-4f, remainingDistance);
            while (step > 1e-6f && m_Corners.Count > 0)
            {
                Vector3 to = m_Corners[0] - transform.position;
                float len = to.magnitude;
                velocity = to.normalized * speed;
                if (len > step) { transform.position += to.normalized * step; break; }
                transform.position = m_Corners[0];
                step -= len;
                if (m_Corners.Count > 1) m_Corners.RemoveAt(0);
                else break;
            }
            if (arrive) velocity = Vector3.zero;
        }
    }
}
