/*
 * Bridges private-chat features to an event bus: Init subscribes four incoming handlers and
 * Dispose removes the same four, while every outgoing method dispatches a named event with an
 * object[] payload. Each outgoing call is skipped while wkEventOff is true. Picking a photo is a
 * two-step flow: ChoosePictureFromNative or TakePhotoFromNative registers OnPhotoFinish for the
 * GetMedia result and starts the native picker. OnPhotoFinish then removes itself, extracts a path
 * and sends the image to ReceiverId. Incoming events keep two pieces of state: a per-user nickname
 * dictionary and an unread count capped at 5.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using IxsaRa;
using WolfKill;
public class WKNimMod : ModuleBase<WKNimMod>
{
    /// <summary>
    /// 接收消息的目标id
    /// </summary>
    public string ReceiverId;

    /// <summary>
    /// 选择的图片
    /// </summary>
    private CommonSDKBackData photoInfo;

    /// <summary>
    /// 红点数量
    /// </summary>
    public int UnReadCount = 0;

    /// <summary>
    /// Keyed by uid and filled only by REFRESH_USER_NICKNAME_DICT events; a later event for the
    /// same uid overwrites the earlier nickname.
    /// </summary>
    public Dictionary<string, string> mUserNickNameDict = new Dictionary<string, string>();
    /// <summary>
    /// 是否开启相关事件 false：开启 true：关闭
    /// </summary>
    public bool wkEventOff = false;
    public override void Init()
    {
        base.Init();

        // Returns before UnReadCount is reset and before any subscription, so no incoming handler
        // runs in this mode.
        if (WolfKillGame.Instance.IsLuxury)
            return;

        if (wkEventOff)
            return;

        UnReadCount = 0;

        // Each delegate added here must be passed again to DelEvent in Dispose for the
        // subscription to be removed.
        LE_Single<LE_Event_Mgr>.Get().AddEvent("PRIVATE_OPEN_MESSAGE", OnOpenMessage_Event);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("REFRESH_USER_NICKNAME_DICT", ResetUserNicknameDict_Event);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("PRIVATE_CHAT_SHOW_TOAST_TIPS", ShowMessageTips);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_REFRESH_ROOM_PRIVATE_CHAT_RED_DOT", RefreshRoomPrivateChatRedDot);
    }
    public override void Dispose()
    {
        if (WolfKillGame.Instance.IsLuxury)
            return;

        // The count reset and base.Dispose run even when wkEventOff is set; only the unsubscribing
        // is skipped, matching Init, which added nothing in that case.
        UnReadCount = 0;
        base.Dispose();
        if (wkEventOff)
            return;

        LE_Single<LE_Event_Mgr>.Get().DelEvent("PRIVATE_OPEN_MESSAGE", OnOpenMessage_Event);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("REFRESH_USER_NICKNAME_DICT", ResetUserNicknameDict_Event);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("PRIVATE_CHAT_SHOW_TOAST_TIPS", ShowMessageTips);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_REFRESH_ROOM_PRIVATE_CHAT_RED_DOT", RefreshRoomPrivateChatRedDot);
    }

    private void OnOpenMessage_Event(object obj)
    {
        DlgWKPrivateChatMessageList._ins.Open();
    }

    private void RefreshRoomPrivateChatRedDot(object b = null)
    {
        if (b == null)
        {
            return;
        }

        // Caps the badge at 5: a payload of 12 gives 5 and a payload of 3 gives 3. Convert.ToInt32
        // throws on a non-numeric string.
        var unReadRemindNum = Math.Min(5, Convert.ToInt32(b));

        UnReadCount = unReadRemindNum;
    }

    private void ResetUserNicknameDict_Event(object obj)
    {
        // Expects object[] { uid, nickName }. Shorter arrays are ignored and extra elements are
        // unused.
        var temList = (object[])obj;
        if (temList.Length < 2)
            return;
        var uid = temList[0].ToString();
        var nickName = temList[1].ToString();
        mUserNickNameDict[uid] = nickName;
    }

    private void ShowMessageTips(object obj)
    {
        // A null payload shows no toast.
        if (obj != null)
            CommonUIUtils.ShowToast(obj.ToString());
    }

    public override void Clear()
    {
        base.Clear();

        // Empties only the nickname cache; UnReadCount is left as it is.
        mUserNickNameDict.Clear();
    }

    #region 从拍照选择图片
    public void ChoosePictureFromNative()
    {
        // The listener is added before the native call so the result is caught; OnPhotoFinish
        // removes it, so each pick registers exactly one listener.
        AMessageProcess.AddMessageListenerStr((int)TW_JsOperType.GetMedia, OnPhotoFinish);
        RALBETOR.Photo(
            (int)CommonJsOperPhotoFrom.eGallery, // int tagInt = 1, // 1:photo library, 2:camera
            true,// bool cutImageBool = false, // whether to crop photos
            false, //bool trueCutImageBool = false, // whether to crop photos as square
            false,  // bool showSquareHintBool = false, //  whether to display the mask area after cropping the photo
            "",  // string promptStr = "", //selectText
            true, // bool showUploadBool = false
            1, // int selectNum = 1, //The number of selectable images
            (int)AssetType.ePhoto); //0： Normal picture   1:webP picture  2:GIF picture 不传默认为 普通图片
    }
    public void TakePhotoFromNative()
    {
        AMessageProcess.AddMessageListenerStr((int)TW_JsOperType.GetMedia, OnPhotoFinish);
        RALBETOR.Photo(
            (int)CommonJsOperPhotoFrom.eCamera, // int tagInt = 1, // 1:photo library, 2:camera
            true,// bool cutImageBool = false, // whether to crop photos
            false, //bool trueCutImageBool = false, // whether to crop photos as square
            false,  // bool showSquareHintBool = false, //  whether to display the mask area after cropping the photo
            "",  // string promptStr = "", //selectText
            true, // bool showUploadBool = false
            1, // int selectNum = 1, //The number of selectable images
            (int)AssetType.ePhoto); //0： Normal picture   1:webP picture  2:GIF picture 不传默认为 普通图片
    }
    /// <summary>
    /// Handles two payload shapes. When AppConst.IsImport is set, path and url are read from the
    /// top level. Otherwise the first mediaList entry supplies them, and its path is copied onto
    /// ret.path. If both path and url are empty, nothing is sent.
    /// </summary>
    private void OnPhotoFinish(string param)
    {
        AMessageProcess.DelMessageListenerStr((int)TW_JsOperType.GetMedia, OnPhotoFinish);
        var ret = JsonConvert.DeserializeObject<CommonSDKBackData>(param);
        if (AppConst.IsImport)
        {
            if (string.IsNullOrEmpty(ret.path) && string.IsNullOrEmpty(ret.url))
            {
                return;
            }
        }
        else
        {
            if (ret == null || ret.mediaList.Count <= 0)
            {
                return;
            }

            var data = ret.mediaList[0];
            if (string.IsNullOrEmpty(data.path) && string.IsNullOrEmpty(data.url))
            {
                return;
            }
            else
            {
                // Only path is copied from the media entry; ret.url keeps its top-level value.
                ret.path = data.path;
            }
        }

        // The whole deserialized object goes out, not just the path.
        SendImageMsgWK(ret, ReceiverId);
    }
    #endregion

    #region 语音
    public void StartAudioCapture()
    {
        if (wkEventOff)
            return;

        // The audio methods keep no local state; each only dispatches its event.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("START_AUDIO_CAPTURE_WK");
    }
    public void StopAudioCapture()
    {
        if (wkEventOff)
            return;

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("STOP_AUDIO_CAPTURE_WK");
    }
    public void CancelAudioCapture()
    {
        if (wkEventOff)
            return;

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CANVEL_AUDIO_CAPTURE_WK");
    }
    public void PlayAudio(string audioPath, string fileExtension)
    {
        if (wkEventOff)
            return;

        // Payload order is path, then extension.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("PLAY_AUDIO_WK", new object[] { audioPath, fileExtension });
    }
    #endregion

    #region 拉取单聊列表
    public void QueryAllSessionAndContacts()
    {
        if (wkEventOff)
            return;

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("QUART_ALL_SESSION_AND_CONTACTS");
    }
    #endregion

    #region 查看用户信息卡片
    /// <summary>
    /// 在私聊页面和私聊主页面查看用户信息卡片
    /// </summary>
    /// <param name="dataIdx"></param>
    /// <param name="uid"></param>
    public void QueryUserCard_WK(int dataIdx, string uid)
    {
        if (wkEventOff)
            return;

        // Payload order is dataIdx, then uid.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("QUERY_USER_CARD_WK", new object[] { dataIdx, uid });
    }
    #endregion

    #region 发送语音消息
    public void SendAudioMsgWK( string receiveId)
    {
        if (wkEventOff)
            return;

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_SEND_AUDIO_MESSAGE", receiveId);
    }
    #endregion

    #region 发送图片消息
    public void SendImageMsgWK(CommonSDKBackData sdkBackData, string receiveId)
    {
        if (wkEventOff)
            return;

        // This overload and the url overload use different event names, so listeners can tell the
        // two payload shapes apart.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_SEND_IMAGE_MESSAGE_DATA", new object[] { sdkBackData, receiveId });
    }
    public void SendImageMsgWK(string url, int w, int h, string receiveId)
    {
        if (wkEventOff)
            return;

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_SEND_IMAGE_MESSAGE_URL", new object[] { url, w, h, receiveId });
    }
    #endregion

    #region 单聊文字
    public void SendTextMsgWK(string msgTextContent, string receiveId)
    {
        if (wkEventOff)
            return;

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_SEND_TEXT_MESSAGE", new object[] { msgTextContent, receiveId });
    }
    #endregion

    #region 查询名师信息
    /// <summary>
    /// 查询私聊名师信息
    /// </summary>
    /// <param name="uid">登录者ID</param>
    /// <param name="id">查询名师ID</param>
    public void GetTeacherMainInfoWK(string uid, string id)
    {
        if (wkEventOff)
            return;

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GET_TEACHER_MAIN_INFO", new object[] { uid, id });
    }
    #endregion

    #region 历史记录
    /// <summary>
    /// 拉取本地历史聊天记录
    /// </summary>
    /// <param name="msgType"></param>
    /// <param name="accountId"></param>
    /// <param name="limit"></param>
    /// <param name="msgAnchorTimetag"></param>
    /// <param name="msgIdList"></param>
    public void GetSessionMessageLogLocallyWK(int msgType, string accountId, int limit, long msgAnchorTimetag, List<string> msgIdList)
    {
        if (wkEventOff)
            return;

        // The list travels as a JSON string; a null list serializes to "null".
        string msgIdListStr = JsonConvert.SerializeObject(msgIdList);
        // Payload order is msgType, accountId, limit, anchor time tag, then the id-list JSON.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GET_SESSION_MESSAGE_LOG_LOCALLY", new object[] { msgType, accountId, limit, msgAnchorTimetag,msgIdListStr});
    }
    #endregion
}
