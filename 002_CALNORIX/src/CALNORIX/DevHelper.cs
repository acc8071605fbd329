/*
 * Forwards developer commands from C# to functions in the Lua DevHelper table, and times nested
 * spans of code. Each forwarding method checks that the game is running, fetches the Lua function
 * by its qualified name from the LuaManager singleton, and logs an error and returns when the
 * lookup fails. Otherwise it calls the function with the method's string or vector arguments.
 * BeginTimeSample and EndTimeSample share one stack, so samples nest and must be closed in the
 * reverse order of opening.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CALNORIX
{
    public class DevHelper : MonoSingleton<DevHelper>
    {
        /// <summary>
        /// LogMode and ProfilerSample are serialized but hidden in the Inspector; nothing here
        /// reads them.
        /// </summary>
        [SerializeField, HideInInspector]
        public int LogMode;
        [SerializeField, HideInInspector]
        public bool ProfilerSample;

        /// <summary>
        /// Start times in real seconds, one per open sample.
        /// </summary>
        Stack<float> recordTimes = new Stack<float>();

        public void SendGM(string gmCmd)
        {
            // Outside play mode the Lua state isn't running, so the call stops here.
            if (!Application.isPlaying)
            {
                Debug.LogError("SendGM only can be used when game running");
                return;
            }

            LuaManager luaManager = LuaManager.Singleton();

            if (luaManager == null)
            {
                Debug.LogError("DevHelper::SendGM error!lua manager is null!");
                return;
            }

            // The name is the Lua table and function path that receives the command text
            // unchanged.
            LuaInterface.LuaFunction sendLuaFunc = luaManager.GetFunction("DevHelper.sendGM");
            if (sendLuaFunc != null)
            {
                sendLuaFunc.Call(gmCmd);
            }
            else
            {
                Debug.LogError("DevHelper::SendGM error!Send gm luafunc get failed!");
            }

        }

        public void CallTableFunc(string tableName, string funcName)
        {
        }

        public void EnterFB(string fbType, string chapIndex, string dungeonIndex)
        {
            if (!Application.isPlaying)
            {
                Debug.LogError("SendGM only can be used when game running");
                return;
            }

            LuaManager luaManager = LuaManager.Singleton();

            LuaInterface.LuaFunction sendLuaFunc = luaManager.GetFunction("DevHelper.sendEnterFB");
            if (sendLuaFunc == null)
            {
                Debug.LogError("DevHelper::CallTableFunc error!LuaFunction not find!!tableName= DevHelper ,functionName= SendEnterFB");
                return;
            }

            // All three values pass to Lua as strings, unparsed.
            sendLuaFunc.Call(fbType, chapIndex, dungeonIndex);
        }

        public void SendLeaveFB()
        {
            if (!Application.isPlaying)
            {
                Debug.LogError("SendGM only can be used when game running");
                return;
            }

            LuaManager luaManager = LuaManager.Singleton();

            LuaInterface.LuaFunction sendLuaFunc = luaManager.GetFunction("DevHelper.SendLeaveFB");
            if (sendLuaFunc == null)
            {
                Debug.LogError("DevHelper::CallTableFunc error!LuaFunction not find!!tableName= DevHelper ,functionName= SendLeaveFB");
                return;
            }

            // Calls the Lua function with no arguments.
            sendLuaFunc.Call();
        }

        public void OnEnterRoom(string type, string room)
        {
            if (!Application.isPlaying)
            {
                Debug.LogError("SendGM only can be used when game running");
                return;
            }

            LuaManager luaManager = LuaManager.Singleton();

            LuaInterface.LuaFunction sendLuaFunc = luaManager.GetFunction("DevHelper.OnEnterRoom");
            if (sendLuaFunc == null)
            {
                Debug.LogError("DevHelper::CallTableFunc error!LuaFunction not find!!tableName= DevHelper ,functionName= SendEnterFB");
                return;
            }
            // Passes the room type and room as strings.
            sendLuaFunc.Call(type, room);
        }

        public void SendTestPathFinding(Vector2 start, Vector2 dest)
        {
            if (!Application.isPlaying)
            {
                Debug.LogError("SendGM only can be used when game running");
                return;
            }

            LuaManager luaManager = LuaManager.Singleton();

            LuaInterface.LuaFunction sendLuaFunc = luaManager.GetFunction("DevHelper.SendTestPathFinding");
            if (sendLuaFunc == null)
            {
                Debug.LogError("DevHelper::CallTableFunc error!LuaFunction not find!!tableName= DevHelper ,functionName= SendTestPathFinding");
                return;
            }
            // Passes both points to Lua as Unity vectors.
            sendLuaFunc.Call(start, dest);
        }


        public void BeginTimeSample()
        {
            // realtimeSinceStartup ignores timeScale, so pauses and slow motion don't change
            // measured spans.
            recordTimes.Push(Time.realtimeSinceStartup);
        }

        public float EndTimeSample()
        {
            // Pops the latest start, so with Begin A, Begin B, End, End the first End returns B's
            // span and the second A's; an End with no open sample throws, since Stack.Pop fails
            // when the stack is empty.
            return Time.realtimeSinceStartup - recordTimes.Pop();
        }
    }
}
