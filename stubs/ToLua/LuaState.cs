// Stand-in for tolua's runtime (LuaInterface) over KeraLua: the Lua state, its registration API (modules,
// classes, static libs, enums) and the table of C# objects that Lua holds as userdata. Classes, getters,
// setters and base links live in Lua tables that a small Lua runtime (below) reads; every C# function is a
// native closure whose error comes back as (marker, message) and is raised by that runtime with error(),
// so no Lua error ever jumps across a managed frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;
using CFunction = KeraLua.LuaFunction;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        internal const int Magic = 0x4C554149;

        const string Runtime = @"
local marker, collect, rawtostr, write = ...
local rawget, rawset, rawequal, error, select, next, type, tostring, setmetatable =
      rawget, rawset, rawequal, error, select, next, type, tostring, setmetatable
local bases, gets, sets, metas, types = {}, {}, {}, {}, {}
local operators = { __add = true, __sub = true }

local function check(...)
    if ... == marker then error((select(2, ...)), 2) end
    return ...
end

local function tostr(...) return check(rawtostr(...)) end

local function find(c, k)
    repeat
        local v = rawget(c, k)
        if v ~= nil then return v end
        local g = gets[c][k]
        if g then return nil, g end
        c = bases[c]
    until c == nil
end

local function setter(c, k)
    repeat
        local s = sets[c][k]
        if s then return s end
        c = bases[c]
    until c == nil
end

local R = { bases = bases, cache = setmetatable({}, { __mode = 'v' }), funcs = {} }

function R.class(c, fns, g, s, t)
    local mt = metas[c]
    if not mt then
        gets[c], sets[c] = {}, {}
        setmetatable(c, {
            __index = function(t, k) local v, f = find(c, k) if f then return check(f(t)) end return v end,
            __newindex = function(t, k, v) local f = setter(c, k) if f then return check(f(t, v)) end rawset(t, k, v) end,
        })
        mt = {
            __index = function(o, k) local v, f = find(c, k) if f then return check(f(o)) end return v end,
            __newindex = function(o, k, v)
                local f = setter(c, k)
                if f then return check(f(o, v)) end
                error(""field or property '"" .. tostring(k) .. ""' does not exist"", 2)
            end,
            __gc = collect,
            __tostring = function(o) return (find(c, '__tostring') or tostr)(o) end,
            __eq = function(a, b) local f = find(c, '__eq') if f then return f(a, b) end return rawequal(a, b) end,
        }
        metas[c] = mt
    end
    for k, f in next, fns do
        local w = function(...) return check(f(...)) end
        rawset(c, k, w)
        if operators[k] then mt[k] = w end
    end
    for k, f in next, g do gets[c][k] = f end
    for k, f in next, s do sets[c][k] = f end
    if t ~= nil then types[c] = t end
    return mt
end

R.default = R.class({}, {}, {}, {})

function R.print(...)
    local s = ''
    for i = 1, select('#', ...) do s = s .. (i > 1 and '\t' or '') .. tostring((select(i, ...))) end
    write(s)
end

function typeof(x)
    if type(x) == 'table' then return types[x] end
    return x
end

