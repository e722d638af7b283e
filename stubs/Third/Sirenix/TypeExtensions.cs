// Stand-in of Odin Inspector's utilities (Sirenix.Utilities): the reflection helpers its callers use.
using System;
using System.Reflection;

namespace Sirenix.Utilities
{
    public static class TypeExtensions
    {
        /// <summary>The type's attribute of type T, or null.</summary>
        public static T GetAttribute<T>(this Type type, bool inherit = false) where T : Attribute
        {
            return type.GetCustomAttribute<T>(inherit);
        }
    }
}
