/*
 * Static bridge from Lua to the EffectManager singleton. Effects are requested by id, and each
 * resulting GameObject is registered in LuaObjectPool so the Lua callback receives an int handle.
 * When no object comes back, the callback receives ToLuaAccelerator.NULL instead. The four Get
 * variants differ only in the two bool flags they pass to GetEffect. Filter level and widget
 * values are forwarded as plain ints, and RecycleEffect hands an instance back and releases its
 * handle.
 */
using UnityEngine;
using WelveZo;
using LuaInterface;
using Nirvana;

namespace CALNORIX
{
    public class EffectManagerToLua
    {
        /// <summary>
        /// Shared completion callback for every GetEffect variant. A null object short-circuits, so
        /// no pool handle is created for it.
        /// </summary>
        private static void onEffectGet(GameObject obj, LuaFunction func)
        {
            if (obj == null)
            {
                func.Call(ToLuaAccelerator.NULL);
                return;
            }
            int lobj = LuaObjectPool.singleton().NewGameObject(obj, ToLuaAccelerator.NULL);
            func.Call(lobj);
        }

        /// <summary>
        /// Passes false, false. GetEffectFree sets only the second flag, ForceGetEffect only the
        /// first, and ForceGetEffectFree sets both.
        /// </summary>
        public static void GetEffect(int effId, LuaFunction func)
        {
            MonoSingleton<EffectManager>.Singleton().GetEffect(effId, 
                delegate (GameObject obj)
                {
                    EffectManagerToLua.onEffectGet(obj, func);
                },
                    false,
                false
                );
        }

        public static void GetEffectFree(int effId, LuaFunction func)
        {
            MonoSingleton<EffectManager>.Singleton().GetEffect(effId,
                delegate (GameObject obj)
                {
                    EffectManagerToLua.onEffectGet(obj, func);
                },
                    false,
                    true
                );
        }

        public static void ForceGetEffect(int effId, LuaFunction func)
        {
            MonoSingleton<EffectManager>.Singleton().GetEffect(effId,
                delegate (GameObject obj)
                {
                    EffectManagerToLua.onEffectGet(obj, func);
                },
                    true,
                false
                );
        }

        public static void ForceGetEffectFree(int effId, LuaFunction func)
        {
            MonoSingleton<EffectManager>.Singleton().GetEffect(effId,
                delegate (GameObject obj)
                {
                    EffectManagerToLua.onEffectGet(obj, func);
                },
                    true,
                    true
                );
        }

        public static int CanPlay(int effId)
        {
            return MonoSingleton<EffectManager>.Singleton().CanPlay(effId).boolToInt();
        }

        public static void SetFilterLevel(int filterLevel)
        {
            // The int is cast straight to EffectManager.Level, and a C# enum cast does not check
            // the range. Lua must therefore send a value that names a defined level.
            EffectManager.Level level = (EffectManager.Level)filterLevel;
            MonoSingleton<EffectManager>.Singleton().FilterLevel = level;
        }

        public static int GetFilterLevel()
        {
            return (int)MonoSingleton<EffectManager>.Singleton().FilterLevel;
        }

        public static void RefreshAllLevelFilters()
        {
            MonoSingleton<EffectManager>.Singleton().RefreshAllLevelFilters();
        }

        public static void SetWidget(int widget)
        {
            MonoSingleton<EffectManager>.Singleton().Widget = widget;
        }

        public static int GetWidget()
        {
            return MonoSingleton<EffectManager>.Singleton().Widget;
        }

        public static int GetMaxWidget()
        {
            return MonoSingleton<EffectManager>.Singleton().GetMaxWidget();
        }

        /// <summary>
        /// An unknown handle does nothing. Otherwise the object goes back to the effect manager
        /// first, and only then is its handle released with DestroyGameObject.
        /// </summary>
        public static void RecycleEffect(int objHandle)
        {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(objHandle);
            if (obj != null)
            {
                MonoSingleton<EffectManager>.Singleton().RecycleEffect(obj);
                LuaObjectPool.singleton().DestroyGameObject(objHandle);
            }
        }
    }
}
