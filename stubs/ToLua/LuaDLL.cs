// Stand-in for tolua's runtime (LuaInterface) over KeraLua: the raw stack calls that the wraps make, the
// delegate and attribute they are declared with, and the exception that carries a Lua error into C#.
// A check that fails throws LuaException; an error returned to Lua is a pushed message and -1.
using System;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t) { }
    }

    public enum LuaTypes
    {
        LUA_TNONE = -1, LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TLIGHTUSERDATA = 2, LUA_TNUMBER = 3,
        LUA_TSTRING = 4, LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7, LUA_TTHREAD = 8
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    public static class LuaDLL
    {
        // The value a C# function returns to have the message on top of the stack raised as a Lua error.
        internal const int ErrorResult = -1;

        public static int toluaL_exception(IntPtr L, Exception e, string msg = null)
        {
            return luaL_throw(L, msg ?? e.Message);
        }

        public static int luaL_throw(IntPtr L, string msg)
        {
            lua_pushstring(L, msg ?? "error");
            return ErrorResult;
        }

        public static int lua_gettop(IntPtr L) => KLua.FromIntPtr(L).GetTop();
        public static LuaTypes lua_type(IntPtr L, int index) => (LuaTypes)KLua.FromIntPtr(L).Type(index);
        public static int lua_isuserdata(IntPtr L, int index) => KLua.FromIntPtr(L).IsUserData(index) ? 1 : 0;
        public static double lua_tonumber(IntPtr L, int index) => KLua.FromIntPtr(L).ToNumber(index);
        public static bool lua_toboolean(IntPtr L, int index) => KLua.FromIntPtr(L).ToBoolean(index);
        public static void lua_pushstring(IntPtr L, string s) => KLua.FromIntPtr(L).PushString(s);
        public static void lua_pushinteger(IntPtr L, long n) => KLua.FromIntPtr(L).PushInteger(n);
        public static void lua_pushboolean(IntPtr L, bool b) => KLua.FromIntPtr(L).PushBoolean(b);
        public static void lua_pushnumber(IntPtr L, double n) => ToLua.PushNumber(KLua.FromIntPtr(L), n);

        public static double luaL_checknumber(IntPtr L, int index)
        {
            double? n = KLua.FromIntPtr(L).ToNumberX(index);
            if (n == null) throw ToLua.ArgError(KLua.FromIntPtr(L), index, "number");
            return n.Value;
        }

        public static bool luaL_checkboolean(IntPtr L, int index)
        {
            KLua l = KLua.FromIntPtr(L);
            if (!l.IsBoolean(index)) throw ToLua.ArgError(l, index, "boolean");
            return l.ToBoolean(index);
        }
    }
}
