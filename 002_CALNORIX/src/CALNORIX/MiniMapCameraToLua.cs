/*
 * Forwards minimap queries to MinimapCamera.Instance and converts between world positions and map
 * UV coordinates. Each call checks for the instance first and falls back to a null texture or a
 * zero vector when there is none.
 */
using UnityEngine;
using WelveZo;
using LuaInterface;

namespace CALNORIX
{
    public class MiniMapCameraToLua
    {
        public static Texture2D GetMapTexture()
        {
            if (MinimapCamera.Instance == null)
                return null;

            return MinimapCamera.Instance.MapTexture;
        }

        /// <summary>
        /// Vector2.zero comes back both when there is no camera and when pos maps to the UV origin.
        /// </summary>
        public static Vector2 TransformWorldToUV(Vector3 pos)
        {
            if (MinimapCamera.Instance == null)
                return Vector2.zero;

            return MinimapCamera.Instance.TransformWorldToUV(pos);
        }

        public static Vector2 TransformWorldDirToUV(Vector3 pos)
        {
            if (MinimapCamera.Instance == null)
                return Vector2.zero;

            return MinimapCamera.Instance.TransformWorldDirToUV(pos);
        }

        public static Vector3 TransformUVToWorld(Vector2 pos)
        {
            if (MinimapCamera.Instance == null)
                return Vector3.zero;

            return MinimapCamera.Instance.TransformUVToWorld(pos);
        }
    }
}
