// Stand-in for the Unity engine's navigation mesh queries (UnityEngine.AI). The walkable ground is
// NavMesh.Triangulation as the host or a test bakes it; while it holds no triangle, all is open
// ground (every point walkable, no edges). Sampling drops a point onto the triangles below or above
// it, else moves it to the nearest border edge. Paths are straight lines: a line that leaves the mesh
// stops at the border, and the path is partial.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        /// <summary>On a border: level, pointing into the mesh.</summary>
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public bool hit { get; set; }
    }

    public sealed class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];
        public Vector3[] corners => (Vector3[])m_Corners.Clone();
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
        public void ClearCorners() { m_Corners = new Vector3[0]; }
    }

    public static partial class NavMesh
    {
        struct Edge { public Vector3 a, b, inward; }

        static int[] s_BordersOf;
        static List<Edge> s_Borders;

        static bool Open => Triangulation.indices == null || Triangulation.indices.Length < 3;

        // The edges that belong to one triangle only, each with its level normal into that triangle.
        static List<Edge> Borders()
        {
            if (s_BordersOf == Triangulation.indices) return s_Borders;
            Vector3[] v = Triangulation.vertices;
            int[] t = Triangulation.indices;
            var count = new Dictionary<(int, int), int>();
            for (int i = 0; i + 2 < t.Length; i += 3)
                for (int k = 0; k < 3; k++)
                {
                    int p = t[i + k], q = t[i + (k + 1) % 3];
                    var key = (Math.Min(p, q), Math.Max(p, q));
                    count[key] = count.TryGetValue(key, out int n) ? n + 1 : 1;
                }
            s_Borders = new List<Edge>();
            for (int i = 0; i + 2 < t.Length; i += 3)
                for (int k = 0; k < 3; k++)
                {
                    int p = t[i + k], q = t[i + (k + 1) % 3], r = t[i + (k + 2) % 3];
                    if (count[(Math.Min(p, q), Math.Max(p, q))] != 1) continue;
                    var n = new Vector3(v[p].z - v[q].z, 0, v[q].x - v[p].x).normalized;
                    if (Vector3.Dot(n, v[r] - v[p]) < 0) n = -n;
                    s_Borders.Add(new Edge { a = v[p], b = v[q], inward = n });
                }
            s_BordersOf = t;
            return s_Borders;
        }

        // The height of the mesh at p's x and z, when a triangle lies there.
        static bool Inside(Vector3 p, out float y)
        {
            Vector3[] v = Triangulation.vertices;
            int[] t = Triangulation.indices;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 a = v[t[i]], b = v[t[i + 1]], c = v[t[i + 2]];
                float d = (b.z - c.z) * (a.x - c.x) + (c.x - b.x) * (a.z - c.z);
                if (Math.Abs(d) < 1e-9f) continue;
                float u = ((b.z - c.z) * (p.x - c.x) + (c.x - b.x) * (p.z - c.z)) / d;
                float w = ((c.z - a.z) * (p.x - c.x) + (a.x - c.x) * (p.z - c.z)) / d;
                if (u < -1e-5f || w < -1e-5f || u + w > 1 + 1e-5f) continue;
                y = u * a.y + w * b.y + (1 - u - w) * c.y;
                return true;
            }
            y = 0;
            return false;
        }

        static bool ClosestBorder(Vector3 p, out NavMeshHit hit)
        {
            hit = default;
            float best = float.PositiveInfinity;
            foreach (Edge e in Borders())
            {
                float dx = e.b.x - e.a.x, dz = e.b.z - e.a.z, len = dx * dx + dz * dz;
                float s = len < 1e-12f ? 0 : Mathf.Clamp01(((p.x - e.a.x) * dx + (p.z - e.a.z) * dz) / len);
                Vector3 q = e.a + (e.b - e.a) * s;
                float d = (q.x - p.x) * (q.x - p.x) + (q.z - p.z) * (q.z - p.z);
                if (d < best) { best = d; hit = new NavMeshHit { position = q, normal = e.inward, distance = (q - p).magnitude, hit = true }; }
            }
            return hit.hit;
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, hit = true };
            if (Open) return true;
            if (Inside(sourcePosition, out float y)) hit.position = new Vector3(sourcePosition.x, y, sourcePosition.z);
            else if (!ClosestBorder(sourcePosition, out hit)) return false;
            hit.distance = (hit.position - sourcePosition).magnitude;
            if (hit.distance <= maxDistance) return true;
            hit = default;
            return false;
        }

        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = default;
            return !Open && ClosestBorder(sourcePosition, out hit);
        }

        /// <summary>Traces the straight line; true when it leaves the mesh first, hit being where.</summary>
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition, distance = (targetPosition - sourcePosition).magnitude };
            if (Open) return false;
            float dx = targetPosition.x - sourcePosition.x, dz = targetPosition.z - sourcePosition.z, first = float.PositiveInfinity;
            foreach (Edge e in Borders())
            {
                if (dx * e.inward.x + dz * e.inward.z >= 0) continue; // only a crossing out of the mesh stops the line
                float ex = e.b.x - e.a.x, ez = e.b.z - e.a.z, den = dx * ez - dz * ex;
                if (Math.Abs(den) < 1e-12f) continue;
                float ax = e.a.x - sourcePosition.x, az = e.a.z - sourcePosition.z;
                float t = (ax * ez - az * ex) / den, u = (ax * dz - az * dx) / den;
                if (t < -1e-4f || t > 1 - 1e-4f || u < -1e-5f || u > 1 + 1e-5f || t >= first) continue;
                first = t;
                Vector3 at = e.a + (e.b - e.a) * Mathf.Clamp01(u);
                hit = new NavMeshHit { position = at, normal = e.inward, distance = (at - sourcePosition).magnitude, hit = true };
            }
            return hit.hit;
        }

        /// <summary>The straight path from a point on the mesh; partial when the line leaves the mesh.</summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.ClearCorners();
            path.status = NavMeshPathStatus.PathInvalid;
            if (!Open && !Inside(sourcePosition, out _)) return false;
            bool cut = Raycast(sourcePosition, targetPosition, out NavMeshHit hit, areaMask);
            if (!cut && !Open && Inside(targetPosition, out float y)) hit.position = new Vector3(targetPosition.x, y, targetPosition.z);
            path.m_Corners = new[] { sourcePosition, hit.position };
            path.status = cut ? NavMeshPathStatus.PathPartial : NavMeshPathStatus.PathComplete;
            return true;
        }
    }
}
