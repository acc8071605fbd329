// Stand-in for tolua's runtime (LuaInterface) over KeraLua: the Lua functions and tables that C# holds
// (registry references; one LuaFunction per Lua function, counted), the target of delegates made from
// Lua functions, and the event object that lets Lua write obj.Evt = obj.Evt + f (or - f).
using System;
using System.Reflection;

namespace LuaInterface
{
    public class LuaFunction : IDisposable
    {
        readonly LuaState state;
        internal int reference;
        int count = 1;

        internal LuaFunction(LuaState state, int reference)
        {
            this.state = state;
            this.reference = reference;
        }

        // Lost without Dispose: the reference is given back the next time the state hands out a function.
        ~LuaFunction() { if (reference != 0) state.released.Enqueue(reference); }

        internal void AddRef() => count++;

        public void Dispose()
        {
            if (reference == 0 || --count > 0) return;
            state.Unref(reference);
            reference = 0;
            GC.SuppressFinalize(this);
        }

        public void Call(params object[] args) => state.Call(reference, args, 0);
        public void Call<T1>(T1 arg1) => state.Call(reference, new object[] { arg1 }, 0);
        public object SingleReturnCall(params object[] args) => state.Call(reference, args, 1);
    }

    public class LuaTable : IDisposable
    {
        readonly LuaState state;
        internal int reference;

        internal LuaTable(LuaState state, int reference)
        {
            this.state = state;
            this.reference = reference;
        }

        ~LuaTable() { if (reference != 0) state.released.Enqueue(reference); }

        public void Dispose()
        {
            if (reference == 0) return;
            state.Unref(reference);
            reference = 0;
            GC.SuppressFinalize(this);
        }
    }

    public class LuaDelegate
    {
        public LuaFunction func;
        public LuaTable self;

        public LuaDelegate(LuaFunction func, LuaTable self)
        {
            this.func = func;
            this.self = self;
        }
    }

    public enum EventOp { None, Add, Sub }

    public class EventObject
    {
        public EventOp op = EventOp.None;
        public LuaFunction func;
        readonly string name;

        public EventObject(string name) { this.name = name; }

        internal static int Add(IntPtr L) => Combine(L, EventOp.Add);
        internal static int Sub(IntPtr L) => Combine(L, EventOp.Sub);

        static int Combine(IntPtr L, EventOp op)
        {
            EventObject e = (EventObject)ToLua.CheckObject(L, 1, typeof(EventObject));
            LuaFunction f = ToLua.CheckLuaFunction(L, 2) ?? throw new LuaException("bad argument #2 (function expected, got nil)");
            ToLua.Push(L, new EventObject(e.name) { op = op, func = f });
            return 1;
        }
    }

    public static class LuaMisc
    {
        // The delegate behind a field-like event: its compiler-made field of the same name.
        public static Delegate GetEventHandler(object target, Type t, string eventName)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly
                | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            for (Type c = t; c != null; c = c.BaseType)
            {
                FieldInfo field = c.GetField(eventName, flags);
                if (field != null) return (Delegate)field.GetValue(target);
            }
            return null;
        }
    }
}
