/*
 * Bakes, in the editor, a grid of nav mesh heights and answers height lookups from it at run time.
 * CollectData copies the nav mesh triangulation into a MeshCollider on this object, then raycasts
 * down at every integer x and z within the TerSize extents and stores the hit heights in a
 * serialized nested dictionary. GetHeight rounds a position to the nearest grid point and reads
 * that table.
 */
using UnityEngine;
using UnityEngine.AI;
using Nirvana;
using System;
namespace CALNORIX
{
    [ExecuteInEditMode]
    public class TerrainNavData : MonoBehaviour
    {
        [SerializeField]
        private XToY heightData = null;
        [Serializable]
        class YToHeight : SerializableDictionary<int, float>
        {

        }
        [Serializable]
        class XToY : SerializableDictionary<int, YToHeight>
        {

        }

        void Awake()
        {
            // Puts the collider on the layer that CollectData raycasts against and that scene
            // touches include by default.
            gameObject.layer = Layers.ColliderScene;
        }
		public void CollectData()
        {
            if (Application.isPlaying)
            {
                Debug.LogWarning("TerrainNavData  CollectData can only be called in Editor mode");
                return;
            }

            // 这是个编辑器函数，不用考虑动态导航的情况。若场景中有多个导航，则需要修改本函数的实现
            var triangle = NavMesh.CalculateTriangulation();
            if (triangle.vertices == null || triangle.vertices.Length == 0)
            {
                Debug.LogError("Can't get nav mesh data!", this);
                return;
            }
            var collider = this.gameObject.GetOrAddComponent<MeshCollider>();
            Mesh mesh = new Mesh();
            mesh.vertices = triangle.vertices;
            mesh.triangles = triangle.indices;
            collider.sharedMesh = mesh;

            // An identity transform keeps the collider's mesh vertices in world space, so ray hits
            // line up with nav mesh positions.
            this.transform.position = Vector3.zero;
            this.transform.rotation = Quaternion.identity;
            this.transform.localScale = Vector3.one;

            GameObject tersizegameobj = GameObject.FindGameObjectWithTag("TerSize");
            if (tersizegameobj == null)
            {
                Debug.LogError("Can't get ter size data!", this);
                return;
            }

            // Scale is truncated to int and both ends are included, e.g. an x scale of 256.7 gives
            // columns 0 through 256.
            int terSizeX = (int)tersizegameobj.transform.localScale.x;
            int terSizeZ = (int)tersizegameobj.transform.localScale.z;
            heightData = new XToY();
            int mask = LayerMask.GetMask(LayerMask.LayerToName(this.gameObject.layer));
            for (int xIndex = 0; xIndex <= terSizeX; xIndex++)
			{
                YToHeight yToHeight = new YToHeight();
                for (int zIndex = 0; zIndex <= terSizeZ; zIndex++)
                {
                    RaycastHit hit;
                    // Rays start at y 500, so nothing above that height is hit; points without a
                    // hit are not stored.
                    Vector3 pos = new Vector3(xIndex, 500, zIndex);
                    if (Physics.Raycast(pos, Vector3.down, out hit, Mathf.Infinity, mask))
                    {
                        yToHeight.Add(zIndex, hit.point.y);
                    }
                }
                // Columns with no hits are left out entirely.
                if(yToHeight.Count > 0)
                    heightData.Add(xIndex, yToHeight);       
            }
        }
        public float GetHeight(float x,float z)
        {
            // Rounds to the nearest grid point, e.g. (10.4, 7.6) reads (10, 8); points not in the
            // table give 0.
            int xindex = Mathf.RoundToInt(x);
            int zindex = Mathf.RoundToInt(z);
            YToHeight toHeight = null;
            float value = 0;
            if(heightData.TryGetValue(xindex,out toHeight))
            {
                toHeight.TryGetValue(zindex, out value);
            }
            return value;
		}
	}
}
