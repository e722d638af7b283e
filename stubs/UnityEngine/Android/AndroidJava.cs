// Stand-in of the engine's Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy).
// There is no Java VM here: a Java class name is looked up among the native plug-ins that the
// host registered (EngineLoop.RegisterJavaClass) and its methods are called by name; a class that
// no plug-in stands for fails as on a player without that library.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly object m_Target;
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            m_Target = EngineLoop.FindJavaClass(className)
                ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        internal AndroidJavaObject(object target, string className)
        {
            m_Target = target;
            m_ClassName = className;
        }

        static object Invoke(object target, string methodName, object[] args)
        {
            args = args ?? new object[0];
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            try
            {
                return m.Invoke(m.IsStatic ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
        }

        public void CallStatic(string methodName, params object[] args) => Invoke(m_Target, methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)Invoke(m_Target, methodName, args);

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>A C# object that Java code calls back through an interface: Invoke calls the
    /// C# method of the same name.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterfaceName;

        public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new AndroidJavaException("No such proxy method: " + javaInterfaceName + "." + methodName);
            object r = m.Invoke(this, args);
            return r == null ? null : new AndroidJavaObject(r, r.GetType().Name);
        }
    }

}
