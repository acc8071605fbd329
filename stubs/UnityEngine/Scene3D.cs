// Stand-in for the Unity engine's cameras, colliders, meshes, physics raycasts, layers and navigation
// triangulation. Nothing is drawn: a camera keeps its settings and does the projection math; a raycast
// tests box colliders and mesh colliders on the layers asked for.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        /// <summary>
        /// Read-only here, and always the pixel ratio of the target texture or screen; in Unity,
        /// Camera.aspect can also be set to override it.
        /// </summary>
        public float aspect => (float)pixelWidth / pixelHeight;
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        /// <summary>How many times the camera was told to render (nothing is drawn).</summary>
        public int renderCount { get; private set; }
        /// <summary>
        /// In this stub the call is only counted; Unity's Camera.Render draws the camera's view
        /// into its target.
        /// </summary>
        public void Render() { renderCount++; }

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
        public static Camera[] allCameras => FindObjectsOfType<Camera>();

        /// <summary>World to camera space: the camera looks down its -z, as in OpenGL (scale ignored).</summary>
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Quaternion inv = Quaternion.Inverse(transform.rotation);
                Matrix4x4 m = Matrix4x4.TRS(inv * -transform.position, inv, Vector3.one);
                for (int c = 0; c < 4; c++) m[2, c] = -m[2, c];
                return m;
            }
        }
        /// <summary>Camera space to clip space, OpenGL style (x, y, z in -1..1 after the divide by w).</summary>
        public Matrix4x4 projectionMatrix
        {
            get
            {
                float n = nearClipPlane, f = farClipPlane;
                var m = new Matrix4x4();
                if (orthographic)
                {
                    m[0, 0] = 1f / (orthographicSize * aspect); m[1, 1] = 1f / orthographicSize;
                    m[2, 2] = -2f / (f - n); m[2, 3] = -(f + n) / (f - n); m[3, 3] = 1f;
                }
                else
                {
                    float cot = 1f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                    m[0, 0] = cot / aspect; m[1, 1] = cot;
                    m[2, 2] = -(f + n) / (f - n); m[2, 3] = -2f * f * n / (f - n); m[3, 2] = -1f;
                }
                return m;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 v = transform.InverseTransformPoint(p);
            v = Vector3.Scale(v, transform.lossyScale);
            if (orthographic)
                return new Vector3(0.5f + v.x / (2 * orthographicSize * aspect), 0.5f + v.y / (2 * orthographicSize), v.z);
            float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
            if (Math.Abs(h) < 1e-6f) h = 1e-6f;
            return new Vector3(0.5f + v.x / (2 * h * aspect), 0.5f + v.y / (2 * h), v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float hy = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
            var local = new Vector3((v.x - 0.5f) * 2 * hy * aspect, (v.y - 0.5f) * 2 * hy, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
        public Ray ScreenPointToRay(Vector3 s)
        {
            var vp = new Vector3(s.x / pixelWidth, s.y / pixelHeight, 1);
            if (orthographic)
            {
                Vector3 o = ViewportToWorldPoint(new Vector3(vp.x, vp.y, nearClipPlane));
                return new Ray(o, transform.forward);
            }
            Vector3 far = ViewportToWorldPoint(vp);
            // In this stub a perspective ray starts at the camera position; Unity starts it on the
            // near clip plane.
            return new Ray(transform.position, far - transform.position);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider?.transform;
    }

    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get; set; }
        /// <summary>
        /// In this stub, colliders other than BoxCollider and MeshCollider never report a hit, so
        /// raycasts pass through them; in Unity, sphere, capsule and other colliders are hit.
        /// </summary>
        internal virtual bool Raycast(Ray ray, float max, out RaycastHit hit) { hit = default; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Raycast(Ray ray, float max, out RaycastHit hit)
        {
            hit = default;
            // Slab test in the collider's local space (scale taken into the box).
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 lo = center - size * 0.5f, hi = center + size * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float l = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, h = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                if (Math.Abs(di) < 1e-9f) { if (oi < l || oi > h) return false; continue; }
                float t1 = (l - oi) / di, t2 = (h - oi) / di;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            float tHit = tmin >= 0 ? tmin : tmax;
            if (tHit < 0) return false;
            Vector3 worldPoint = transform.TransformPoint(o + d * tHit);
            float dist = (worldPoint - ray.origin).magnitude;
            if (dist > max) return false;
            Vector3 n = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
            if (Vector3.Dot(n, d) > 0) n = -n;
            hit = new RaycastHit { point = worldPoint, distance = dist, collider = this, normal = transform.TransformDirection(n) };
            return true;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        internal override bool Raycast(Ray ray, float max, out RaycastHit hit)
        {
            hit = default;
            if (sharedMesh == null) return false;
            Vector3[] v = sharedMesh.vertices.Select(transform.TransformPoint).ToArray();
            int[] t = sharedMesh.triangles;
            float best = max; bool found = false;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 a = v[t[i]], e1 = v[t[i + 1]] - a, e2 = v[t[i + 2]] - a;
                Vector3 p = Vector3.Cross(ray.direction, e2);
                float det = Vector3.Dot(e1, p);
                if (Math.Abs(det) < 1e-9f) continue;
                Vector3 s = ray.origin - a;
                float u = Vector3.Dot(s, p) / det;
                if (u < 0 || u > 1) continue;
                Vector3 q = Vector3.Cross(s, e1);
                float w = Vector3.Dot(ray.direction, q) / det;
                if (w < 0 || u + w > 1) continue;
                float dist = Vector3.Dot(e2, q) / det;
                if (dist < 0 || dist > best) continue;
                best = dist; found = true;
                hit = new RaycastHit { point = ray.GetPoint(dist), distance = dist, collider = this, normal = Vector3.Cross(e1, e2).normalized };
            }
            return found;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool found = false;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Raycast(ray, best, out RaycastHit h) && h.distance <= best) { best = h.distance; hitInfo = h; found = true; }
            }
            return found;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
    }

    public struct LayerMask
    {
        static readonly string[] s_Names = new string[32];
        static LayerMask()
        {
            s_Names[0] = "Default"; s_Names[1] = "TransparentFX"; s_Names[2] = "Ignore Raycast"; s_Names[4] = "Water"; s_Names[5] = "UI";
        }
        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };

        /// <summary>Names a user layer, as the project's tag and layer settings do.</summary>
        public static void SetLayerName(int layer, string name) { s_Names[layer] = name; }
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? s_Names[layer] ?? "" : "";
        public static int NameToLayer(string name) => Array.IndexOf(s_Names, name);
        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (string n in names) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshTriangulation
    {
        public Vector3[] vertices;
        public int[] indices;
        public int[] areas;
    }

    public static partial class NavMesh
    {
        public const int AllAreas = -1;
        /// <summary>The walkable triangles, as the host or a test bakes them.</summary>
        public static NavMeshTriangulation Triangulation;
        /// <summary>
        /// Returns whatever was last assigned to Triangulation; Unity computes the triangulation
        /// from the loaded NavMesh data.
        /// </summary>
        public static NavMeshTriangulation CalculateTriangulation() => Triangulation;
    }
}
