// The binder code that tolua projects generate beside the wraps: a Lua function as a C# delegate of any
// delegate type. One dynamic method per delegate type, bound to a LuaInterface.LuaDelegate (the delegate's
// Target), passes the arguments (after self, when given) to the Lua function and converts its result.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using LuaInterface;

public static class DelegateFactory
{
    /// <summary>
    /// Holds the built stubs by delegate type; nothing is ever removed, so each type is built once
    /// and then reused.
    /// </summary>
    static readonly Dictionary<Type, DynamicMethod> methods = new Dictionary<Type, DynamicMethod>();
    static readonly MethodInfo invoke = typeof(DelegateFactory).GetMethod(nameof(Invoke), BindingFlags.NonPublic | BindingFlags.Static);
    static readonly MethodInfo typeFromHandle = typeof(Type).GetMethod(nameof(Type.GetTypeFromHandle));

    public static Delegate CreateDelegate(Type t, LuaFunction func) => CreateDelegate(t, func, null);

    public static Delegate CreateDelegate(Type t, LuaFunction func, LuaTable self)
    {
        if (func == null) return null;
        if (!methods.TryGetValue(t, out DynamicMethod method)) methods[t] = method = Build(t);
        // The LuaDelegate is bound as the stub's first argument, so callers of the returned
        // delegate pass only the declared parameters.
        return method.CreateDelegate(t, new LuaDelegate(func, self));
    }

    static DynamicMethod Build(Type t)
    {
        MethodInfo signature = t.GetMethod("Invoke");
        ParameterInfo[] parameters = signature.GetParameters();
        // Slot 0 is the target and the other slots mirror the delegate, so Action<int, string>
        // gives (LuaDelegate, int, string).
        Type[] types = new Type[parameters.Length + 1];
        types[0] = typeof(LuaDelegate);
        for (int i = 0; i < parameters.Length; i++) types[i + 1] = parameters[i].ParameterType;
        Type ret = signature.ReturnType;
        // Skipping visibility checks lets the emitted code call the private Invoke.
        DynamicMethod method = new DynamicMethod("Lua_" + t.Name, ret, types, typeof(DelegateFactory), true);
        ILGenerator il = method.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldc_I4, parameters.Length);
        il.Emit(OpCodes.Newarr, typeof(object));
        for (int i = 0; i < parameters.Length; i++)
        {
            Type p = parameters[i].ParameterType;
            il.Emit(OpCodes.Dup);
            il.Emit(OpCodes.Ldc_I4, i);
            il.Emit(OpCodes.Ldarg, i + 1);
            if (p.IsByRef)
            {
                p = p.GetElementType();
                // A ref or out parameter is read through its pointer, so Lua gets the current
                // value and nothing is written back.
                il.Emit(OpCodes.Ldobj, p);
            }
            if (p.IsValueType) il.Emit(OpCodes.Box, p);
            il.Emit(OpCodes.Stelem_Ref);
        }
        // A null type tells Invoke that the delegate returns void.
        if (ret == typeof(void)) il.Emit(OpCodes.Ldnull);
        else
        {
            il.Emit(OpCodes.Ldtoken, ret);
            il.Emit(OpCodes.Call, typeFromHandle);
        }
        il.Emit(OpCodes.Call, invoke);
        if (ret == typeof(void)) il.Emit(OpCodes.Pop);
        else il.Emit(OpCodes.Unbox_Any, ret);
        il.Emit(OpCodes.Ret);
        return method;
    }

    static object Invoke(LuaDelegate target, object[] args, Type ret)
    {
        // With self present, (a, b) becomes (self, a, b), as in a Lua method call.
        if (target.self != null)
        {
            object[] withSelf = new object[args.Length + 1];
            withSelf[0] = target.self;
            args.CopyTo(withSelf, 1);
            args = withSelf;
        }
        if (ret == null)
        {
            target.func.Call(args);
            return null;
        }
        // Only the first Lua return value is used.
        return ToType(target.func.SingleReturnCall(args), ret);
    }

    static object ToType(object value, Type t)
    {
        // Nil becomes the type's default value: 0 for int, and null for reference types.
        if (value == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
        if (t.IsInstanceOfType(value)) return value;
        // Enums are converted through Int64, so a Lua number 2 gives the member whose value is 2.
        if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(value));
        // Convert rounds to even, so converting 2.5 to int gives 2 and 3.5 gives 4.
        return Convert.ChangeType(value, t);
    }
}
