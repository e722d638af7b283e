/*
 * Fetches each player's avatar (dress-up) data over HTTP, caches it per user id and announces
 * every result through the "AvatarDataLoad" event, falling back to built-in JSON when a fetch
 * fails. Single-user requests go through GetAvatarData: OneByOne mode feeds a queue that
 * RequestNext drains one request at a time, with retries in HandleRequestFailure; Together mode
 * sends an independent request per call. Seat-player update messages collect user ids that a
 * repeating timer turns into one batched request through GetAvatarUrl and GetAvatarDataAll. A
 * player's sex is derived once from the first good response and reused, and it is persisted in
 * PlayerPrefs for the local user. Every dispatched load also runs CheckAvatarResComplete, which
 * queues downloads for missing outfit prefabs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Common.Config;
using Newtonsoft.Json.Linq;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;
using Newtonsoft.Json;
using String = System.String;

namespace WolfKill
{
    
    /// <summary>
    /// Chooses how GetAvatarData fetches one user: OneByOne goes through the shared retrying queue,
    /// and Together sends an immediate standalone request with no retry.
    /// </summary>
    public enum AvatarDataLoadMode
    {
        OneByOne,    // 一个一个的请求，单个配置失败不影响其他的
        Together,     // 一起发送请求，内部失败可以用默认配置
    }
    /// <summary>
    /// Singleton module that owns the avatar cache, the request queue and the sex cache for all
    /// players seen in this session.
    /// </summary>
    public class AvatarNetMod : ModuleBase<AvatarNetMod>
    {
        /// <summary>
        /// Full fallback response in the same PlayerDataSC shape as a server reply, with data.sex
        /// set to 1. GetDefaultData and GetDefaultJson hand it out in place of real data.
        /// </summary>
        public const String defaultMAvatar = @"{
  ""code"": 0,
  ""message"": ""请求成功"",
  ""data"": {
    ""sex"": 1,
    ""scene"": 1,
    ""manAvatarTabsList"": [
      {
        ""avatarTabsSn"": 1001,
        ""avatarPartSn"": 110100014,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1002,
        ""avatarPartSn"": 310200124,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1003,
        ""avatarPartSn"": 310300104,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2001,
        ""avatarPartSn"": 120100004,
        ""colorID"": 192,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2006,
        ""avatarPartSn"": 120600002,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2007,
        ""avatarPartSn"": 120700001,
        ""colorID"": 701,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2008,
        ""avatarPartSn"": 120800001,
        ""colorID"": 801,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2009,
        ""avatarPartSn"": 120900001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2010,
        ""avatarPartSn"": 121000001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2011,
        ""avatarPartSn"": 121100001,
        ""colorID"": 801,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2012,
        ""avatarPartSn"": 121200001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2013,
        ""avatarPartSn"": 121300001,
        ""colorID"": 1301,
        ""type"": 1
      }
    ],
    ""womanAvatarTabsList"": [
      {
        ""avatarTabsSn"": 1001,
        ""avatarPartSn"": 210100038,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1002,
        ""avatarPartSn"": 210200022,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1003,
        ""avatarPartSn"": 210300011,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2001,
        ""avatarPartSn"": 220100012,
        ""colorID"": 192,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2007,
        ""avatarPartSn"": 220700001,
        ""colorID"": 701,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2008,
        ""avatarPartSn"": 220800001,
        ""colorID"": 800,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2009,
        ""avatarPartSn"": 220900000,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2010,
        ""avatarPartSn"": 221000001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2011,
        ""avatarPartSn"": 221100001,
        ""colorID"": 810,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2012,
        ""avatarPartSn"": 221200000,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2013,
        ""avatarPartSn"": 221300000,
        ""colorID"": 1301,
        ""type"": 1
      }
    ],
    ""manDefaultAvatarList"": [
      {
        ""avatarTabsSn"": 1001,
        ""avatarPartSn"": 110100014,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1002,
        ""avatarPartSn"": 110200040,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1003,
        ""avatarPartSn"": 110300020,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2001,
        ""avatarPartSn"": 120100004,
        ""colorID"": 192,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2007,
        ""avatarPartSn"": 120700001,
        ""colorID"": 701,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2008,
        ""avatarPartSn"": 120800001,
        ""colorID"": 801,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2009,
        ""avatarPartSn"": 120900001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2010,
        ""avatarPartSn"": 121000001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2011,
        ""avatarPartSn"": 121100001,
        ""colorID"": 801,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2012,
        ""avatarPartSn"": 121200001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2013,
        ""avatarPartSn"": 121300001,
        ""colorID"": 1301,
        ""type"": 1
      }
    ],
    ""womanDefaultAvatarList"": [
      {
        ""avatarTabsSn"": 1001,
        ""avatarPartSn"": 210100038,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1002,
        ""avatarPartSn"": 210200022,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1003,
        ""avatarPartSn"": 210300011,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2001,
        ""avatarPartSn"": 220100012,
        ""colorID"": 192,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2007,
        ""avatarPartSn"": 220700001,
        ""colorID"": 701,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2008,
        ""avatarPartSn"": 220800001,
        ""colorID"": 800,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2009,
        ""avatarPartSn"": 220900000,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2010,
        ""avatarPartSn"": 221000001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2011,
        ""avatarPartSn"": 221100001,
        ""colorID"": 810,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2012,
        ""avatarPartSn"": 221200000,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2013,
        ""avatarPartSn"": 221300000,
        ""colorID"": 1301,
        ""type"": 1
      }
    ],
    ""purchasedList"": [
      {
        ""avatarPartSn"": 110100014,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 110200040,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 110300020,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 120100004,
        ""colorID"": 192,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 120600002,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 120700001,
        ""colorID"": 701,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 120800001,
        ""colorID"": 801,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 120900001,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 121000001,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 121100001,
        ""colorID"": 801,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 121200001,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 121300001,
        ""colorID"": 1301,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 210100038,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 210200022,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 210300011,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 220100012,
        ""colorID"": 192,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 220700001,
        ""colorID"": 701,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 220800001,
        ""colorID"": 800,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 220900000,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 221000001,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 221100001,
        ""colorID"": 810,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 221200000,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 221300000,
        ""colorID"": 1301,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 310100127,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 310200124,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 310300104,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 410100132,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 410100132,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 410300107,
        ""colorID"": 0,
        ""count"": 1
      }
    ],
    ""purchasedSceneList"": [
      {
        ""sceneSn"": 1
      }
    ],
    ""manMatchingList"": [],
    ""womanMatchingList"": [],
    ""receiveList"": [
      {
        ""giverId"": 9159625,
        ""avatarPartSn"": 410300115,
        ""colorID"": 0,
        ""count"": 3,
        ""iconUrl"": ""https://avatar.example/data/avatar/009/15/96/25_avatar_middle.jpg?random\u003d20241114\u0026x-oss-process\u003dimage/resize,m_fill,h_120,w_120""
      }
    ]
  }
}";
        /// <summary>
        /// Female counterpart of defaultMAvatar, with data.sex set to 2. It is chosen when the
        /// known sex is 2 in GetDefaultData, or when the sex is anything other than 1 in
        /// GetDefaultJson.
        /// </summary>
        public const String defaultWAvatar = @"{
  ""code"": 0,
  ""message"": ""请求成功"",
  ""data"": {
    ""sex"": 2,
    ""scene"": 1,
    ""manAvatarTabsList"": [
      {
        ""avatarTabsSn"": 1001,
        ""avatarPartSn"": 310100127,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1002,
        ""avatarPartSn"": 110200040,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1003,
        ""avatarPartSn"": 110300020,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2001,
        ""avatarPartSn"": 120100004,
        ""colorID"": 192,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2006,
        ""avatarPartSn"": 120600002,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2007,
        ""avatarPartSn"": 120700001,
        ""colorID"": 701,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2008,
        ""avatarPartSn"": 120800001,
        ""colorID"": 801,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2009,
        ""avatarPartSn"": 120900001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2010,
        ""avatarPartSn"": 121000001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2011,
        ""avatarPartSn"": 121100001,
        ""colorID"": 801,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2012,
        ""avatarPartSn"": 121200001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2013,
        ""avatarPartSn"": 121300001,
        ""colorID"": 1301,
        ""type"": 1
      }
    ],
    ""womanAvatarTabsList"": [
      {
        ""avatarTabsSn"": 1001,
        ""avatarPartSn"": 210100038,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1002,
        ""avatarPartSn"": 210200022,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1003,
        ""avatarPartSn"": 210300011,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2001,
        ""avatarPartSn"": 220100012,
        ""colorID"": 192,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2007,
        ""avatarPartSn"": 220700001,
        ""colorID"": 701,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2008,
        ""avatarPartSn"": 220800001,
        ""colorID"": 800,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2009,
        ""avatarPartSn"": 220900000,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2010,
        ""avatarPartSn"": 221000001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2011,
        ""avatarPartSn"": 221100001,
        ""colorID"": 810,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2012,
        ""avatarPartSn"": 221200000,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2013,
        ""avatarPartSn"": 221300000,
        ""colorID"": 1301,
        ""type"": 1
      }
    ],
    ""manDefaultAvatarList"": [
      {
        ""avatarTabsSn"": 1001,
        ""avatarPartSn"": 110100014,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1002,
        ""avatarPartSn"": 110200040,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1003,
        ""avatarPartSn"": 110300020,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2001,
        ""avatarPartSn"": 120100004,
        ""colorID"": 192,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2007,
        ""avatarPartSn"": 120700001,
        ""colorID"": 701,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2008,
        ""avatarPartSn"": 120800001,
        ""colorID"": 801,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2009,
        ""avatarPartSn"": 120900001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2010,
        ""avatarPartSn"": 121000001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2011,
        ""avatarPartSn"": 121100001,
        ""colorID"": 801,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2012,
        ""avatarPartSn"": 121200001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2013,
        ""avatarPartSn"": 121300001,
        ""colorID"": 1301,
        ""type"": 1
      }
    ],
    ""womanDefaultAvatarList"": [
      {
        ""avatarTabsSn"": 1001,
        ""avatarPartSn"": 210100038,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1002,
        ""avatarPartSn"": 210200022,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 1003,
        ""avatarPartSn"": 210300011,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2001,
        ""avatarPartSn"": 220100012,
        ""colorID"": 192,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2007,
        ""avatarPartSn"": 220700001,
        ""colorID"": 701,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2008,
        ""avatarPartSn"": 220800001,
        ""colorID"": 800,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2009,
        ""avatarPartSn"": 220900000,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2010,
        ""avatarPartSn"": 221000001,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2011,
        ""avatarPartSn"": 221100001,
        ""colorID"": 810,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2012,
        ""avatarPartSn"": 221200000,
        ""colorID"": 0,
        ""type"": 1
      },
      {
        ""avatarTabsSn"": 2013,
        ""avatarPartSn"": 221300000,
        ""colorID"": 1301,
        ""type"": 1
      }
    ],
    ""purchasedList"": [
      {
        ""avatarPartSn"": 110100014,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 110200040,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 110300020,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 120100004,
        ""colorID"": 192,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 120600002,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 120700001,
        ""colorID"": 701,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 120800001,
        ""colorID"": 801,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 120900001,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 121000001,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 121100001,
        ""colorID"": 801,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 121200001,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 121300001,
        ""colorID"": 1301,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 210100038,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 210200022,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 210300011,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 220100012,
        ""colorID"": 192,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 220700001,
        ""colorID"": 701,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 220800001,
        ""colorID"": 800,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 220900000,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 221000001,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 221100001,
        ""colorID"": 810,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 221200000,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 221300000,
        ""colorID"": 1301,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 310100127,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 410100132,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 410100132,
        ""colorID"": 0,
        ""count"": 1
      },
      {
        ""avatarPartSn"": 410300107,
        ""colorID"": 0,
        ""count"": 1
      }
    ],
    ""purchasedSceneList"": [
      {
        ""sceneSn"": 1
      }
    ],
    ""manMatchingList"": [],
    ""womanMatchingList"": [],
    ""receiveList"": [
      {
        ""giverId"": 9159625,
        ""avatarPartSn"": 410300115,
        ""colorID"": 0,
        ""count"": 3,
        ""iconUrl"": ""https://avatar.example/data/avatar/009/15/96/25_avatar_middle.jpg?random\u003d20241114\u0026x-oss-process\u003dimage/resize,m_fill,h_120,w_120""
      }
    ]
  }
}";
        /// <summary>
        /// Last successfully parsed data per user id. Only real responses are stored here. Default
        /// data built by GetDefaultData is never added, so a later request still goes to the
        /// server.
        /// </summary>
        Dictionary<int, AvatarNetData> m_playerAvatarDic = new Dictionary<int, AvatarNetData>();
        /// <summary>
        /// Pending user ids for OneByOne mode. The head stays in the queue while its request is in
        /// flight (Peek, then Dequeue after the response), so the duplicate check in
        /// GetAvatarDataOneByOne also covers the request in progress.
        /// </summary>
        private Queue<int> m_requestQueue = new Queue<int>();
        /// <summary>
        /// Failure count per user id. An entry is removed after a success or when
        /// HandleRequestFailure gives up, so each new round of failures starts from zero.
        /// </summary>
        private Dictionary<int, int> m_requestRetryCount = new Dictionary<int, int>();
        /// <summary>
        /// True while a RequestNext chain is running. It keeps GetAvatarDataOneByOne from starting
        /// a second chain on the same queue.
        /// </summary>
        private bool m_isLoading = false;
        /// <summary>
        /// With 1, a user gets at most two attempts per round: the first failure re-queues the
        /// user, and the second gives up.
        /// </summary>
        private const int MaxRetries = 1;
        
        /// <summary>
        /// Derived sex (1 or 2) for users other than the local one; the local user's sex is kept in
        /// PlayerPrefs. Dispose does not clear this map, so derived sexes survive a Dispose/Init
        /// cycle.
        /// </summary>
        Dictionary<int, int> m_sexDic = new Dictionary<int, int>();

        /// <summary>
        /// Web request component that only tempFunc uses in this class.
        /// </summary>
        TW_WebRequest m_WebReq;
        /// <summary>
        /// Repeating timer that flushes mReqAvatarIdLst into a batched request.
        /// </summary>
        private GmTimer mReqAvaTimer;
        public override void Init()
        {
            // 豪华版去掉查看资料中的装扮信息
            if ( WolfKillGame.Instance.IsLuxury ) return;
            
            // Returning before base.Init means no listener, timer or event is registered when
            // IsLuxury is set. Dispose makes the same check, so the two stay symmetric.
            base.Init();

            // Reuses the TW_WebRequest on an existing "WebUpdate" object. Otherwise it creates a
            // persistent object that survives scene loads and carries a new component.
            GameObject updateObj = GameObject.Find("WebUpdate");
            if (updateObj == null)
            {
                updateObj = new GameObject();
                updateObj.name = "WebAvatarNet";
                updateObj.transform.parent = null;
                UnityEngine.Object.DontDestroyOnLoad(updateObj);
                m_WebReq = updateObj.AddComponent<TW_WebRequest>();
            }
            else
            {
                m_WebReq = updateObj.GetComponent<TW_WebRequest>();
            }
            
            // Seat-player avatar update messages are collected here and fetched later in batches
            // by OnReqAvatarInfo.
            MsgHandler.RegisterListener(MsgId.ScwwavatarUpdate, OnScwwavatarUpdate);


            // Removes any timer left from an earlier Init, so a repeated Init does not leave two
            // timers firing OnReqAvatarInfo.
            if (mReqAvaTimer != null)
                TimerManager.Instance.RemoveTimer(mReqAvaTimer);
            // Every 0.33 seconds, OnReqAvatarInfo sends whatever ids arrived since the last tick
            // as one batched request.
            mReqAvaTimer = TimerManager.Instance.CreateTimer(TimerType.DELAY, true, 0.33f, OnReqAvatarInfo);
            // Every dispatched load, including this module's own dispatches and cache hits, runs
            // CheckAvatarResComplete so missing prefabs start downloading.
            LE_Single<LE_Event_Mgr>.Get().AddEvent("AvatarDataLoad", OnAvatarDataLoad);
            mReqAvatarIdLst.Clear();
        }
        public override void Dispose()
        {
            // 豪華版去掉查看資料中的裝扮資訊
            if ( WolfKillGame.Instance.IsLuxury ) return;
            
            // Clearing the queue also ends any RequestNext in flight: after its await it sees an
            // empty queue, clears m_isLoading and stops without dispatching.
            m_playerAvatarDic.Clear();
            m_requestQueue.Clear();
            m_requestRetryCount.Clear();
            
            MsgHandler.UnRegisterListener(MsgId.ScwwavatarUpdate, OnScwwavatarUpdate);
            if (mReqAvaTimer != null)
                TimerManager.Instance.RemoveTimer(mReqAvaTimer);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("AvatarDataLoad", OnAvatarDataLoad);
            mReqAvatarIdLst.Clear();
            base.Dispose();
        }
        /// <summary>
        /// Processes the head of m_requestQueue and then calls itself again, so at most one
        /// single-user request is in flight. The uid is peeked before the await and dequeued only
        /// after it. Each outcome ends in a further RequestNext call, and the chain stops only when
        /// the queue is empty. Failures are re-queued at the tail by HandleRequestFailure, so the
        /// other users are served before a retry.
        /// </summary>
        async void RequestNext(int timeOut)
        {
            // An empty queue ends the chain and lets the next GetAvatarDataOneByOne start a new
            // one.
            if (m_requestQueue.Count == 0)
            {
                m_isLoading = false;
                return;
            }

            int uid = m_requestQueue.Peek();
            string json = await HttpRequestUtil.POSTAsync( $"{LE_COMMON_API.getPlayerDataUrl}?toUserId={uid}", string.Empty);
            // The queue can be emptied during the await (for example by Dispose); the response is
            // then dropped without dispatching anything.
            if (m_requestQueue.Count == 0)
            {
                m_isLoading = false;
                return;
            }
            int dequeUid = m_requestQueue.Dequeue();
            // An empty response counts as one failed attempt. The call happens outside the try, so
            // the finally below does not also run and the chain continues exactly once.
            if (string.IsNullOrEmpty(json))
            {
                HandleRequestFailure(uid);
                RequestNext(timeOut);
                return;
            }

            try
            {
                PlayerDataSC data = DressDataBase<PlayerDataSC>.FromJson(json);
                // Any nonzero code is a failure, handled the same way as an empty response.
                if (data.code == 0) 
                {
                    // A sex already known, from PlayerPrefs for the local user or from m_sexDic
                    // for others, takes priority over the sex in this response. It is derived only
                    // while the stored value is still 0.
                    int defaultSex = GetDefaultSex(dequeUid);
                    if (defaultSex == 0)
                    {
                        
                        int playerSex = AvatarManager.GetSex(data);
                        m_sexDic[dequeUid] = playerSex;
                        // Only the local user's sex is persisted, so it is known in the next
                        // session before any response arrives.
                        if (Selrevio.Const.Store.userData.uid == dequeUid)
                        {
                            PlayerPrefs.SetInt("AvatarNetDataSex", playerSex);
                        }
                        defaultSex = playerSex;
                    }
                    // Data keeps the raw response text. CheckAvatarResComplete parses it again
                    // later, when it is needed.
                    var avatarNetData = new AvatarNetData { Uid = dequeUid, Data = json, IsDefault = false, Sex = defaultSex };
                    m_playerAvatarDic[dequeUid] = avatarNetData;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AvatarDataLoad", avatarNetData);
                    // A success clears the failure count, so a later failure for this user starts
                    // a fresh round of retries.
                    if (m_requestRetryCount.ContainsKey(dequeUid))
                    {
                        m_requestRetryCount.Remove(dequeUid);
                    }
                }
                else
                {
                    HandleRequestFailure(uid);
                }
            }
            catch (Exception ex)
            {
                Debugger.LogError($"Error fetching avatar net data for UID {uid}: {ex.Message}");
                HandleRequestFailure(uid);
            }
            finally
            {
                // Runs after success, failure and exceptions alike, so one bad response never
                // stalls the queue.
                RequestNext(timeOut);
            }
        }

        /// <summary>
        /// Variant of RequestNext that goes through m_WebReq's callback-based WebGet instead of
        /// awaiting. It expects uid to be at the head of m_requestQueue, because a non-empty
        /// response dequeues the head.
        /// </summary>
        void tempFunc(int timeOut, int uid)
        {
            string url = string.Format($"{LE_COMMON_API.getPlayerDataUrl}?toUserId={uid}");
            m_WebReq.WebGet(url, (json) =>
            {
                // Logs the raw response text at error level before any checks.
                Debugger.LogError(json);
                // An empty response is reported through DaDian and nothing is dequeued. The
                // RequestNext that follows therefore peeks and requests the same head uid again,
                // and no retry count is kept for it.
                if (string.IsNullOrEmpty(json))
                {
                    // 请求失败时输出Aloj日志
                    DaDianSystem.DaDian(new { opName = "AvatarNetMod.RequestNext", opResult = url ?? "" }, "wolf_game", "wolf_game");
                    RequestNext(timeOut);
                    return;
                }
                // From here on the logic matches RequestNext: derive or reuse the sex, cache,
                // dispatch, clear the retry count, and on any failure or exception go to
                // HandleRequestFailure.
                int dequeUid = m_requestQueue.Dequeue();
                try
                {
                    PlayerDataSC data = DressDataBase<PlayerDataSC>.FromJson (json);
                    if (data.code == 0)
                    {
                        int defaultSex = GetDefaultSex(dequeUid);
                        if (defaultSex == 0)
                        {
                        
                            int playerSex = AvatarManager.GetSex(data);
                            m_sexDic[dequeUid] = playerSex;
                            if (Selrevio.Const.Store.userData.uid == dequeUid)
                            {
                                PlayerPrefs.SetInt("AvatarNetDataSex", playerSex);
                            }
                            defaultSex = playerSex;
                        }
                        var avatarNetData = new AvatarNetData
                        {
                            Uid = dequeUid, Data = json, IsDefault = false, Sex = defaultSex
                        };
                        m_playerAvatarDic[dequeUid] = avatarNetData;
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AvatarDataLoad", avatarNetData);
                        if (m_requestRetryCount.ContainsKey(dequeUid))
                        {
                            m_requestRetryCount.Remove(dequeUid);
                        }
                    }
                    else
                    {
                        HandleRequestFailure(uid);
                    }
                }
                catch (Exception ex)
                {
                    Debugger.LogError($"Error fetching avatar net data for UID {uid}: {ex.Message}");
                    HandleRequestFailure(uid);
                }
                finally
                {
                    // Passes control back to the awaiting RequestNext loop for the rest of the
                    // queue.
                    RequestNext(timeOut);
                }
            }, timeOut);
        }
        /// <summary>
        /// Counts one failed attempt for uid and either re-queues it or gives up. The caller has
        /// already dequeued uid, so re-queuing places it behind the other pending users.
        /// </summary>
        void HandleRequestFailure(int uid)
        {
            // TryAdd leaves an existing count alone, so the increment below gives 1 on the first
            // failure and 2 on the second.
            m_requestRetryCount.TryAdd(uid, 0);
            m_requestRetryCount[uid]++;

            // Example with MaxRetries = 1: the first failure makes the count 1, which is ≤ 1, so
            // uid is queued again. The second failure makes it 2, which goes to the give-up
            // branch.
            if (m_requestRetryCount[uid] <= MaxRetries)
            {
                // Re-add to the end of the queue for retry
                m_requestQueue.Enqueue(uid);
            }
            else
            {
                // On giving up, listeners still receive an "AvatarDataLoad". It carries the cached
                // entry if one exists, otherwise the built-in defaults. "AvatarDataLoadFailed"
                // then carries the bare uid.
                Debugger.LogError($"Max retries reached for UID {uid}. Giving up.");
                // Clean up the retry count and notify of failure
                m_requestRetryCount.Remove(uid);
                var avatarNetData = GetDefaultData(uid);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AvatarDataLoad", avatarNetData);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AvatarDataLoadFailed", uid);
            }
        }

        /// <summary>
        /// Builds the batch URL by appending the selected ids, comma-separated, to
        /// getPlayerDataArrUrl. An id is selected if it is not cached, or always when isFresh is
        /// true. Example: ids [5, 7] with 7 cached and isFresh false give the base URL followed by
        /// "5". With isFresh true they give base + "5,7". Duplicate ids in uidLst are appended
        /// twice.
        /// </summary>
        string GetAvatarUrl(List<int> uidLst, bool isFresh)
        {
            List<int> reqLst = new List<int>();
            foreach (var uid in uidLst)
            {
                if (!m_playerAvatarDic.ContainsKey(uid))
                {
                    reqLst.Add(uid);
                }
                else
                {
                    if (isFresh)
                    {
                        reqLst.Add(uid);
                    }
                }
            }
            
            
            // A null base URL becomes "". If no id is selected, the result is just the base URL.
            string url = LE_COMMON_API.getPlayerDataArrUrl ?? "";
            for (int i = 0; i < reqLst.Count; i++)
            {
                url += reqLst[i].ToString();
                url += ",";
            }
            // Removes the comma after the last id. TrimEnd strips every trailing comma, including
            // any the base URL itself might end with.
            url = url.TrimEnd(',');
            
            return url;
        }
        /// <summary>
        /// Fetches several users in one POST and caches and dispatches each returned entry. It is
        /// async void and runs synchronously up to the await, so the URL is built from uidLst
        /// before the caller continues. That is why OnReqAvatarInfo can clear the list right after
        /// calling. Users missing from the response get no event, and nothing here retries.
        /// </summary>
        public async void GetAvatarDataAll(List<int> uidLst, bool isFresh = true)
        {
            string json = await HttpRequestUtil.POSTAsync( GetAvatarUrl(uidLst, isFresh), string.Empty );
            // An empty response is dropped silently: no event, no retry and no failure notice.
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            try
            {
                PlayerDataArrSC dataLst = DressDataBase<PlayerDataArrSC>.FromJson (json);
                // The response is used only when it parsed, its code is 0 and it has a data list.
                // Otherwise the call ends without dispatching anything.
                if (dataLst != null && dataLst.code == 0 && dataLst.data != null)
                {
                    for (int i = 0; i < dataLst.data.Count; i++)
                    {
                        var tmpData = dataLst.data[i];
                        if (tmpData != null)
                        {
                            // As in the single-user path, a previously known sex wins and is
                            // derived only while it is still 0.
                            int defaultSex = GetDefaultSex(tmpData.userId);
                            if (defaultSex == 0)
                            {
                        
                                // The batch response carries homeData.sex. Only 1 maps to 1 and
                                // any other value maps to 2, for example 0 → 2, 1 → 1 and 2 → 2.
                                int playerSex = tmpData.homeData.sex == 1 ? 1 : 2;
                                m_sexDic[tmpData.userId] = playerSex;
                                if (Selrevio.Const.Store.userData.uid == tmpData.userId)
                                {
                                    PlayerPrefs.SetInt("AvatarNetDataSex", playerSex);
                                }
                                defaultSex = playerSex;
                            }
                            // Re-wraps this entry's homeData as a single-user PlayerDataSC. The
                            // cached Data then has the same shape as single-request responses, and
                            // CheckAvatarResComplete can parse all entries the same way.
                            string player = JsonUtility.ToJson(new PlayerDataSC
                            {
                                code = 0, message = "", data = tmpData.homeData
                            });
                            var avatarNetData = new AvatarNetData
                            {
                                Uid = tmpData.userId, Data = player, IsDefault = false, Sex = defaultSex
                            };
                            m_playerAvatarDic[tmpData.userId] = avatarNetData;
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AvatarDataLoad", avatarNetData);
                            if (m_requestRetryCount.ContainsKey(tmpData.userId))
                                m_requestRetryCount.Remove(tmpData.userId);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Entry point for one user. timeOut is passed on only in OneByOne mode; Together ignores
        /// it.
        /// </summary>
        public void GetAvatarData(int uid, bool isFresh = false, AvatarDataLoadMode loadMode = AvatarDataLoadMode.OneByOne, int timeOut = 5)
        {
            switch (loadMode)
            {
                case AvatarDataLoadMode.OneByOne:
                    GetAvatarDataOneByOne(uid, isFresh, timeOut);
                    break;
                case AvatarDataLoadMode.Together:
                    GetAvatarDataTogether(uid, isFresh);
                    break;
                default:
                    Debugger.LogError($"Error fetching avatar net data unknown loadMode {loadMode}");
                    break;
            }
        }
        /// <summary>
        /// Returns cached data at once unless isFresh is set. Otherwise it queues the user and
        /// starts the request chain if none is running. A uid of 0 or below is ignored without any
        /// event.
        /// </summary>
        private void GetAvatarDataOneByOne(int uid, bool isFresh, int timeOut)
        {
            if (uid <= 0) return;
            // A cache hit is dispatched synchronously, before this call returns.
            if (!isFresh && m_playerAvatarDic.TryGetValue(uid, out var avatarNetData))
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AvatarDataLoad", avatarNetData);
                return;
            }
            // Enqueue the request if it's not already in the queue
            if (m_requestQueue.Contains(uid))
            {
                return;
            }
            
            m_requestQueue.Enqueue(uid);
            // Start processing the queue if not already loading
            if (m_isLoading) return;
            m_isLoading = true;
            RequestNext(timeOut);
        }
        

        /// <summary>
        /// Sends a standalone request with no queue and no retries. Concurrent calls for the same
        /// uid each send their own request. Exactly one "AvatarDataLoad" is dispatched per
        /// completed callback, carrying either the fresh data or GetDefaultData's result.
        /// </summary>
        private void GetAvatarDataTogether(int uid, bool isFresh = false)
        {
            if (uid <= 0) return;
            if (!isFresh && m_playerAvatarDic.TryGetValue(uid, out var avatarNetData))
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AvatarDataLoad", avatarNetData);
                return;
            }

            HttpRequestUtil.AsyncGetByCommonThread( $"{LE_COMMON_API.getPlayerDataUrl}?toUserId={uid}", (json) =>
            {
                // Stays null only until one of the branches below assigns it, so the finally
                // always dispatches a value once the parse has been attempted.
                AvatarNetData avatarNetData = null;
                try
                {
                    PlayerDataSC data = DressDataBase<PlayerDataSC>.FromJson (json);
                    if (data.code == 0)
                    {
                        // The sex is derived the same way as in RequestNext: reuse a known value
                        // and derive only when it is 0.
                        int defaultSex = GetDefaultSex(uid);
                        if (defaultSex == 0)
                        {
                        
                            int playerSex = AvatarManager.GetSex(data);
                            m_sexDic[uid] = playerSex;
                            if (Selrevio.Const.Store.userData.uid == uid)
                            {
                                PlayerPrefs.SetInt("AvatarNetDataSex", playerSex);
                            }
                            defaultSex = playerSex;
                        }
                        
                        avatarNetData = new AvatarNetData
                        {
                            Uid = uid, Data = json, IsDefault = false, Sex = defaultSex
                        };
                        m_playerAvatarDic[uid] = avatarNetData;
                    }
                    else
                    {
                        // A nonzero code yields the cached entry if there is one, otherwise the
                        // built-in defaults. Neither is written back into the cache.
                        avatarNetData = GetDefaultData(uid);
                    }
                }
                catch (Exception ex)
                {
                    // An exception, including one from parsing a bad response, falls back in the
                    // same way as a nonzero code.
                    Debugger.LogError($"Error fetching avatar net data for UID {uid}: {ex.Message}");
                    avatarNetData = GetDefaultData(uid);
                }
                finally
                {
                    // Dispatching in finally means callers get one event on every path that
                    // reaches the callback.
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AvatarDataLoad", avatarNetData);
                }
            });
            
        }
        /// <summary>
        /// Returns the remembered sex, with 0 meaning unknown. The local user's value comes from
        /// PlayerPrefs key "AvatarNetDataSex"; other users' values come from m_sexDic, and
        /// TryGetValue leaves 0 when a user is absent.
        /// </summary>
        int GetDefaultSex(int uid)
        {
            int gender = 0;
            if (Selrevio.Const.Store.userData.uid == uid)
            {
                gender = PlayerPrefs.GetInt("AvatarNetDataSex", 0);
            }
            else
            {
                m_sexDic.TryGetValue(uid, out gender);
            }
            
            return gender;
        }
        /// <summary>
        /// Prefers the last real data cached for uid. Only when none exists does it build an
        /// uncached default entry marked IsDefault.
        /// </summary>
        AvatarNetData GetDefaultData(int uid)
        {
            if (!m_playerAvatarDic.TryGetValue(uid, out AvatarNetData avatarNetData))
            {
                int gender = GetDefaultSex(uid);
                // Unknown sex (0 or below) is treated as 1. Example: a first-time user gets gender
                // 0 → 1 → defaultMAvatar with Sex 1. A stored 2 gives defaultWAvatar. Any other
                // positive value also gets defaultMAvatar but keeps its own number in Sex.
                gender = gender <= 0 ? 1 : gender;
                avatarNetData = new AvatarNetData
                {
                    Uid = uid, Data = gender == 2 ? defaultWAvatar : defaultMAvatar, IsDefault = true, Sex = gender
                };
            }
            
            return avatarNetData;
        }

        /// <summary>
        /// Decides which JSON can be shown now. Default entries pass through unchanged. For real
        /// data, any changeable outfit part whose prefab is not on disk is queued for loading, and
        /// the sex-matched default JSON is returned meanwhile. Once the prefabs are present, a
        /// later call returns the real data.
        /// </summary>
        public void CheckAvatarResComplete(AvatarNetData avatarNetData, out string realJson)
        {
            if (avatarNetData.IsDefault)
            {
                realJson = avatarNetData.Data;
                return;
            }
            var playerData = DressDataBase<PlayerDataSC>.FromJson (avatarNetData.Data);
            // The tab list is chosen by the sex inside the parsed data, not by avatarNetData.Sex.
            // That value is used only to pick the fallback below.
            List<AvatarTabData> attireList = AvatarManager.GetSex(playerData) == 1? playerData.data.manAvatarTabsList :playerData.data.womanAvatarTabsList;
            List<string> prefabLst = new List<string>();
            foreach (var tmp in attireList)
            {
                var partConf = ConfAvatarParts.Get(tmp.avatarPartSn);
                // Part serials unknown to the config table are skipped rather than treated as
                // missing.
                if(partConf == null) continue;
                // Only the part's first cloth_type decides its tab, and only tabs with change_type
                // 1 are checked for files on disk.
                var tabConf = ConfAvatarTabs.Get(partConf.cloth_type[0]);
                bool isChange = tabConf.change_type == 1;
                if (isChange && !string.IsNullOrEmpty(partConf.prefab_name) && !ResourceManager.instance.IsAssetsOnDisk(partConf.prefab_name))
                {
                    prefabLst.Add(partConf.prefab_name);
                }
            }
            
            // One missing prefab is enough to swap the whole outfit for defaults rather than
            // showing a partial look.
            if (prefabLst.Count > 0)
            {
                foreach (var prefab in prefabLst)
                {
                    ResourceManager.instance.SetLoadAssets(prefab);
                }
                // Note the mapping: GetDefaultJson returns the male JSON only for sex 1. A Sex of
                // 0 or any other value gets defaultWAvatar, unlike GetDefaultData, which treats 0
                // as 1.
                realJson = GetDefaultJson(avatarNetData.Sex);
                
            }
            else
            {
                realJson = avatarNetData.Data;
            }
        }
        
        /// <summary>
        /// Returns defaultMAvatar for sex 1 and defaultWAvatar for any other value.
        /// </summary>
        public string GetDefaultJson(int sex)
        {
            return sex == 1? defaultMAvatar: defaultWAvatar;
        }

        /// <summary>
        /// User ids waiting for the next batched fetch. OnScwwavatarUpdate fills it, and
        /// OnReqAvatarInfo drains it on each timer tick.
        /// </summary>
        private List<int> mReqAvatarIdLst = new List<int>();
        /// <summary>
        /// Handles a seat-player avatar update by queuing the user for the next batch. Messages
        /// that are not SCWWAvatarUpdate, and users not seated in RoomMod, are ignored.
        /// </summary>
        public void OnScwwavatarUpdate(object obj)
        {
            // Logs every update message at error level.
            Debugger.LogError("===========OnScwwavatarUpdate");
            SCWWAvatarUpdate resp = obj as SCWWAvatarUpdate;
            if (resp != null)
            {
                if (Singleton<RoomMod>.Inst.IsPlayerOnSeat(resp.UserId))
                {
                    // Remove before Add keeps each id at most once and moves a repeated id to the
                    // end, so many updates within one tick still cost a single entry.
                    mReqAvatarIdLst.Remove(resp.UserId);
                    mReqAvatarIdLst.Add(resp.UserId);
                }
            }
        }

        /// <summary>
        /// Timer callback. isFresh is true, so every collected id is fetched again even if cached.
        /// The list is cleared only after GetAvatarDataAll has built its URL from it.
        /// </summary>
        private void OnReqAvatarInfo()
        {
            if (mReqAvatarIdLst.Count > 0)
            {
                GetAvatarDataAll(mReqAvatarIdLst, true);
                mReqAvatarIdLst.Clear();
            }
        }

        /// <summary>
        /// Runs for every "AvatarDataLoad". The realJson result is discarded here, so the only
        /// effect is queuing downloads for missing prefabs.
        /// </summary>
        private void OnAvatarDataLoad(object obj)
        {
            CheckAvatarResComplete(obj as AvatarNetData, out var realJson);
        }
    }
}
