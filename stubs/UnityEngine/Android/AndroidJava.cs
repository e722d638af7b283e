// Stand-in of the engine's bridge to Java (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy).
// There is no Java VM here: a call reaches the stand-in of the Java class named, when the host
// app's Java side has one (AndroidHost), and otherwise does nothing and returns the default.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public string className { get; }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args) => default(T);

        public void CallStatic(string methodName, params object[] args) => AndroidHost.CallStatic(className, methodName, args);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object r = AndroidHost.CallStatic(className, methodName, args);
            return r is T t ? t : default(T);
        }

        public T Get<T>(string fieldName) => default(T);

        public T GetStatic<T>(string fieldName) => default(T);

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    /// <summary>
    /// A C# object that Java calls: Invoke runs its public method of the same name.
    /// </summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        public virtual object Invoke(string methodName, object[] args)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return null;
            try
            {
                return m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}
