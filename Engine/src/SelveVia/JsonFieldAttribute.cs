/*
 * Tags members with a JsonFieldTypes value and reads that value back by reflection.
 * GetFieldFlag(obj, name) finds a public property with that exact name on the object's runtime
 * type and passes it to GetFieldFlag(PropertyInfo). That overload returns the value of the first
 * attached JsonFieldAttribute, and both return JsonFieldTypes.Null when there is no such property
 * or no attribute.
 */
using System;
using System.Reflection;

namespace SelveVia
{
    /// <summary>
    /// Json注入标签
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class JsonFieldAttribute : Attribute
    {
        public JsonFieldTypes FieldTypeName
        {
            get
            {
                return mFieldType;
            }
        }

        private JsonFieldTypes mFieldType;

        public JsonFieldAttribute(JsonFieldTypes type)
        {
            mFieldType = type;
        }

        /// <summary>
        /// 获取需要从哪个Json载入的Flag
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="proName"></param>
        /// <returns></returns>
        public static JsonFieldTypes GetFieldFlag(object obj, string proName)
        {
            // GetProperties() with no flags returns only public properties, so a private property
            // with the name yields Null.
            var properties = obj.GetType().GetProperties();
            foreach (var pro in properties)
            {
                if (pro.Name == proName)
                {
                    return GetFieldFlag(pro);
                }
            }

            return JsonFieldTypes.Null;
        }

        /// <summary>
        /// 获取需要从哪个Json载入的Flag 
        /// </summary>
        /// <param name="pro"></param>
        /// <returns></returns>
        public static JsonFieldTypes GetFieldFlag(PropertyInfo pro)
        {
            // Inherited attributes are ignored. Although several may be attached, only the first
            // element returned is read.
            var att = pro.GetCustomAttributes(typeof(JsonFieldAttribute), false);
            if (att.Length > 0)
            {
                return (att[0] as JsonFieldAttribute).FieldTypeName;
            }
            return JsonFieldTypes.Null;
        }
    }

}
