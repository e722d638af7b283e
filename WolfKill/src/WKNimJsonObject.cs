/*
 * Base for self-typed JSON objects, where T is the subclass. Serialize sends the runtime object
 * through WKJsonParser and honors IgnoreDefauleValue. Static Deserialize returns a T, or default
 * for empty or unparsable input. The JsonIgnore members stay out of the output.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using NimUtility;

    public class WKNimJsonObject<T> : IJsonObject where T : WKNimJsonObject<T>
    {
        /// <summary>
        /// 序列化当前对象
        /// </summary>
        /// <returns></returns>
        public virtual string Serialize()
        {
            // Passes the runtime instance, so the members of the subclass are serialized, with
            // defaults skipped when IgnoreDefauleValue is true.
            return WKJsonParser.Serialize(this, IgnoreDefauleValue);
        }

        /// <summary>
        /// 返回带格式的序列化json
        /// </summary>
        /// <returns></returns>
        public virtual string SerializeWithIndented()
        {
            return WKJsonParser.SerializeWithIndented(this);
        }

        /// <summary>
        /// 反序列化为当前对象
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static T Deserialize(string json)
        {
            if (string.IsNullOrEmpty(json))
                return default(T);
            try
            {
                // WKJsonParser.Deserialize already catches parse errors and returns default. This
                // catch only adds a second guard.
                return WKJsonParser.Deserialize<T>(json);
            }
            catch (Exception)
            {
                return default(T);
            }
        }
        /// <summary>
        /// 序列化时候是否忽略默认值
        /// </summary>
        [JsonIgnore]
        protected virtual bool IgnoreDefauleValue { get; set; }


        /// <summary>
        /// 对象的JSON数据
        /// </summary>
        [JsonIgnore]
        public string JSON { get; set; }
    }
