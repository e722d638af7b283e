/*
 * Static wrappers that send requests to the native side. Each one builds an anonymous object {
 * flag, data }, with flag taken from SDKCommonType or SDKType, and CallNative serializes it with
 * Newtonsoft.Json and passes the string to RALBETOR.ToAndroid. The anonymous property names become
 * the JSON keys, so renaming one changes the message. Some calls check a gate first: the recording
 * and tracking calls need AppConst.IsImport, and SendImgMessage needs package version 529 or
 * higher; when a gate fails, nothing is sent.
 */
using UnityEngine;

public static class RALBETOR_Common
{
    public static void InitIM()
    {
        // An empty anonymous object serializes to {}, so data is always present even when it holds
        // nothing.
        var jmessage = new
        {
        };
        CallNative(new
        {
            flag = (int)SDKCommonType.INITIM,
            data = jmessage
        });
    }

    public static void AppExit()
    {
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }
    /// <summary>
    /// PRIVATE_CHAT requests are told apart by data.type, a PrivateChatSubType: 3 here, and 4 to 11 in the methods below.
    /// These numbers must match the native handler.
    /// </summary>
    public static void GetImList(string tag = "")
    {
        // Optional strings default to "" and are still sent, so the native side receives tag as an
        // empty string rather than missing.
        var jmessage = new
        {
            type = (int)PrivateChatSubType.GETIMLIST,
            tag = tag
        };
        // Example: GetImList("a") sends
        // {"flag":<PRIVATE_CHAT>,"data":{"type":<GETIMLIST>,"tag":"a"}}, with the enum values
        // written as numbers.
        CallNative(new
        {
            flag = (int)SDKCommonType.PRIVATE_CHAT,
            data = jmessage
        });
    }

    //Android端与IOS不一样，iOS端为 GetChatList 进入聊天窗口
    public static void OpenChat()
    {
        var jmessage = new
        {
        };
        // Sent under its own OPENCHAT flag rather than through PRIVATE_CHAT.
        CallNative(new
        {
            flag = (int)SDKCommonType.OPENCHAT,
            data = jmessage
        });
    }

    /// <summary>
    /// 打开充值页面 财神城内使用 2019-6-25
    /// </summary>
    public static void OpenPay()
    {
        var jmessage = new
        {
        };
        CallNative(new
        {
            flag = (int)SDKCommonType.OPENPAY,
            data = jmessage
        });
    }
    
    public static void AddChat()
    {
        var jmessage = new
        {
            type = (int)PrivateChatSubType.ADDCHAT,
        };
        CallNative(new
        {
            flag = (int)SDKCommonType.PRIVATE_CHAT,
            data = jmessage
        });
    }

    /// <summary>
    /// uid and tag are passed on unchecked; a null string serializes as JSON null.
    /// </summary>
    public static void EnterChatByUid(string uid, string tag = "")
    {
        var jmessage = new
        {
            type = (int)PrivateChatSubType.ENTERCHAT,
            uid = uid,
            tag = tag,
        };
        CallNative(new
        {
            flag = (int)SDKCommonType.PRIVATE_CHAT,
            data = jmessage
        });
    }
    /// <summary>
    /// 退出聊天
    /// </summary>
    /// <param name="tag"></param>
    public static void ExitChat(string tag = "")
    {
        var jmessage = new
        {
            type = (int)PrivateChatSubType.EXITCHAT,
            tag = tag
        };
        CallNative(new
        {
            flag = (int)SDKCommonType.PRIVATE_CHAT,
            data = jmessage
        });
    }

    public static void GetMessageByUid(string uid, string tag = "")
    {
        var jmessage = new
        {
            type = (int)PrivateChatSubType.GETMESSAGEBYUID,
            uid = uid,
            tag = tag
        };
        CallNative(new
        {
            flag = (int)SDKCommonType.PRIVATE_CHAT,
            data = jmessage
        });
    }
    public static void AddMessage()
    {
        var jmessage = new
        {
            type = (int)PrivateChatSubType.ADDMESSAGE
        };
        CallNative(new
        {
            flag = (int)SDKCommonType.PRIVATE_CHAT,
            data = jmessage
        });
    }
    /// <summary>
    /// Sends the path as filePath under its own flag, not under PRIVATE_CHAT.
    /// </summary>
    public static void SaveImageToAlbum(string localPath)
    {
        var jmessage = new
        {
            filePath = localPath
        };
        CallNative(new
        {
            flag = (int)SDKCommonType.SAVEIMAGETOALBUM,
            data = jmessage
        });
    }

    public static void GetUserinfoByUid(string uid, string tag = "")
    {
        var jmessage = new
        {
            type = (int)PrivateChatSubType.GETUSERINFOBYUID,
            uid = uid,
            tag = tag
        };
        CallNative(new
        {
            flag = (int)SDKCommonType.PRIVATE_CHAT,
            data = jmessage
        });
    }