return R
";

        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        static readonly List<LuaCSFunction> functions = new List<LuaCSFunction>();
        static readonly IntPtr marker = Marshal.AllocHGlobal(1);
        static readonly CFunction dispatch = Dispatch, collect = Collect, write = Write;

        internal readonly KLua lua;
        bool closed;
        readonly int runtimeRef, cacheRef, funcsRef, basesRef, defaultMeta;

        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeSlots = new Stack<int>();
        readonly Dictionary<object, int> slots = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<int, WeakReference<LuaFunction>> luaFunctions = new Dictionary<int, WeakReference<LuaFunction>>();
        internal readonly ConcurrentQueue<int> released = new ConcurrentQueue<int>();

        readonly Dictionary<Type, int> classes = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> metas = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> metaCache = new Dictionary<Type, int>();
        readonly List<(Type type, Type baseType)> links = new List<(Type, Type)>();
        readonly List<int> modules = new List<int>();
        int regBase;
        Type regType, regBaseType;

        public LuaState()
        {
            lua = new KLua(false) { Encoding = Encoding.UTF8 };
            states[lua.Handle] = this;
            lua.OpenBasicLibrary();
            lua.SetTop(0);
            if (lua.LoadString(Runtime, "=LuaInterface") != LuaStatus.OK) throw Error(0);
            lua.PushLightUserData(marker);
            lua.PushCFunction(collect);
            PushFunction(ToLua.op_ToString);
            lua.PushCFunction(write);
            if (lua.PCall(4, 1, 0) != LuaStatus.OK) throw Error(0);
            runtimeRef = RefField(null);
            cacheRef = RefField("cache");
            funcsRef = RefField("funcs");
            basesRef = RefField("bases");
            defaultMeta = RefField("default");
            lua.SetTop(0);

            BeginModule("LuaInterface");
            BeginClass(typeof(EventObject), typeof(object));
            RegFunction("__add", EventObject.Add);
            RegFunction("__sub", EventObject.Sub);
            EndClass();
            EndModule();
        }

        public static LuaState Get(IntPtr L) => Get(KLua.FromIntPtr(L));
        internal static LuaState Get(KLua l) => states[l.MainThread.Handle];

        public void OpenLibs()
        {
            lua.OpenLibs();
            lua.PushGlobalTable();
            lua.PushString("print");
            PushField(runtimeRef, "print");
            lua.RawSet(-3);
            lua.Pop(1);
        }

        // Everything the runtime needs is in place once the state is built.
        public void Start() { }

        /// <summary>
        /// Start does nothing in this stub, while tolua's Start loads its base Lua libraries after
        /// the state is built.
        /// </summary>
        public void DoFile(string fullPath) => Run(lua.LoadFile(fullPath));
        public void DoString(string chunk, string chunkName = "chunk") => Run(lua.LoadString(chunk, chunkName));

        void Run(LuaStatus status)
        {
            int top = lua.GetTop() - 1;
            if (status == LuaStatus.OK) status = lua.PCall(0, 0, 0);
            if (status != LuaStatus.OK) throw Error(top);
            lua.SetTop(top);
        }

        public LuaFunction GetFunction(string name)
        {
            int top = lua.GetTop();
            lua.PushGlobalTable();
            foreach (string part in name.Split('.'))
            {
                if (lua.Type(-1) != LuaType.Table) { lua.SetTop(top); return null; }
                lua.PushString(part);
                lua.RawGet(-2);
                lua.Remove(-2);
            }
            LuaFunction f = lua.Type(-1) == LuaType.Function ? GetFunction(lua, -1) : null;
            lua.SetTop(top);
            return f;
        }

        public void AddSearchPath(string dir)
        {
            // Unlike tolua, which throws LuaException for a path that is not absolute, this stub
            // takes any dir and only appends dir/?.lua to package.path when a package table
            // exists.
            lua.PushGlobalTable();
            lua.PushString("package");
            if (lua.RawGet(-2) == LuaType.Table)
            {
                lua.PushString("path");
                lua.RawGet(-2);
                string path = lua.ToString(-1, false);
                lua.Pop(1);
                lua.PushString("path");
                lua.PushString((string.IsNullOrEmpty(path) ? "" : path + ";") + dir.TrimEnd('/', '\\') + "/?.lua");
                lua.RawSet(-3);
            }
            lua.Pop(2);
        }

        /// <summary>
        /// This stub disposes the function at once, while tolua queues it and releases it later
        /// during its own collection step.
        /// </summary>
        public void DelayDispose(LuaFunction func) => func?.Dispose();

        public void Dispose()
        {
            if (closed) return;
            closed = true;
            IntPtr handle = lua.Handle;
            lua.Close();
            states.Remove(handle);
            objects.Clear();
            slots.Clear();
        }

        // ---- registration ----

        public void BeginModule(string name)
        {
            if (name == null) lua.PushGlobalTable();
            else { PushModule(); PushSubTable(name); }
            modules.Add(lua.GetTop());
        }

        public void EndModule()
        {
            lua.SetTop(modules[modules.Count - 1] - 1);
            modules.RemoveAt(modules.Count - 1);
        }

        public void BeginClass(Type t, Type baseType, string name = null) => Begin(name ?? t.Name, t, baseType);
        public void EndClass() => End();
        public void BeginStaticLibs(string name) => Begin(name, null, null);
        public void EndStaticLibs() => End();
        public void EndEnum() => End();

        public void BeginEnum(Type t)
        {
            Begin(t.Name, t, null);
            foreach (object value in Enum.GetValues(t))
            {
                lua.PushString(Enum.GetName(t, value));
                lua.PushInteger(Convert.ToInt64(value));
                lua.RawSet(regBase);
            }
        }

        public void RegFunction(string name, LuaCSFunction func) => RegField(1, name, func);

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            if (get != null) RegField(2, name, get);
            if (set != null) RegField(3, name, set);
        }

        void Begin(string name, Type t, Type baseType)
        {
            PushModule();
            PushSubTable(name);
            regBase = lua.GetTop();
            lua.NewTable();
            lua.NewTable();
            lua.NewTable();
            regType = t;
            regBaseType = baseType;
        }

        void RegField(int table, string name, LuaCSFunction func)
        {
            lua.PushString(name);
            PushFunction(func);
            lua.RawSet(regBase + table);
        }

        void End()
        {
            PushField(runtimeRef, "class");
            for (int i = 0; i < 4; i++) lua.PushCopy(regBase + i);
            if (regType != null) PushObject(lua, regType);
            else lua.PushNil();
            if (lua.PCall(5, 1, 0) != LuaStatus.OK) throw Error(regBase - 1);
            if (regType != null && !metas.ContainsKey(regType))
            {
                metas[regType] = lua.Ref(LuaRegistry.Index);
                lua.PushCopy(regBase);
                classes[regType] = lua.Ref(LuaRegistry.Index);
                if (!regType.IsEnum) links.Add((regType, regBaseType));
                Relink();
            }
            lua.SetTop(regBase - 1);
        }

        // Links each class to the nearest registered class up its base chain (a base may be registered later).
        void Relink()
        {
            lua.RawGetInteger(LuaRegistry.Index, basesRef);
            foreach ((Type type, Type baseType) in links)
            {
                Type b = baseType;
                while (b != null && !classes.ContainsKey(b)) b = b.BaseType;
                if (b == null) continue;
                lua.RawGetInteger(LuaRegistry.Index, classes[type]);
                lua.RawGetInteger(LuaRegistry.Index, classes[b]);
                lua.RawSet(-3);
            }
            lua.Pop(1);
            metaCache.Clear();
        }

        void PushModule()
        {
            if (modules.Count > 0) lua.PushCopy(modules[modules.Count - 1]);
            else lua.PushGlobalTable();
        }

        // Replaces the table on top by its field name, made a new table if it is not one.
        void PushSubTable(string name)
        {
            lua.PushString(name);
            if (lua.RawGet(-2) != LuaType.Table)
            {
                lua.Pop(1);
                lua.NewTable();
                lua.PushString(name);
                lua.PushCopy(-2);
                lua.RawSet(-4);
            }
            lua.Remove(-2);
        }

        void PushField(int tableRef, string name)
        {
            lua.RawGetInteger(LuaRegistry.Index, tableRef);
            lua.PushString(name);
            lua.RawGet(-2);
            lua.Remove(-2);
        }

        int RefField(string name)
        {
            if (name == null) lua.PushCopy(-1);
            else { lua.PushString(name); lua.RawGet(-2); }
            return lua.Ref(LuaRegistry.Index);
        }

        void PushFunction(LuaCSFunction func)
        {
            functions.Add(func);
            lua.PushInteger(functions.Count - 1);
            lua.PushCClosure(dispatch, 1);
        }

        static int Dispatch(IntPtr L)
        {
            int n;
            try { n = functions[(int)KLua.FromIntPtr(L).ToInteger(KLua.UpValueIndex(1))](L); }
            catch (Exception e) { n = LuaDLL.toluaL_exception(L, e); }
            if (n != LuaDLL.ErrorResult) return n;
            KLua l = KLua.FromIntPtr(L);
            l.PushLightUserData(marker);
            l.Insert(-2);
            return 2;
        }

        /// <summary>
        /// Lua print ends here and writes to standard output, with errors swallowed, while tolua
        /// sends print output to Unity's log.
        /// </summary>
        static int Write(IntPtr L)
        {
            try { Console.WriteLine(KLua.FromIntPtr(L).ToString(1, false)); }
            catch (Exception) { }
            return 0;
        }

        internal LuaException Error(int top)
        {
            string msg = lua.ToString(-1, false) ?? "(error object is a " + lua.TypeName(-1) + " value)";
            lua.SetTop(top);
            return new LuaException(msg);
        }

        // ---- C# objects as userdata ----

        internal void PushObject(KLua l, object o)
        {
            bool identity = !o.GetType().IsValueType;
            if (identity && slots.TryGetValue(o, out int slot))
            {
                l.RawGetInteger(LuaRegistry.Index, cacheRef);
                if (l.RawGetInteger(-1, slot) == LuaType.UserData) { l.Remove(-2); return; }
                l.Pop(2);
            }
            slot = freeSlots.Count > 0 ? freeSlots.Pop() : objects.Count;
            if (slot == objects.Count) objects.Add(o);
            else objects[slot] = o;
            if (identity) slots[o] = slot;
            IntPtr p = l.NewUserData(8);
            Marshal.WriteInt32(p, Magic);
            Marshal.WriteInt32(p, 4, slot);
            l.RawGetInteger(LuaRegistry.Index, Meta(o.GetType()));
            l.SetMetaTable(-2);
            if (identity)
            {
                l.RawGetInteger(LuaRegistry.Index, cacheRef);
                l.PushCopy(-2);
                l.RawSetInteger(-2, slot);
                l.Pop(1);
            }
        }

        internal object GetObject(int slot) => objects[slot];

        int Meta(Type t)
        {
            if (metaCache.TryGetValue(t, out int meta)) return meta;
            meta = defaultMeta;
            for (Type b = t; b != null; b = b.BaseType)
                if (metas.TryGetValue(b, out int m)) { meta = m; break; }
            return metaCache[t] = meta;
        }

        static int Collect(IntPtr L)
        {
            try
            {
                KLua l = KLua.FromIntPtr(L);
                IntPtr p = l.ToUserData(1);
                if (p == IntPtr.Zero || l.RawLen(1) != 8 || Marshal.ReadInt32(p) != Magic) return 0;
                LuaState state = Get(l);
                int slot = Marshal.ReadInt32(p, 4);
                object o = state.objects[slot];
                state.objects[slot] = null;
                state.freeSlots.Push(slot);
                if (o != null && state.slots.TryGetValue(o, out int s) && s == slot) state.slots.Remove(o);
            }
            catch (Exception) { }
            return 0;
        }

        // ---- Lua functions and tables held by C# ----

        // One wrapper per Lua function: the same function gives the same LuaFunction, counted once more.
        internal LuaFunction GetFunction(KLua l, int index)
        {
            index = l.AbsIndex(index);
            ReleasePending();
            l.RawGetInteger(LuaRegistry.Index, funcsRef);
            l.PushCopy(index);
            l.RawGet(-2);
            int reference = (int)l.ToInteger(-1);
            l.Pop(1);
            if (reference != 0 && luaFunctions.TryGetValue(reference, out var weak) && weak.TryGetTarget(out LuaFunction f) && f.reference != 0)
            {
                l.Pop(1);
                f.AddRef();
                return f;
            }
            l.PushCopy(index);
            reference = l.Ref(LuaRegistry.Index);
            l.PushCopy(index);
            l.PushInteger(reference);
            l.RawSet(-3);
            l.Pop(1);
            f = new LuaFunction(this, reference);
            luaFunctions[reference] = new WeakReference<LuaFunction>(f);
            return f;
        }

        internal LuaTable GetTable(KLua l, int index)
        {
            ReleasePending();
            l.PushCopy(index);
            return new LuaTable(this, l.Ref(LuaRegistry.Index));
        }

        internal void Unref(int reference)
        {
            if (closed) return;
            int top = lua.GetTop();
            lua.RawGetInteger(LuaRegistry.Index, funcsRef);
            if (lua.RawGetInteger(LuaRegistry.Index, reference) == LuaType.Function)
            {
                lua.PushCopy(-1);
                if (lua.RawGet(top + 1) == LuaType.Number && lua.ToInteger(-1) == reference)
                {
                    lua.Pop(1);
                    lua.PushNil();
                    lua.RawSet(top + 1);
                }
            }
            lua.SetTop(top);
            lua.Unref(LuaRegistry.Index, reference);
            luaFunctions.Remove(reference);
        }

        void ReleasePending()
        {
            while (released.TryDequeue(out int reference)) Unref(reference);
        }

        internal object Call(int reference, object[] args, int results)
        {
            if (closed || reference == 0) throw new LuaException("attempt to call a disposed LuaFunction");
            int top = lua.GetTop();
            int n = args?.Length ?? 0;
            lua.CheckStack(n + 4);
            lua.RawGetInteger(LuaRegistry.Index, reference);
            for (int i = 0; i < n; i++) ToLua.Push(lua, args[i]);
            if (lua.PCall(n, results, 0) != LuaStatus.OK) throw Error(top);
            object result = results > 0 ? ToLua.ToObject(lua, -1) : null;
            lua.SetTop(top);
            return result;
        }
    }
}
