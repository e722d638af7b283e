// Stand-in of Odin Inspector's utilities (Sirenix.Utilities): the type helpers its callers use.
using System;
using System.Reflection;

namespace Sirenix.Utilities
{
    public static class TypeExtensions
    {
        /// <summary>The type's own attribute of type T, or null when it has none.</summary>
        public static T GetAttribute<T>(this Type type) where T : Attribute
        {
            return type.GetCustomAttribute<T>(false);
        }
    }
}
