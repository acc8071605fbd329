/*
 * Base component that calls a stored Lua function with its GameObject when Start runs, and records
 * a Lua class name.
 */
using LuaInterface;
using UnityEngine;

namespace CALNORIX
{
    public class LuaBehaviour : MonoBehaviour
    {
        protected LuaFunction m_OnStart;
        protected string m_Name = string.Empty;

        private void OnInit(LuaFunction startFunc)
        {
            m_OnStart = startFunc;
        }

        protected virtual void Start()
        {
            if (m_OnStart != null)
            {
                // Start does nothing when no start function has been stored.
                m_OnStart.Call(gameObject);
            }
        }

        public void OnInit(string luaClass)
        {
            m_Name = luaClass;
        }

        protected void OnDestroy()
        {
        }
    }
}
