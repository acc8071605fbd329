/*
 * Keeps static, shared bookkeeping for the cameras that render interface models: asset identifiers
 * for the camera prefab, lists of camera objects and layers, and per-name lookups. GetRenderCamera
 * stores the identifier that OnDestroy later uses to unregister the object pool.
 */
using System.Collections.Generic;
using UnityEngine;
using Nirvana;

namespace CALNORIX
{
    public class RenderCamerHolder : MonoBehaviour
    {

        private static string bundlepath_ = "uimodel/rendertexture.rendertexture";
        private static string assetpath_ = "RenderTexture";

        private static string bundleName = "uimodel/modelcamera.prefab";
        private static string assetName = "ModelCamera";
        public static int now_layer = 0;

        public static Dictionary<string, int> s_renderDict = new Dictionary<string, int>();
        public static Dictionary<string, float> s_renderscale = new Dictionary<string, float>();
        public static List<int> layers = new List<int>();
        public static List<GameObject> m_camera = new List<GameObject>();

        private static AssetID assetId;
        private static AssetID RenderassetId;
        public static AssetID GetRenderCamera()
        {
            assetId = new AssetID(bundleName, assetName);
            return assetId;
        }

        public static void SetLight()
        {
            // Only the first camera in the list keeps its Light child active; null entries and
            // cameras without a Light are skipped.
            for (int i = 0; i < m_camera.Count; ++i) {
                if (m_camera[i] == null || m_camera[i].transform.Find("Light") == null) {
                    continue;
                }

                if (i == 0) {
                    m_camera[i].transform.Find("Light").gameObject.SetActive(true);
                } else {
                    m_camera[i].transform.Find("Light").gameObject.SetActive(false);
                }
            }
        }

    	void OnDestroy () {
            // Unregisters with whatever identifier GetRenderCamera last stored, and only while the
            // pool singleton still exists.
            if (MonoSingleton<GameObjectPool>.Singleton())
            {
                MonoSingleton<GameObjectPool>.Singleton().UnregisterPool(assetId);
            }
        }
    }
}
