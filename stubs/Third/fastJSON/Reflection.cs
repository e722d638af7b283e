// Stand-in of fastJSON's Reflection cache: the table of type names that "$type" entries of a JSON
// text resolve to.
using System;
using System.Collections.Generic;

namespace fastJSON
{
    public sealed class Reflection
    {
        public static readonly Reflection Instance = new Reflection();

        private readonly Dictionary<string, Type> mTypes = new Dictionary<string, Type>();

        private Reflection()
        {
        }

        public void AddMapping(string name, Type type)
        {
            lock (mTypes)
                mTypes[name] = type;
        }

        /// <summary>
        /// A mapped name first, then the type name as .NET resolves it in the loaded assemblies.
        /// </summary>
        internal Type GetTypeFromName(string name)
        {
            lock (mTypes)
            {
                if (mTypes.TryGetValue(name, out var type))
                    return type;
            }
            var found = Type.GetType(name);
            if (found != null)
                return found;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                found = asm.GetType(name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
