/*
 * Bridges an embedded H5 game page to the voice engine and room state. OnReceive routes each
 * incoming message by its "type" field to a handler. Depending on the type, the handler sets the
 * voice client role, volume reporting or mute state, replies with player and room details, lists
 * the seat holders, reports the mic state, or marks the page loaded. Replies go through
 * CallJs(node, backType), which wraps the data in an envelope carrying the page's backType and
 * code 0. Open subscribes UpdateVolume to net message -1001 and Close removes it, while Do31 keeps
 * the previous uid list between calls so it can mute anyone who drops out.
 */
using Common;
using SimpleJSON;
using IxsaRa;
using System;
using System.Collections.Generic;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;

public class CrazyParrotMsg : DefaultMsgHandler
{
    private JSONArray lastUidList;
    private Action onCompleted;
    private GmTimer timer;
    public bool isLoaded { get; private set; }

    /// <summary>
    /// Does nothing once the page has reported it is loaded through type 11; otherwise it
    /// subscribes UpdateVolume to net message -1001.
    /// </summary>
    public void Open()
    {
        if (isLoaded)
        {
            return;
        }
        isLoaded = false;
        AMessageProcess.AddMessageListenerNet(-1001, this.UpdateVolume);
    }

    /// <summary>
    /// Clears the loaded flag as well as the subscription, so a later Open subscribes again.
    /// </summary>
    public void Close()
    {
        isLoaded = false;
        AMessageProcess.DelMessageListenerNet(-1001, this.UpdateVolume);
    }

    /// <summary>
    /// Types with no case here are dropped without any reply to the page.
    /// </summary>
    public override void OnReceive(JSONNode jsonNode)
    {
        int num = (int)jsonNode["type"];
        switch (num)
        {
            case 1:
                Do1(jsonNode);
                return;
            case 2:
                Do2(jsonNode);
                return;
            case 7:
                Do7(jsonNode);
                return;
            case 11:
                Do11(jsonNode);
                return;
            case 30:
                Do30(jsonNode);
                return;
            case 31:
                Do31(jsonNode);
                return;
            case 65:
                Do65(jsonNode);
                return;
        }
    }

    /// <summary>
    /// Every reply shares one envelope: for backType "x" and data {a:1} the page receives
    /// {backType:"x", code:0, errorMsg:null, data:{a:1}}. Do7 and Do31 pass null data to send a
    /// bare acknowledgement.
    /// </summary>
    public void CallJs(JSONNode jsonNode, string backType)
    {
        JSONNode result = new JSONObject
        {
            ["backType"] = backType,
            ["code"] = 0,
            ["errorMsg"] = null,
            ["data"] = jsonNode
        };
        this.CallJs(result);
    }

    /// <summary>
    /// Stores a single callback, replacing any earlier one; it runs when the page sends type 11.
    /// </summary>
    public void OnLoadCompleted(Action callBack)
    {
        this.onCompleted = callBack;
    }

    /// <summary>
    /// Voice control commands chosen by subType; each reads "params" in its own shape, and none of
    /// them sends a reply.
    /// </summary>
    private void Do1(JSONNode jsonNode)
    {
        int num = (int)jsonNode["subType"];
        switch (num)
        {
            case 3:
                // Here params is a numeric string, parsed and cast directly to the engine's client
                // role value; a non-numeric string makes int.Parse throw.
                int id = int.Parse((string)jsonNode["params"]);
                Debugger.Log("RtcEngine.SetClientRole id:" + id);
                AgoraManager.inst.SetClientRole((Agora.Rtc.CLIENT_ROLE_TYPE)id);
                break;
            case 5:
                // Here params is itself a JSON string, so it is parsed a second time to read
                // interval, smooth and report_vad.
                JSONNode jSONNode = JSONNode.Parse((string)jsonNode["params"]);
                Debugger.Log(string.Format("RtcEngine.EnableAudioVolumeIndication interval:{0} smooth:{1} report_vad:{2}", jSONNode["interval"].AsInt, jSONNode["smooth"].AsInt, jSONNode["report_vad"].AsBool));
                AgoraManager.inst.EnableAudioVolumeIndication(jSONNode["interval"].AsInt, jSONNode["smooth"].AsInt, jSONNode["report_vad"].AsBool);
                break;
            case 9:
                bool flag = jsonNode["params"].AsBool;
                Debugger.Log(string.Format("RtcEngine.MuteLocalAudioStream mute:{0}", flag));
                // Here params is a plain boolean; true mutes the local stream.
                AgoraManager.inst.MuteLocalAudioStream(flag, true);
                break;
        }
    }

    /// <summary>
    /// Answers the page's context request with the current player, user, app and room details under
    /// the page's own backType.
    /// </summary>
    private void Do2(JSONNode jsonNode)
    {
        string a = (string)jsonNode["backType"];
        JSONNode result = new JSONObject();
        result["fid"] = Singleton<TW_PlayerMod>.Inst.m_Fid;
        // game_info is turned to text and reparsed as JSON only to pull its gameid out as an int.
        result["gameid"] = JSONNode.Parse(Singleton<TW_RoomMod>.Inst.RoomInfo.game_info.ToString())["gameid"].AsInt;
        result["appVersion"] = AppConst.AppVersion;
        result["userImg"] = Store.userData.headImg;
        result["cookie"] = Store.CookieValue;
        result["userName"] = Store.userData.nickName;
        result["userId"] = Store.userData.uid;
        result["platform"] = AppConst.platform;
        // Sent as 1 in dev builds and 0 otherwise.
        result["gameEnvironment"] = AppConst.IS_DEV ? 1 : 0;
        result["roomType"] = Singleton<TW_RoomMod>.Inst.RoomInfo.RoomType;
        result["cid"] = Singleton<TW_RoomMod>.Inst.Cid;
        CallJs(result, a);
    }

