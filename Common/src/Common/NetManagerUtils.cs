/*
 * Turns socket actions into string messages posted through AMessageEvent under fixed codes:
 * connect carries the URL, disconnect an empty string, and Emit a JSON MsgSocketResponse holding
 * type and data.
 */
using System;
using UnityEngine;
using Cinemachine;
using Common.Config;
using Newtonsoft.Json;
using Object = System.Object;

namespace Common
{
    /// <summary>
    /// 网络请求工具类
    /// </summary>
    public class NetManagerUtils
    {
        public static void ConnectSocket(string url)
        {
            AMessageEvent.DoMessageStr(-700001, url);
        }

        public static void DisConnectSocket()
        {
            AMessageEvent.DoMessageStr(-700002, "");
        }

        public static void Emit(string type, object data)
        {
            var obj = new MsgSocketResponse()
            {
                type = type,
                data = data
            };
            // The payload is serialized with Newtonsoft.Json, so data must be serializable by it.
            var str = JsonConvert.SerializeObject(obj
            );
            AMessageEvent.DoMessageStr(-700003, str); 
        }
    }
}
