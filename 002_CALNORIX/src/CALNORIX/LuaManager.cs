/*
 * Owns the Lua state of the game: InitStart opens it and binds the C# classes, DoFile runs a script
 * from <data path>/Lua/, CallFunction and GetFunction reach Lua globals by (dotted) name, and Close
 * ends the state. Lua errors are logged, not thrown.
 */
using System.IO;
using LuaInterface;
using UnityEngine;

namespace CALNORIX
{
    public class LuaManager : MonoSingleton<LuaManager>
    {
        private LuaState lua;

        private static string LuaPath
        {
            get { return Path.Combine(Application.dataPath, AppConst.LuaTempDir); }
        }

        public void InitStart()
        {
            Close();
            lua = new LuaState();
            lua.OpenLibs();
            lua.AddSearchPath(LuaPath);
            lua.Start();
            LuaBinder.Bind(lua);
        }

        public void DoFile(string fileName)
        {
            try
            {
                lua.DoFile(Path.Combine(LuaPath, fileName + ".lua"));
            }
            catch (LuaException e)
            {
                Debug.LogError(e.Message);
            }
        }

        public void CallFunction(string funcName, params object[] args)
        {
            LuaFunction func = GetFunction(funcName);
            if (func == null)
            {
                Debug.LogWarning("Lua function not found: " + funcName);
                return;
            }
            try
            {
                func.Call(args);
            }
            catch (LuaException e)
            {
                Debug.LogError(e.Message);
            }
            finally
            {
                func.Dispose();
            }
        }

        public LuaFunction GetFunction(string funcName)
        {
            return lua == null ? null : lua.GetFunction(funcName);
        }

        public void Close()
        {
            if (lua != null)
            {
                lua.Dispose();
                lua = null;
            }
        }

        protected override void OnDestroy()
        {
            Close();
            base.OnDestroy();
        }
    }
}
