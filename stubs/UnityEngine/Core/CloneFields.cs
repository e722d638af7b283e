// Not an engine type: how Instantiate copies a project script, as the engine's serializer does.
// Serialized fields (public or [SerializeField], of a type the engine serializes) are copied,
// lists, arrays and [Serializable] classes deeply, engine objects by reference; every other field
// of the copy keeps the value its constructor gives it, so a copy shares no list, dictionary or
// listener with its original. Fields of the engine's own components (the stand-ins) are copied
// as they are, and ResetEngineState gives the copy its own state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class CloneFields
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly HashSet<string> s_ProjectAssemblies = new HashSet<string> { "Game", "Engine", "Common", "Hall", "WolfKill" };

        static bool IsProject(Type t) => s_ProjectAssemblies.Contains(t.Assembly.GetName().Name);

        internal static void CopyProjectFields(Component copy, Component original)
        {
            Type type = copy.GetType();
            if (!IsProject(type)) return;
            object fresh = null;
            bool freshTried = false;
            for (Type d = type; d != null && IsProject(d); d = d.BaseType)
            {
                foreach (FieldInfo f in d.GetFields(Declared))
                {
                    if (IsSerialized(f))
                    {
                        f.SetValue(copy, DeepCopy(f.GetValue(original), 0));
                        continue;
                    }
                    if (!freshTried)
                    {
                        freshTried = true;
                        try { fresh = Activator.CreateInstance(type, true); }
                        catch (Exception) { fresh = null; }
                    }
                    if (fresh != null) f.SetValue(copy, f.GetValue(fresh));
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return IsSerializable(f.FieldType, 0);
        }

        static bool IsSerializable(Type t, int depth)
        {
            if (depth > 7) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), depth + 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0], depth + 1);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            if (t.IsValueType) return t.Assembly == typeof(Object).Assembly || t.IsSerializable;
            return t.IsSerializable && !t.IsGenericType;
        }

        static object DeepCopy(object v, int depth)
        {
            if (v == null || v is string || v is Object) return v;
            Type t = v.GetType();
            if (t.IsValueType) return v;
            if (depth > 7) return null;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(DeepCopy(a.GetValue(i), depth + 1), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(DeepCopy(item, depth + 1));
                return copy;
            }
            if (t.Assembly == typeof(Object).Assembly)
            {
                // An engine class such as UnityEvent: the copy starts without runtime listeners.
                try { return Activator.CreateInstance(t, true); }
                catch (Exception) { return null; }
            }
            object obj;
            try { obj = Activator.CreateInstance(t, true); }
            catch (Exception) { obj = RuntimeHelpers.GetUninitializedObject(t); }
            for (Type d = t; d != null && d != typeof(object); d = d.BaseType)
            {
                foreach (FieldInfo f in d.GetFields(Declared))
                {
                    if (IsSerialized(f)) f.SetValue(obj, DeepCopy(f.GetValue(v), depth + 1));
                }
            }
            return obj;
        }
    }
}
