/*
 * Gives Lua access to a BoxCollider's enabled flag, size and center by component handle; Lua
 * passes and receives booleans as ints, which ToLuaAccelerator converts.
 */
using UnityEngine;

namespace WelveZo
{
    public class BoxColliderToLua : ComponentToLua<BoxCollider>
    {
        public static void SetEnable(int comHandle, int enable)
        {
            // enabled belongs to Collider, so the base type is enough here.
            Collider c = GetCom(comHandle);
            c.enabled = ToLuaAccelerator.intToBool(enable);
        }
        public static int GetEnable(int comHandle)
        {
            Collider c = GetCom(comHandle);

            return ToLuaAccelerator.boolToInt(c.enabled);
        }
        public static void SetWidhAndHeight(int comHandle, Vector2 v2)
        {
            // Sets only x and y and forces z to 0, so (2, 3) gives a flat (2, 3, 0) box; SetSize
            // keeps the depth.
            BoxCollider c = GetCom(comHandle);
            c.size = new Vector3(v2.x, v2.y, 0);
        }
        public static void SetCenterPosition(int comHandle, Vector3 v3)
        {
            // Same effect as SetCenter below.
            BoxCollider c = GetCom(comHandle);
            c.center = v3;
        }
        public static Vector3 GetSize(int comHandle)
        {
            BoxCollider c = GetCom(comHandle);
            return c.size;
        }

        public static void SetSize(int comHandle, Vector3 size)
        {
            BoxCollider c = GetCom(comHandle);
            c.size = size;
        }

        public static Vector3 GetCenter(int comHandle)
        {
            BoxCollider c = GetCom(comHandle);
            return c.center;
        }

        public static void SetCenter(int comHandle, Vector3 center)
        {
            BoxCollider c = GetCom(comHandle);
            c.center = center;
        }
    }
}
