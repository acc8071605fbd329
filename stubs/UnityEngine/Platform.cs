// Stand-in for the engine's platform services: the Android bridge (AndroidJavaObject, AndroidJavaClass,
// AndroidJavaProxy), Application.OpenURL, and the UnityEngine.iOS local-notification types.
// The bridge reaches the Java side in stubs/Android: a Java class name (a.b.C, nested a.b.C$D) is the full
// name of its stand-in C# class, and its methods are found by name and argument types. Proxies are called
// back by method name with the engine's argument rules: a Java String arrives as string, a boxed number or
// boolean as its value, a proxy as itself, and null or any other object as AndroidJavaObject.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal Type m_Class;
        internal object m_Instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_Class = FindClass(className);
            object[] javaArgs = ToJava(args);
            ConstructorInfo ctor = m_Class.GetConstructors().FirstOrDefault(c => Fits(c.GetParameters(), javaArgs));
            if (ctor == null)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no constructor with " + args.Length + " arguments in class " + className);
            m_Instance = Run(ctor, null, javaArgs);
        }

        internal AndroidJavaObject(Type cls) { m_Class = cls; }
        internal static AndroidJavaObject Wrap(object instance) => new AndroidJavaObject(instance.GetType()) { m_Instance = instance };

        public void Call(string methodName, params object[] args) { Invoke(methodName, args, false); }
        public T Call<T>(string methodName, params object[] args) => FromJava<T>(Invoke(methodName, args, false));
        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args, true); }
        public T CallStatic<T>(string methodName, params object[] args) => FromJava<T>(Invoke(methodName, args, true));

        public T GetStatic<T>(string fieldName)
        {
            FieldInfo f = m_Class.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (f == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field with name='" + fieldName + "' in class " + m_Class.FullName);
            return FromJava<T>(f.GetValue(null));
        }

        public void Dispose() { }

        object Invoke(string name, object[] args, bool isStatic)
        {
            object[] javaArgs = ToJava(args ?? new object[0]);
            BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            MethodInfo m = m_Class.GetMethods(flags).FirstOrDefault(x => x.Name == name && Fits(x.GetParameters(), javaArgs));
            if (m == null && !isStatic && name == "toString" && javaArgs.Length == 0) return m_Instance?.ToString();
            if (m == null)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no " + (isStatic ? "static" : "non-static") + " method with name='"
                    + name + "' and " + javaArgs.Length + " arguments in class " + m_Class.FullName);
            return Run(m, isStatic ? null : m_Instance, javaArgs);
        }

        static object Run(MethodBase m, object target, object[] args)
        {
            try { return m is ConstructorInfo c ? c.Invoke(args) : m.Invoke(target, args); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                if (e.InnerException is AndroidJavaException) throw e.InnerException;
                throw new AndroidJavaException(e.InnerException.GetType().FullName + ": " + e.InnerException.Message);
            }
        }

        internal static bool Fits(ParameterInfo[] ps, object[] args)
        {
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < ps.Length; i++)
            {
                Type p = ps[i].ParameterType;
                if (args[i] == null ? p.IsValueType : !p.IsInstanceOfType(args[i])) return false;
            }
            return true;
        }

        internal static Type FindClass(string className)
        {
            Type t = typeof(AndroidJavaObject).Assembly.GetType(className.Replace('/', '.').Replace('$', '+'));
            if (t == null) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        // C# → Java: a Java object travels as the stand-in object it holds; proxies, strings, arrays and values as they are.
        static object[] ToJava(object[] args) => args.Select(a => a is AndroidJavaObject o ? o.m_Instance : a).ToArray();

        // Java → C#: a Java object is wrapped, null stays null.
        static T FromJava<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject))
                return value == null ? default : (T)(object)Wrap(value);
            if (value == null) return default;
            if (value is T t) return t;
            if (typeof(T).IsPrimitive) return (T)Convert.ChangeType(value, typeof(T));
            throw new AndroidJavaException("java.lang.ClassCastException: " + value.GetType().FullName + " cannot be returned as " + typeof(T).Name);
        }

        // What the engine hands a proxy for a Java argument.
        internal static object Unbox(AndroidJavaObject o)
        {
            if (o == null) return null;
            object v = o.m_Instance;
            return v is string || v is AndroidJavaProxy || (v != null && v.GetType().IsPrimitive) ? v : o;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className)) { }
    }

    public class AndroidJavaProxy
    {
        public readonly AndroidJavaClass javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = new AndroidJavaClass(javaInterface); }

        /// <summary>Calls the proxy's method (public or not) whose parameters take these arguments; null fits any reference parameter.</summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            MethodInfo m = GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == methodName && AndroidJavaObject.Fits(x.GetParameters(), args));
            if (m == null)
                throw new Exception("No such proxy method: " + GetType() + "." + methodName + "("
                    + string.Join(",", args.Select(a => (a == null ? typeof(AndroidJavaObject) : a.GetType()).Name)) + ")");
            object result = m.Invoke(this, args);
            return result == null ? null : result as AndroidJavaObject ?? AndroidJavaObject.Wrap(result);
        }

        /// <summary>Called from Java: each argument is unboxed by the engine's rules first.</summary>
        public virtual AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
        {
            return Invoke(methodName, javaArgs.Select(AndroidJavaObject.Unbox).ToArray());
        }

        /// <summary>For the Java stand-ins: calls an interface method of this proxy with Java values.</summary>
        internal void CallFromJava(string methodName, params object[] javaValues)
        {
            Invoke(methodName, javaValues.Select(v => v == null ? null : AndroidJavaObject.Wrap(v)).ToArray());
        }
    }

    public static partial class Application
    {
        /// <summary>Stand-in only: every URL that OpenURL handed to the device, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static void OpenURL(string url)
        {
            lock (openedURLs) openedURLs.Add(url);
        }
    }
}

namespace UnityEngine.iOS
{
    [Flags]
    public enum NotificationType { None = 0, Badge = 1, Sound = 2, Alert = 4 }
    public enum CalendarUnit { Day = 16, Week = 8192 }
    public enum CalendarIdentifier { GregorianCalendar = 0, ISO8601Calendar = 10 }

    public sealed class LocalNotification
    {
        public static string defaultSoundName => "default";
        public string alertBody { get; set; }
        public string alertAction { get; set; }
        public DateTime fireDate { get; set; }
        public string soundName { get; set; }
        public CalendarUnit repeatInterval { get; set; }
        public CalendarIdentifier repeatCalendar { get; set; }
    }

    /// <summary>Keeps the scheduled notifications of the run; the permission asked for is kept too.</summary>
    public static class NotificationServices
    {
        static readonly List<LocalNotification> s_Scheduled = new List<LocalNotification>();
        public static NotificationType enabledNotificationTypes { get; private set; }
        public static void RegisterForNotifications(NotificationType types) { enabledNotificationTypes = types; }
        public static void ScheduleLocalNotification(LocalNotification notification) { s_Scheduled.Add(notification); }
        public static void CancelAllLocalNotifications() { s_Scheduled.Clear(); }
        public static LocalNotification[] localNotifications => s_Scheduled.ToArray();
    }
}
