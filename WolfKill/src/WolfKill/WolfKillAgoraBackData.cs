/*
 * Holds a flat set of values that Newtonsoft.Json fills from a JSON object. Each property is tied
 * to its key by a JsonProperty attribute, so a property can be renamed in C# without changing
 * parsing, but changing the attribute string breaks it. Keys missing from the JSON leave their
 * property at its default: 0 for ints and null for strings. The class has no logic of its own.
 */
using UnityEngine;
using Newtonsoft.Json;
namespace WolfKill
{
    public class WolfKillAgoraBackData
    {

        /// <summary>
        /// The property is typed int: a JSON number or a numeric string parses, but other text
        /// makes deserialization throw.
        /// </summary>
        [JsonProperty("code")]
        public int code
        {
            get;
            set;
        }
        [JsonProperty("extend")]
        public string extend
        {
            get;
            set;
        }
        [JsonProperty("result")]
        public string result
        {
            get;
            set;
        }
        [JsonProperty("path")]
        public string path
        {
            get;
            set;
        }
        [JsonProperty("message")]
        public string message
        {
            get;
            set;
        }
        [JsonProperty("url")]
        public string url
        {
            get;
            set;
        }
        [JsonProperty("fileExtension")]
        public string fileExtension
        {
            get;
            set;
        }
        /// <summary>
        /// fileSize is a string, unlike height and width, so a reader that needs a number must
        /// parse it.
        /// </summary>
        [JsonProperty("fileSize")]
        public string fileSize
        {
            get;
            set;
        }
        /// <summary>
        /// height and width default to 0 when absent, which cannot be told apart from a real zero.
        /// </summary>
        [JsonProperty("height")]
        public int height
        {
            get;
            set;
        }
        [JsonProperty("width")]
        public int width
        {
            get;
            set;
        }
        [JsonProperty("md5")]
        public string md5
        {
            get;
            set;
        }
        [JsonProperty("mediaType")]
        public string mediaType
        {
            get;
            set;
        }
        [JsonProperty("pos")]
        public string pos
        {
            get;
            set;
        }
        [JsonProperty("icon")]
        public string icon
        {
            get;
            set;
        }
        /// <summary>
        /// tag, auth and newUser are ints, so JSON booleans or text in these keys fail to parse.
        /// </summary>
        [JsonProperty("tag")]
        public int tag
        {
            get;
            set;
        }
        [JsonProperty("auth")]
        public int auth
        {
            get;
            set;
        }
        [JsonProperty("newUser")]
        public int newUser
        {
            get;
            set;
        }
        /// <summary>
        /// The device and client keys use snake_case while the others use camelCase; the attribute,
        /// not the property name, holds the spelling that is looked up.
        /// </summary>
        [JsonProperty("device_num")]
        public string device_num
        {
            get;
            set;
        }
        [JsonProperty("device_type")]
        public string device_type
        {
            get;
            set;
        }
        [JsonProperty("device_model")]
        public string device_model
        {
            get;
            set;
        }
        [JsonProperty("device_version")]
        public string device_version
        {
            get;
            set;
        }
        [JsonProperty("client_mac")]
        public string client_mac
        {
            get;
            set;
        }
        [JsonProperty("money")]
        public string money
        {
            get;
            set;
        }
        [JsonProperty("subType")]
        public int subType
        {
            get;
            set;
        }
        /// <summary>
        /// uid is a 32-bit int, so a JSON value above int.MaxValue makes deserialization throw
        /// instead of wrapping.
        /// </summary>
        [JsonProperty("uid")]
        public int uid
        {
            get;
            set;
        }
        [JsonProperty("channelName")]
        public string channelName
        {
            get;
            set;
        }
        /// <summary>
        /// elapsed is also an int, with the same parsing rules as code.
        /// </summary>
        [JsonProperty("elapsed")]
        public int elapsed
        {
            get;
            set;
        }
    }
}