    public static void SendImgMessage(string uid, string msg, string tag = "")
    {
        // Below version 529 the call returns silently and sends nothing.
        if (AppConst.ms_PackVer < 529) 
        {
            return;
        }

        var jmessage = new
        {
            type = (int)PrivateChatSubType.SENDIMGMESSAGE,
            uid = uid,
            msg = msg,
            tag = tag
        };

        CallNative(new
        {
            flag = (int)SDKCommonType.PRIVATE_CHAT,
            data = jmessage
        });
    }

    public static void SendTxtMessage(string uid, string msg, string tag = "")
    {
        var jmessage = new
        {
            type = (int)PrivateChatSubType.SENDTXTMESSAGE,
            uid = uid,
            msg = msg,
            tag = tag
        };
        CallNative(new
        {
            flag = (int)SDKCommonType.PRIVATE_CHAT,
            data = jmessage
        });
    }

    public static void InitRecord()
    {
        // Without AppConst.IsImport, each of the recording and tracking calls returns without
        // sending anything.
        if (!AppConst.IsImport)
        {
            return;
        }

        var jmessage = new { };
        CallNative(new { flag = (int)SDKCommonType.InitRecord, data = jmessage });
    }

    /// <summary>
    /// isAsync is an int (default 1) and is sent as a number.
    /// </summary>
    public static void Track(string trackInfo, int isAsync = 1)
    {
        if (!AppConst.IsImport)
        {
            return;
        }

        var jmessage = new
        {
            trackInfo = trackInfo,
            isAsync = isAsync
        };
        CallNative(new { flag = (int)SDKCommonType.TRACK, data = jmessage });
    }

    public static void StartRecord()
    {
        if (!AppConst.IsImport)
        {
            return;
        }

        var jmessage = new { };
        CallNative(new { flag = (int)SDKCommonType.StartRecord, data = jmessage });
    }

    public static void StopRecord(int cid, int seat, int deskId, string matchId, string actionType = "")
    {
        if (!AppConst.IsImport)
        {
            return;
        }
        // gtype is always 1 here; the other fields are passed through as given.
        var jmessage = new
        {
            cid = cid,
            seat = seat,
            matchId = matchId,
            gtype = 1, // 1fk 2 dzfk 
            actionType = actionType,
            deskId = deskId,
        };
        CallNative(new { flag = (int)SDKCommonType.StopRecord, data = jmessage });
    }

    public static void PlaySvga(string svgaPath, string icon, string pos, string attrStr = "", bool isFullSvga = true, int tag = 0, bool isFit = false, string videoAppUrl = "", int videoType = 0, int videoSound = 0, float svgaRatio = 1.0f)
    {
        // The SVGA path always goes through HttpMgr.ReplacePath, while attrStr is rewritten only
        // when non-empty, so an empty one is sent as given.
        svgaPath = HttpMgr.ReplacePath(svgaPath);
        if (!string.IsNullOrEmpty(attrStr))
        {
            attrStr = HttpMgr.ReplacePathStr(attrStr);
        }
        // videoUrl is always false, and the flag comes from SDKType rather than SDKCommonType.
        var jmessage = new
        {
            filePath = svgaPath,
            attrData = attrStr,
            autoPlay = isFullSvga,
            fit = isFit,
            imageNames = icon,
            tag = tag, //0 定制svga 1非定制svga
            positions = pos,
            videoUrl = false,
            videoAppUrl = videoAppUrl,
            showType = videoType,//默认0 在魔音昵称前 1在魔音昵称后头像前 2在h魔音头像最后面
            voiceSwitch = videoSound,//默认 0关闭 1炸开
            ratio = svgaRatio,//默认1，0以下
        };
        CallNative(new
        {
            flag = (int)SDKType.PLAY_SVGA,
            data = jmessage
        });

    }

    public static void GetAndroidData(int dataType)
    {
        var jmessage = new
        {
            dataType = dataType,
        };
        var obj = new
        {
            flag = (int)SDKType.GetAndroidData,
            data = jmessage
        };

        // The object is serialized twice: once for this log line and again inside CallNative.
        Debugger.Log("GetAndroidData:" + Newtonsoft.Json.JsonConvert.SerializeObject(obj));
        CallNative(obj);

    }

    //flags=22 游戏内部获取关键信息
    //{"packageName":抽奖房包名,"platform":X1,"packageVersion":200 } packageName 如果为 空 调用的是 之前的内容
    public static void CallNative(object obj)
    {
        // The whole request leaves as a single JSON string through RALBETOR.ToAndroid.
        RALBETOR.ToAndroid(Newtonsoft.Json.JsonConvert.SerializeObject(obj));
    }
}
public static class RALBETOR_Common_Define
{
    public static bool IsOpenPermissionTip()
    {
        // True only for the exact string "2205"; any other value, including null, gives false.
        return AppConst.umengcode == "2205";
    }
}
