// Stand-in for tolua's runtime (LuaInterface) over KeraLua: how values cross between C# and Lua.
// Numbers, strings and booleans are Lua values; enums are integers; Vector2/3/4 are tables {x=,y=,z=,w=}
// and Color {r=,g=,b=,a=}; arrays are sequences (byte[] a string); LuaFunction/LuaTable are the Lua values
// they hold; any other object (System.Type, delegates, IEnumerator, structs like Rect) is a userdata.
using System;
using System.Runtime.InteropServices;
using KeraLua;
using UnityEngine;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    public static class ToLua
    {
        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != count) throw new LuaException("no overload for method takes '" + n + "' arguments");
        }

        public static void Push(IntPtr L, object o) => Push(KLua.FromIntPtr(L), o);
        public static void PushObject(IntPtr L, object o) => Push(KLua.FromIntPtr(L), o);
        public static void PushValue(IntPtr L, ValueType v) => Push(KLua.FromIntPtr(L), v);

        internal static void Push(KLua l, object o)
        {
            switch (o)
            {
                case null: l.PushNil(); break;
                case string s: l.PushString(s); break;
                case bool b: l.PushBoolean(b); break;
                case Enum e: l.PushInteger(Convert.ToInt64(e)); break;
                case float or double or decimal: PushNumber(l, Convert.ToDouble(o)); break;
                case ulong u: PushNumber(l, u); break;
                case IConvertible c when o.GetType().IsPrimitive: l.PushInteger(c.ToInt64(null)); break;
                case Vector2 v: PushTable(l, "xy", v.x, v.y); break;
                case Vector3 v: PushTable(l, "xyz", v.x, v.y, v.z); break;
                case Vector4 v: PushTable(l, "xyzw", v.x, v.y, v.z, v.w); break;
                case Color c: PushTable(l, "rgba", c.r, c.g, c.b, c.a); break;
                case LuaFunction f: PushReference(l, f.reference); break;
                case LuaTable t: PushReference(l, t.reference); break;
                case byte[] bytes: l.PushBuffer(bytes); break;
                case Array a:
                    l.CreateTable(a.Length, 0);
                    int i = 1;
                    foreach (object e in a)
                    {
                        Push(l, e);
                        l.RawSetInteger(-2, i++);
                    }
                    break;
                case UnityEngine.Object u when u == null: l.PushNil(); break;
                default: LuaState.Get(l).PushObject(l, o); break;
            }
        }

        static void PushReference(KLua l, int reference)
        {
            if (reference == 0) l.PushNil();
            else l.RawGetInteger(LuaRegistry.Index, reference);
        }

        // A number with an integral value travels as a Lua integer, so that it prints as tolua's did ("3", not "3.0").
        internal static void PushNumber(KLua l, double d)
        {
            if (d == Math.Floor(d) && Math.Abs(d) < 9007199254740992.0) l.PushInteger((long)d);
            else l.PushNumber(d);
        }

        static void PushTable(KLua l, string keys, params float[] values)
        {
            l.CreateTable(0, keys.Length);
            for (int i = 0; i < keys.Length; i++)
            {
                l.PushString(keys[i].ToString());
                PushNumber(l, values[i]);
                l.RawSet(-3);
            }
        }

        public static object ToObject(IntPtr L, int index) => ToObject(KLua.FromIntPtr(L), index);

        // nil → null, boolean, number → int when integral (so an enum cast works) else double, string,
        // userdata → its object, function → LuaFunction, table → Vector2/3/4 or Color when it is only
        // those numeric fields, else LuaTable.
        internal static object ToObject(KLua l, int index)
        {
            switch (l.Type(index))
            {
                case LuaType.Boolean: return l.ToBoolean(index);
                case LuaType.Number:
                    double d = l.ToNumber(index);
                    // Real tolua hands back every Lua number as a double here; the int form is
                    // this stub's own.
                    return d == Math.Floor(d) && d >= int.MinValue && d <= int.MaxValue ? (object)(int)d : d;
                case LuaType.String: return l.ToString(index, false);
                case LuaType.UserData: return UserObject(l, index);
                case LuaType.Function: return LuaState.Get(l).GetFunction(l, index);
                case LuaType.Table: return ToValue(l, index) ?? LuaState.Get(l).GetTable(l, index);
                default: return null;
            }
        }

        static object ToValue(KLua l, int index)
        {
            if (l.GetMetaTable(index)) { l.Pop(1); return null; }
            index = l.AbsIndex(index);
            float[] v = new float[8];
            int mask = 0, count = 0;
            l.PushNil();
            while (l.Next(index))
            {
                string key = l.Type(-2) == LuaType.String ? l.ToString(-2, false) : null;
                int k = key?.Length == 1 ? "xyzwrgba".IndexOf(key[0]) : -1;
                if (k < 0 || ++count > 4 || l.Type(-1) != LuaType.Number) { l.Pop(2); return null; }
                v[k] = (float)l.ToNumber(-1);
                mask |= 1 << k;
                l.Pop(1);
            }
            switch (mask)
            {
                case 0x03: return new Vector2(v[0], v[1]);
                case 0x07: return new Vector3(v[0], v[1], v[2]);
                case 0x0F: return new Vector4(v[0], v[1], v[2], v[3]);
                case 0x70: return new Color(v[4], v[5], v[6]);
                case 0xF0: return new Color(v[4], v[5], v[6], v[7]);
                default: return null;
            }
        }

        internal static object UserObject(KLua l, int index)
        {
            if (l.Type(index) != LuaType.UserData || l.RawLen(index) != 8) return null;
            IntPtr p = l.ToUserData(index);
            return Marshal.ReadInt32(p) == LuaState.Magic ? LuaState.Get(l).GetObject(Marshal.ReadInt32(p, 4)) : null;
        }

        public static object CheckObject(IntPtr L, int index, Type t) => ToType(KLua.FromIntPtr(L), index, t);

        public static object CheckUnityObject(IntPtr L, int index, Type t)
        {
            object o = CheckObject(L, index, t);
            return o is UnityEngine.Object u && u == null ? null : o;
        }

        static object ToType(KLua l, int index, Type t)
        {
            switch (l.Type(index))
            {
                case LuaType.None:
                case LuaType.Nil:
                    if (!t.IsValueType) return null;
                    break;
                case LuaType.Boolean:
                    if (t == typeof(bool) || t == typeof(object)) return l.ToBoolean(index);
                    break;
                case LuaType.Number:
                    if (t.IsEnum) return Enum.ToObject(t, (long)l.ToNumber(index));
                    if (t == typeof(object)) return ToObject(l, index);
                    if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(l.ToNumber(index), t);
                    break;
                case LuaType.String:
                    if (t == typeof(byte[])) return l.ToBuffer(index, false);
                    if (t.IsAssignableFrom(typeof(string))) return l.ToString(index, false);
                    break;
                case LuaType.UserData:
                    object o = UserObject(l, index);
                    if (o != null && t.IsInstanceOfType(o)) return o;
                    break;
                case LuaType.Function:
                    if (t == typeof(LuaFunction) || t == typeof(object)) return LuaState.Get(l).GetFunction(l, index);
                    break;
                case LuaType.Table:
                    if (t == typeof(Vector2)) return ToVector2(l, index);
                    if (t == typeof(Vector3)) return ToVector3(l, index);
                    if (t == typeof(Vector4)) return ToVector4(l, index);
                    if (t == typeof(Color)) return ToColor(l, index);
                    if (t == typeof(LuaTable)) return LuaState.Get(l).GetTable(l, index);
                    if (t == typeof(object)) return ToObject(l, index);
                    if (t.IsArray) return ToArray(l, index, t.GetElementType());
                    break;
            }
            throw ArgError(l, index, t.FullName);
        }

        static Array ToArray(KLua l, int index, Type elementType)
        {
            index = l.AbsIndex(index);
            Array a = Array.CreateInstance(elementType, (int)l.RawLen(index));
            for (int i = 0; i < a.Length; i++)
            {
                l.RawGetInteger(index, i + 1);
                a.SetValue(ToType(l, l.GetTop(), elementType), i);
                l.Pop(1);
            }
            return a;
        }

        internal static LuaException ArgError(KLua l, int index, string expected)
        {
            string got = l.Type(index) == LuaType.UserData ? UserObject(l, index)?.GetType().FullName ?? "userdata" : l.TypeName(index);
            return new LuaException("bad argument #" + index + " (" + expected + " expected, got " + got + ")");
        }

        public static string ToString(IntPtr L, int index)
        {
            KLua l = KLua.FromIntPtr(L);
            switch (l.Type(index))
            {
                case LuaType.String: return l.ToString(index, false);
                case LuaType.Number:
                    l.PushCopy(index);
                    string s = l.ToString(-1, false);
                    l.Pop(1);
                    return s;
                default: return null;
            }
        }

        public static string CheckString(IntPtr L, int index)
        {
            KLua l = KLua.FromIntPtr(L);
            LuaType type = l.Type(index);
            if (type == LuaType.String || type == LuaType.Number) return ToString(L, index);
            if (type == LuaType.Nil || type == LuaType.None) return null;
            throw ArgError(l, index, "string");
        }

        public static string[] CheckStringArray(IntPtr L, int index) => (string[])CheckObject(L, index, typeof(string[]));

        public static string[] CheckParamsString(IntPtr L, int start, int count)
        {
            string[] a = new string[Math.Max(count, 0)];
            for (int i = 0; i < a.Length; i++) a[i] = CheckString(L, start + i);
            return a;
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int index) => (LuaFunction)CheckObject(L, index, typeof(LuaFunction));
        public static LuaTable CheckLuaTable(IntPtr L, int index) => (LuaTable)CheckObject(L, index, typeof(LuaTable));

        public static LuaFunction ToLuaFunction(IntPtr L, int index)
        {
            KLua l = KLua.FromIntPtr(L);
            return l.Type(index) == LuaType.Function ? LuaState.Get(l).GetFunction(l, index) : null;
        }

        public static Vector2 ToVector2(IntPtr L, int index) => ToVector2(KLua.FromIntPtr(L), index);
        public static Vector3 ToVector3(IntPtr L, int index) => ToVector3(KLua.FromIntPtr(L), index);
        public static Vector4 ToVector4(IntPtr L, int index) => ToVector4(KLua.FromIntPtr(L), index);
        public static Color ToColor(IntPtr L, int index) => ToColor(KLua.FromIntPtr(L), index);
        /// <summary>A quaternion is a table {x=, y=, z=, w=} as a Vector4 is.</summary>
        public static Quaternion ToQuaternion(IntPtr L, int index) { Vector4 v = ToVector4(L, index); return new Quaternion(v.x, v.y, v.z, v.w); }

        static Vector2 ToVector2(KLua l, int i) => new Vector2(Field(l, i, "x", 0), Field(l, i, "y", 0));
        static Vector3 ToVector3(KLua l, int i) => new Vector3(Field(l, i, "x", 0), Field(l, i, "y", 0), Field(l, i, "z", 0));
        static Vector4 ToVector4(KLua l, int i) => new Vector4(Field(l, i, "x", 0), Field(l, i, "y", 0), Field(l, i, "z", 0), Field(l, i, "w", 0));
        static Color ToColor(KLua l, int i) => new Color(Field(l, i, "r", 0), Field(l, i, "g", 0), Field(l, i, "b", 0), Field(l, i, "a", 1));

        static float Field(KLua l, int index, string key, float missing)
        {
            if (l.Type(index) != LuaType.Table) return missing;
            index = l.AbsIndex(index);
            l.PushString(key);
            l.RawGet(index);
            float f = l.Type(-1) == LuaType.Number ? (float)l.ToNumber(-1) : missing;
            l.Pop(1);
            return f;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            LuaDLL.lua_pushstring(L, ToObject(L, 1)?.ToString() ?? "null");
            return 1;
        }
    }

    public static class TypeChecker
    {
        public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
        {
            KLua l = KLua.FromIntPtr(L);
            for (int i = 0; i < types.Length; i++)
                if (!Check(l, begin + i, types[i])) return false;
            return true;
        }

        static bool Check(KLua l, int index, Type t)
        {
            if (t == typeof(object)) return l.Type(index) != LuaType.None;
            switch (l.Type(index))
            {
                case LuaType.Nil: return !t.IsValueType;
                case LuaType.Boolean: return t == typeof(bool);
                case LuaType.Number: return t.IsPrimitive && t != typeof(bool) || t.IsEnum || t == typeof(decimal);
                case LuaType.String: return t == typeof(string) || t == typeof(byte[]);
                case LuaType.Table:
                    return t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Color)
                        || t == typeof(LuaTable) || t.IsArray && t != typeof(byte[]);
                case LuaType.Function: return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
                case LuaType.UserData: return t.IsInstanceOfType(ToLua.UserObject(l, index));
                default: return false;
            }
        }
    }
}
