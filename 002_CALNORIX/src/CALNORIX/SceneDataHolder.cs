/*
 * Holds per-scene lookup tables keyed by string (game objects, vectors, ints and strings) and
 * answers terrain height queries. The most recently awakened instance becomes the static
 * singleton, and Awake at once reads the TerSize, TerHeight and TerNavData entries from the game
 * object table, so those entries must already be in the serialized table when the scene loads.
 * Height lookups try the baked TerrainNavData grid first, then the TerHeight boxes, then the flat
 * height taken from TerSize.
 */
using Nirvana;
using UnityEngine;
using System;
using System.Collections.Generic;
using WelveZo;

namespace CALNORIX{

    public class SceneDataHolder : MonoBehaviour
    {
        [Serializable]
        public class GameObjectDic : SerializableDictionary<string, GameObject>
        {

        }
        [Serializable]
        public class Vector3Dic : SerializableDictionary<string, Vector3>
        {
        }
        [Serializable]
        public class IntDic : SerializableDictionary<string, int>
        {

        }
        [Serializable]
        public class StringDic : SerializableDictionary<string, string>
        {

        }

        private static Logger logger = LogSystem.GetLogger("SceneDataHolder");
        public GameObjectDic m_GameObjectDatas = new GameObjectDic();
        public Vector3Dic m_Vector3Datas = new Vector3Dic();
        public IntDic m_IntDatas = new IntDic();
        public StringDic m_StringDatas = new StringDic();
        /// <summary>
        /// x and z hold the TerSize object's scale and y holds its world height, which is the last
        /// fallback of GetSceneHeight.
        /// </summary>
        public Vector3 m_Size = Vector3.zero;
        private static SceneDataHolder p_Singleton = null;
        private TerrainNavData terNavData = null;
        public static SceneDataHolder singleton()
        {
            return p_Singleton;
        }

        void Awake()
        {
            // There is no check for an existing instance: the last one to wake wins.
            p_Singleton = this;
            initSceneData();
            
        }
        private void initSceneData()
        {
            GameObject tersize = GetGameObjectData(SceneObjRoot.TerSize.ToString());
            if(tersize != null)
            {
                var con = tersize.transform;
                m_Size = new Vector3(con.localScale.x, con.position.y, con.localScale.z);
            }

            // A missing TerHeight entry is logged as an error by GetGameObjectData and otherwise
            // leaves m_HeightData null.
            GameObject terheight = GetGameObjectData("TerHeight");
            if (terheight != null)
            {
                if (terheight.transform.childCount != 0)
                {
                    m_HeightData = new List<HeightData>();
                    var con = terheight.transform;
                    for (int i = 0; i != con.childCount; i++)
                    {
                        var child = con.GetChild(i);
                        HeightData data = new HeightData();
                        // Each child is a box centred on its position with its x and z scale as
                        // size; e.g. a child at (10, 3, 20) scaled (4, 1, 6) covers x 8 to 12 and
                        // z 17 to 23 at height 3.
                        data.maxX = child.position.x + (child.localScale.x/2.0f);
                        data.minX = child.position.x - (child.localScale.x / 2.0f);
                        data.maxZ = child.position.z + (child.localScale.z / 2.0f);
                        data.minZ = child.position.z - (child.localScale.z / 2.0f);
                        data.height = child.position.y;
                        m_HeightData.Add(data);
                    }
                }
            }
            GameObject navdata = GetGameObjectData(SceneObjRoot.TerNavData.ToString());
            if(navdata != null)
            {
                terNavData = navdata.GetComponent<TerrainNavData>();
            }
        }
        /// <summary>
        /// Axis-aligned rectangle in the xz plane with one flat height.
        /// </summary>
        private class HeightData
        {
            public float maxX;
            public float minX;
            public float maxZ;
            public float minZ;
            public float height;
            public bool Contains(float x,float z)
            {
                // Edges are inclusive, so a point on a shared edge goes to whichever box was
                // listed first.
                if (x >= minX && x <= maxX && z >= minZ && z <= maxZ)
                    return true;
                return false;
            }
        }
        private List<HeightData> m_HeightData;
        void OnDestroy()
        {
            // The singleton is cleared only if it still points here, so destroying an older
            // instance after a newer one woke leaves the newer one in place.
            if (p_Singleton == this)
            {
                p_Singleton = null;
            }
        }


        public void AddGameObjectData(string key,GameObject obj)
        {
            m_GameObjectDatas.Add(key, obj);
        }
        public GameObject GetGameObjectData(string key)
        {
            // Missing keys are logged and give null; GetVector3Data gives Vector3.zero in the same
            // way.
            if (!m_GameObjectDatas.ContainsKey(key))
            {
                logger.LogError("GetGameObjectData error!key not exist!key===" + key);
                return null;
            }
            return m_GameObjectDatas[key];
        }


        public void AddVector3Data(string key, Vector3 vec)
        {
            m_Vector3Datas.Add(key, vec);
        }
        public Vector3 GetVector3Data(string key)
        {
            if(!m_Vector3Datas.ContainsKey(key))
            {
                logger.LogError("GetVector3Data error!key not exist!key===" + key);
                return Vector3.zero;
            }
            return m_Vector3Datas[key];
        }


        public void AddIntData(string key,int i)
        {
            m_IntDatas.Add(key, i);
        }
        public int GetIntData(string key)
        {
            // No key check here, unlike the game object and vector getters.
            return m_IntDatas[key];
        }

        public void AddStringData(string key,string str)
        {
            m_StringDatas.Add(key, str);
        }
        public string GetStringData(string key)
        {
            return m_StringDatas[key];
        }
        
        public float GetSceneHeight(float x,float z)
        {
            // When a nav grid exists it alone decides, and it returns 0 for points off its grid
            // rather than falling through to the boxes.
            if(terNavData != null)
            {
                return terNavData.GetHeight(x, z);
            }
            //如果没有高度地图数据
            if (m_HeightData != null)
            {
                // Boxes are tried in child order and the first match wins; outside all boxes the
                // TerSize height is used, or 0 if there is no TerSize entry.
                for (int i = 0; i != m_HeightData.Count; i++)
                {
                    HeightData data = m_HeightData[i];
                    if (data.Contains(x, z))
                        return data.height;
                }
            }
            return m_Size.y;
        }
        



    }
}
