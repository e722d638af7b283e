/*
 * Provides an attribute that pairs a field name with an int, bool or string condition value, plus
 * static converters that turn Unity Vector2, Vector3, Vector4, Color and Quaternion values into
 * "|"-separated text and back. Each Serilize method casts a boxed value and joins its components.
 * Each Dserialize method fills components from the parts returned by JsonUtil.StringToStringArray,
 * but only when the part count is exactly right; otherwise it returns a fixed default value.
 */
using System;
using UnityEngine;

namespace SelveVia
{
    /// <summary>
    /// Only one of these attributes may be placed on a field or property. Each constructor sets
    /// FieldName and exactly one condition member, so the other two keep their defaults of 0, false
    /// and null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class ActConditionDrawAttribute : Attribute
    {
        public string FieldName;
        public int IntCondition;
        public bool boolCondition;
        public string strCondition;

        public ActConditionDrawAttribute(string filedName, int condition)
        {
            FieldName = filedName;
            IntCondition = condition;
        }
        
        public ActConditionDrawAttribute(string filedName, bool condition)
        {
            FieldName = filedName;
            boolCondition = condition;
        }
        
        public ActConditionDrawAttribute(string filedName, string condition)
        {
            FieldName = filedName;
            strCondition = condition;
        }
    }
    public class Vector2Jason
    {
        /// <summary>
        /// The cast throws InvalidCastException for anything that is not a boxed Vector2. For
        /// example, (1.5, 2) becomes "1.5|2".
        /// </summary>
        public static string SerilizeVector2(object obj)
        {
            Vector2 v = (Vector2)obj;
            return v.x + "|" + v.y;
        }

        /// <summary>
        /// The components are set only when exactly two parts come back; any other count returns
        /// Vector2.zero rather than throwing. A part that is not a number makes float.Parse throw.
        /// </summary>
        public static object DserializeVector2(string str)
        {
            string[] vec = JsonUtil.StringToStringArray(str);
            Vector2 temp = Vector2.zero;
            if (vec.Length == 2)
            {
                temp.x = float.Parse(vec[0]);
                temp.y = float.Parse(vec[1]);
            }
            return temp;
        }
    }

    public class Vector3Jason
    {
        public static string SerilizeVector3(object obj)
        {
            Vector3 v = (Vector3)obj;
            return v.x + "|" + v.y + "|" + v.z;
        }

        public static object DserializeVector3(string str)
        {
            // Exactly three parts are needed; otherwise the result stays Vector3.zero.
            string[] vec = JsonUtil.StringToStringArray(str);
            Vector3 temp = Vector3.zero;
            if (vec.Length == 3)
            {
                temp.x = float.Parse(vec[0]);
                temp.y = float.Parse(vec[1]);
                temp.z = float.Parse(vec[2]);
            }
            return temp;
        }
    }

    public class Vector4Jason
    {
        public static string SerilizeVector4(object obj)
        {
            Vector4 v = (Vector4)obj;
            return v.x + "|" + v.y + "|" + v.z + "|" + v.w;
        }

        public static object DserializeVector4(string str)
        {
            string[] vec = JsonUtil.StringToStringArray(str);
            // Exactly four parts are needed; otherwise the result stays Vector4.zero.
            Vector4 temp = Vector4.zero;
            if (vec.Length == 4)
            {
                temp.x = float.Parse(vec[0]);
                temp.y = float.Parse(vec[1]);
                temp.z = float.Parse(vec[2]);
                temp.w = float.Parse(vec[3]);
            }
            return temp;
        }
    }

    public class ColorJason
    {
        public static string SerilizeColor(object obj)
        {
            Color c = (Color)obj;
            return c.r + "|" + c.g + "|" + c.b + "|" + c.a;
        }

        public static object DserializeColor(string str)
        {
            string[] col = JsonUtil.StringToStringArray(str);
            // The fallback is Color.black, which has an alpha of 1, not a fully zero colour.
            Color temp = Color.black;
            if (col.Length == 4)
            {
                temp.r = float.Parse(col[0]);
                temp.g = float.Parse(col[1]);
                temp.b = float.Parse(col[2]);
                temp.a = float.Parse(col[3]);
            }
            return temp;
        }
    }

    public class QuaternionJason
    {
        public static string SerilizeQuaternion(object obj)
        {
            Quaternion q = (Quaternion)obj;

            // The order is w first, then x, y and z. DserializeQuaternion reads in that same
            // order, so changing only one of the two methods would swap components.
            return q.w + "|" + q.x + "|" + q.y + "|" + q.z;
        }

        public static object DserializeQuaternion(string str)
        {
            string[] vec = JsonUtil.StringToStringArray(str);
            // A wrong part count yields Quaternion.identity rather than an all-zero quaternion.
            Quaternion temp = Quaternion.identity;
            if (vec.Length == 4)
            {
                temp.w = float.Parse(vec[0]);
                temp.x = float.Parse(vec[1]);
                temp.y = float.Parse(vec[2]);
                temp.z = float.Parse(vec[3]);
            }
            return temp;
        }
    }
}
