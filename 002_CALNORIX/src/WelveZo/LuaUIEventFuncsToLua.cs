/*
 * Static Lua bindings for the LuaUIEventFuncs UI event component. Most calls resolve the component
 * from a component handle through GetCom. The ByObj variants look it up on the GameObject behind
 * an object handle and register nothing when that object has no such component. Each Lua function
 * is wrapped in a delegate that calls it with the object handle plus the event data, so Lua never
 * receives the GameObject itself.
 */
using UnityEngine;
using CALNORIX;
namespace WelveZo
{
    public class LuaUIEventFuncsToLua : ComponentToLua<LuaUIEventFuncs>
    {
        public static void RegisterLuaEvent(int comHandle, LuaInterface.LuaFunction clickFunc, LuaInterface.LuaFunction pressFunc, LuaInterface.LuaFunction dragFunc)
        {
            LuaUIEventFuncs lufe = GetCom(comHandle);
            // The object handle is passed on instead of the component handle, so registered
            // callbacks identify their object.
            lufe.registerLuaEvent(LuaObjectPool.ObjHolder.comHandleToObjHandle(comHandle), clickFunc, pressFunc, dragFunc);
        }
        public static void SetNeedClick(int comHandle, int needEve)
        {
            LuaUIEventFuncs lufe = GetCom(comHandle);
            // needEve is an integer flag from Lua, converted with ToLuaAccelerator.intToBool; the
            // NeedPress and NeedDrag setters below work the same way.
            lufe.NeedClick = ToLuaAccelerator.intToBool(needEve);
        }
        public static void SetNeedPress(int comHandle, int needEve)
        {
            LuaUIEventFuncs lufe = GetCom(comHandle);
            lufe.NeedPress = ToLuaAccelerator.intToBool(needEve);
        }
        public static void SetNeedDrag(int comHandle, int needEve)
        {
            LuaUIEventFuncs lufe = GetCom(comHandle);
            lufe.NeedDrag = ToLuaAccelerator.intToBool(needEve);
        }
        public static void AddClickEvent(int comHandle, LuaInterface.LuaFunction func)
        {
            LuaUIEventFuncs lufe = GetCom(comHandle);
            // Computed once, outside the delegate, so the closure captures the int handle. The
            // GameObject argument of the event is ignored.
            int objHandle = LuaObjectPool.ObjHolder.comHandleToObjHandle(comHandle);
            lufe.AddClickEvent(delegate (GameObject obj)
            {
                func.Call(objHandle);
            });
        }

        public static void AddClickEventByObj(int objHandle, LuaInterface.LuaFunction func)
        {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(objHandle);
            LuaUIEventFuncs lufe = obj.GetComponent<LuaUIEventFuncs>();
            // The delegate is built before the component check and is discarded when the object
            // has no LuaUIEventFuncs.
            UIEventListener.VoidDelegate action = delegate (GameObject o)
            {
                func.Call(objHandle);
            };
            if(lufe != null)
               lufe.AddClickEvent(action);
        }
        public static void AddPressEvent(int comHandle, LuaInterface.LuaFunction func)
        {
            LuaUIEventFuncs lufe = GetCom(comHandle);
            int objHandle = LuaObjectPool.ObjHolder.comHandleToObjHandle(comHandle);
            lufe.AddPressEvent(delegate (GameObject obj, bool state)
            {
                // state is the press flag from the event, passed to Lua after the object handle.
                func.Call(objHandle, state);
            });
        }

        public static void AddPressEventByObj(int objHandle, LuaInterface.LuaFunction func)
        {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(objHandle);
            LuaUIEventFuncs lufe = obj.GetComponent<LuaUIEventFuncs>();
            if (lufe != null)
            {
                lufe.AddPressEvent(delegate (GameObject o, bool state)
                {
                    func.Call(objHandle, state);
                });
            }
        }
        public static void AddDragEvent(int comHandle, LuaInterface.LuaFunction func)
        {
            LuaUIEventFuncs lufe = GetCom(comHandle);
            int objHandle = LuaObjectPool.ObjHolder.comHandleToObjHandle(comHandle);
            lufe.AddDragEvent(delegate (GameObject obj, Vector2 delta)
            {
                // delta is the drag movement reported by the event.
                func.Call(objHandle, delta);
            });
        }
        public static void AddDragEventByObj(int objHandle, LuaInterface.LuaFunction func)
        {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(objHandle);
            LuaUIEventFuncs lufe = obj.GetComponent<LuaUIEventFuncs>();
            if (lufe != null)
            {
                lufe.AddDragEvent(delegate (GameObject o, Vector2 delta)
                {
                    func.Call(objHandle, delta);
                });
            }
        }
    }
}
