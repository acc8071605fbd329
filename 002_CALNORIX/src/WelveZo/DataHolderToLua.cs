/*
 * Lets Lua read a DataHolder's stored strings by handle and key, as text, as numbers or as a child
 * object handle.
 */
using UnityEngine;

namespace WelveZo
{
    public class DataHolderToLua : ComponentToLua<DataHolder>
    {
        public static int GetInt(int handle, string key)
        {
            DataHolder dataHolder = GetCom(handle);

            string data = dataHolder.GetStr(key);

            // Missing and empty values both read as 0; non-numeric text makes int.Parse throw.
            if (string.IsNullOrEmpty(data))
            {
                return 0;
            }

            return int.Parse(data);
        }

        public static float GetFloat(int handle, string key)
        {
            DataHolder dataHolder = GetCom(handle);

            string data = dataHolder.GetStr(key);

            if (string.IsNullOrEmpty(data))
            {
                return 0.0f;
            }

            // Parses with the current culture's number format.
            return float.Parse(data);
        }

        public static string GetStr(int handle, string key)
        {
            DataHolder dataHolder = GetCom(handle);

            return dataHolder.GetStr(key);
        }

        public static int GetChild(int handle, string key)
        {
            DataHolder dataHolder = GetCom(handle);

            string childName = dataHolder.GetStr(key);

            if (string.IsNullOrEmpty(childName))
            {
                return ToLuaAccelerator.NULL;
            }

            // The stored value is a child name, which is looked up under the GameObject that owns
            // this DataHolder; that GameObject is found through the component handle.
            int gameObjectHandle = LuaObjectPool.ObjHolder.comHandleToObjHandle(handle);

            return GameObjectToLua.Find(gameObjectHandle,childName);
        }

    }
}