    private void Do7(JSONNode jsonNode)
    {
        string backType = (string)jsonNode["backType"];
        CallJs(null, backType);
    }

    /// <summary>
    /// Sets isLoaded before invoking the callback, so code run by the callback already sees the
    /// page as loaded.
    /// </summary>
    private void Do11(JSONNode jsonNode)
    {
        isLoaded = true;
        this.onCompleted?.Invoke();
    }

    /// <summary>
    /// Replies with every seat holder's uid plus the host's uid, where the host is the seat stored
    /// under key 2 when JudgeHasHoster reports one. With no seat list or no seats, the reply is
    /// {uidList:[], hostUid:null}.
    /// </summary>
    private void Do30(JSONNode jsonNode)
    {
        string a = (string)jsonNode["backType"];
        JSONNode result = new JSONObject();
        JSONArray jSONNodes = new JSONArray();
        result["uidList"] = jSONNodes;
        if ((Singleton<TW_RoomMod>.Inst.m_WheatList == null ? 0 : Singleton<TW_RoomMod>.Inst.m_WheatList.Count) == 0)
        {
            result["hostUid"] = null;
        }
        else
        {
            if (Singleton<TW_RoomMod>.Inst.JudgeHasHoster())
            {
                WheatResponse wheatResponse = Singleton<TW_RoomMod>.Inst.m_WheatList[2];
                result["hostUid"] = wheatResponse.uid;
            }
            else
            {
                result["hostUid"] = null;
            }
            foreach (WheatResponse item in Singleton<TW_RoomMod>.Inst.m_WheatList.Values)
            {
                jSONNodes.Add(item.uid);
            }
        }
        CallJs(result, a);
    }

    private void Do31(JSONNode jsonNode)
    {
        string a = (string)jsonNode["backType"];
        // params is a JSON string whose uidList names the uids that should be audible now.
        JSONArray asArray = JSONNode.Parse((string)jsonNode["params"])["uidList"].AsArray;
        // Unmutes each listed uid: the local stream when it is the current user, the remote stream
        // otherwise.
        foreach (KeyValuePair<string, JSONNode> item in asArray)
        {
            if (item.Value == Store.userData.uid)
            {
                AgoraManager.inst.MuteLocalAudioStream(false, true);
            }
            else
            {
                AgoraManager.inst.MuteRemoteAudioByUid(item.Value, false);
            }
        }
        // Then mutes anyone who was in the previous list but is missing from this one. Example:
        // previous [5,7] and new [7,9] unmute 7 and 9 and mute 5. On the first call there is no
        // previous list, so nothing is muted.
        if (this.lastUidList != null)
        {
            foreach (KeyValuePair<string, JSONNode> item2 in this.lastUidList)
            {
                if (!Contains(asArray, item2.Value))
                {
                    if (item2.Value == Store.userData.uid)
                    {
                        AgoraManager.inst.MuteLocalAudioStream(true, true);
                    }
                    else
                    {
                        AgoraManager.inst.MuteRemoteAudioByUid(item2.Value, true);
                    }
                }
            }
        }
        // The new list becomes the baseline for the next type 31 message.
        this.lastUidList = asArray;
        CallJs(null, a);
    }

    /// <summary>
    /// Linear scan comparing each element to value; a null or empty array gives false.
    /// </summary>
    private bool Contains(JSONArray array, int value)
    {
        if (array == null || array.Count == 0)
        {
            return false;
        }
        foreach (KeyValuePair<string, JSONNode> item in array)
        {
            if (item.Value == value)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reports whether the mic is open as {result: bool}.
    /// </summary>
    private void Do65(JSONNode jsonNode)
    {
        string a = (string)jsonNode["backType"];
        JSONNode result = new JSONObject();
        result["result"] = AgoraManager.inst.isOpenMic;
        CallJs(result, a);
    }

    /// <summary>
    /// Forwards a volume push from net message -1001 to the page, shaped as an
    /// onAudioVolumeIndication event.
    /// </summary>
    private void UpdateVolume(NetResponse obj)
    {
        try
        {
            VolumeData volumeData = Newtonsoft.Json.JsonConvert.DeserializeObject<VolumeData>(obj.data.ToString());
            if (volumeData == null)
            {
                return;
            }
            int vol = volumeData.vol;
            // Only volume carries real data; the single speaker entry uses uid 0, and its other
            // fields are zeros or empty strings.
            JSONNode jSONNode = new JSONObject();
            jSONNode["totalVolume"] = "";
            jSONNode["method"] = "onAudioVolumeIndication";
            JSONArray jSONNodes = new JSONArray();
            JSONNode jSONNode2 = new JSONObject();
            jSONNode2["channelName"] = "";
            jSONNode2["uid"] = 0;
            jSONNode2["vad"] = 0;
            jSONNode2["voicePitch"] = 0;
            jSONNode2["volume"] = vol;
            jSONNodes.Add(jSONNode2);
            jSONNode["speakers"] = jSONNodes;
            // Sent with an empty backType, since it is a push rather than a reply to a page
            // request.
            CallJs(jSONNode, "");
        }
        catch (Exception e)
        {
            // Parse or send failures are logged as warnings and that update is dropped.
            Debugger.LogWarning(e);
        }
    }
}
