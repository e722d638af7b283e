using System;
using fastJSON;
using UnityEngine;

namespace SelveVia
{
    /// <summary>
    /// Sets fastJSON up for the act files: engine value types are written as "a|b|c" strings by the
    /// *Jason converters in BaseType.
    /// </summary>
    public static class JsonUtil
    {
        private const char Separator = '|';

        public static void InitJson()
        {
            JSON.RegisterCustomType(typeof(Vector2), Vector2Jason.SerilizeVector2, Vector2Jason.DserializeVector2);
            JSON.RegisterCustomType(typeof(Vector3), Vector3Jason.SerilizeVector3, Vector3Jason.DserializeVector3);
            JSON.RegisterCustomType(typeof(Vector4), Vector4Jason.SerilizeVector4, Vector4Jason.DserializeVector4);
            JSON.RegisterCustomType(typeof(Color), ColorJason.SerilizeColor, ColorJason.DserializeColor);
            JSON.RegisterCustomType(typeof(Quaternion), QuaternionJason.SerilizeQuaternion, QuaternionJason.DserializeQuaternion);
        }

        /// <summary>
        /// Splits on '|'; null or empty gives an empty array.
        /// </summary>
        public static string[] StringToStringArray(string str)
        {
            if (string.IsNullOrEmpty(str))
                return Array.Empty<string>();
            return str.Split(Separator);
        }
    }
}
