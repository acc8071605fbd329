// Stand-in for the Unity engine's navigation agent (UnityEngine.AI): on open ground, the path to a
// destination is the straight line, and each frame the agent moves along it at its speed until it is
// within its stopping distance. A hidden runner object drives the live agents once per frame.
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

        Vector3 m_Destination;
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool hasPath { get; private set; }
        public bool pathPending => false;
        public bool isStopped { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 destination { get => m_Destination; set => SetDestination(value); }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, m_Destination) : 0;

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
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

        public void ResetPath() { hasPath = false; velocity = Vector3.zero; }

        void Tick(float dt)
        {
            if (!hasPath || isStopped) { velocity = Vector3.zero; return; }
            Vector3 to = m_Destination - transform.position;
            float left = to.magnitude - stoppingDistance;
            if (left <= 0) { velocity = Vector3.zero; return; }
            float step = Mathf.Min(speed * dt, left);
            velocity = to.normalized * speed;
            transform.position += to.normalized * step;
        }
    }
}
