/*
 * Fills one row of the private chat list from a WKPrivateMsgCellData and records the height the
 * list should give that row. SetData only acts when cellType is 1 or -1. It picks child objects
 * from relatedGameObject, then shows, hides and fills them by message type, and it replaces the
 * panel Button's click handlers. Audio files are cached by MD5 in the chat dialog's
 * AudioDownloadDic and downloaded on a miss. SetData ends by forcing a layout rebuild and writing
 * the measured height to cellSize. SetIcon loads an avatar into the icon image found by the last
 * SetData.
 */
using System;
using System.IO;
using TMPro;
using Selrevio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WKChatRoomPrivateMsgCellView : MonoBehaviour
{
    /// <summary>
    /// Assigned only inside SetData, so SetIcon does nothing until a row has been filled.
    /// </summary>
    private UIImage imgIcon;
    /// <summary>
    /// Expected order: 0 panel with RectTransform, Image, Button and HorizontalLayoutGroup; 1 icon;
    /// 2 message text; 3 item with its own text; 4 audio tip animation; 5 marker object.
    /// </summary>
    public GameObject [] relatedGameObject;
    /// <summary>
    /// Compared in the audio download callback to tell whether this view has been given different
    /// data since the download began.
    /// </summary>
    private WKPrivateMsgCellData boundCellData;

    public void SetData(WKPrivateMsgCellData cellData)
    {
        this.boundCellData = cellData;
        // Any cellType other than 1 or -1 leaves the view and cellSize untouched.
        if (Math.Abs(cellData.cellType) == 1)
        {
            var panelRectTransform = relatedGameObject[0].GetComponent<RectTransform>();
            var iconImg = relatedGameObject[1].GetComponent<UIImage>();
            imgIcon = iconImg;
            var msgTex =  relatedGameObject[2].GetComponent<UITextMeshPro>();
            var imgMsg =  relatedGameObject[3].GetComponent<UIItem>();
            var audioTip = relatedGameObject[4];
            var unReplied = relatedGameObject[5];
            // The marker starts on only for a cellType 1 message refused by the log status. For -1
            // it starts off and may be turned back on below for unplayed audio.
            if (cellData.cellType == 1 &&
                cellData.nimMsg.MsgLogStatus == WKNIMMsgLogStatus.kNIMMsgLogStatusRefused)
                unReplied.SetActive(true);
            else
                unReplied.SetActive(false);

            if (cellData.cellType == -1)
            {
                relatedGameObject[5].gameObject.SetActive(false);
            }

            IxsaRa.Singleton<WKNimMod>.Inst.QueryUserCard_WK(cellData.dataIndex,cellData.nimMsg.SenderID);
            var msgType = cellData.nimMsg.MessageType;
            // Audio rows also use the text object, to show their length in seconds.
            msgTex.gameObject.SetActive(msgType == WKNIMMessageType.kNIMMessageTypeText || msgType ==WKNIMMessageType.kNIMMessageTypeAudio );
            audioTip.gameObject.SetActive(msgType == WKNIMMessageType.kNIMMessageTypeAudio);

            // Non-audio rows get no background sprite and a fully transparent tint; audio rows
            // keep whatever the panel Image already has.
            if (msgType != WKNIMMessageType.kNIMMessageTypeAudio)
            {
                panelRectTransform.GetComponent<UnityEngine.UI.Image>().sprite =null;
                panelRectTransform.GetComponent<UnityEngine.UI.Image>().color = new Color32(0xFF,0xFF,0xFF,0);
            }

            // The item object is used only by custom messages and images; the image branch turns
            // it back on.
            if (msgType !=WKNIMMessageType.kNIMMessageTypeCustom)
            {
                imgMsg.gameObject.SetActive(false);
            }
            if (msgType == WKNIMMessageType.kNIMMessageTypeText)
            {
                // Emoji codes become TextMeshPro markup. If the message is not a WKNIMTextMessage,
                // null is passed in.
                string match = EmojiHelper.ReplaceEmojiToTMPText((cellData.nimMsg as WKNIMTextMessage)?.TextContent);
                msgTex.fontSize = 40;
                msgTex.SetText(match);
                // Clearing listeners makes a tap on a text row do nothing.
                panelRectTransform.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
            }
            else if (msgType == WKNIMMessageType.kNIMMessageTypeAudio)
            {
                var msg = cellData.nimMsg as WKNIMAudioMessage;
                // Duration is in milliseconds and is rounded to whole seconds with a floor of 1:
                // 2400 gives 2, and 300 rounds to 0 and becomes 1.
                int duration = (int)Mathf.Round(msg.AudioAttachment.Duration / 1000f);
                if (duration < 1)
                {
                    duration = 1;
                }
                msgTex.fontSize = 35;
                msgTex.SetText($"{duration}\"");

                panelRectTransform.GetComponent<HorizontalLayoutGroup>().padding.left = 10;
                panelRectTransform.GetComponent<HorizontalLayoutGroup>().padding.right = 10;

                // Bubble width is 15 per second, clamped to 50..900: 2 s gives 30 and is raised to
                // 50, 10 s gives 150, 70 s gives 1050 and is cut to 900.
                msgTex.GetComponent<LayoutElement>().preferredWidth = duration * 15;
                if (msgTex.GetComponent<LayoutElement>().preferredWidth > 900)
                {
                    msgTex.GetComponent<LayoutElement>().preferredWidth = 900;
                }

                if (msgTex.GetComponent<LayoutElement>().preferredWidth <= 50)
                {
                    msgTex.GetComponent<LayoutElement>().preferredWidth = 50;
                }
                //设置是否播放了对方语音
                if (cellData.cellType == -1)
                {
                    // Received audio that was never played shows the marker. In the not-notified
                    // state the marker is shown too, and unless wkEventOff is set an event asks
                    // for the status to move to not-playing.
                    if (cellData.nimMsg.MsgLogSubStatus == WKNIMMsgLogSubStatus.kNIMMsgLogSubStatusNotPlaying)
                    {
                        relatedGameObject[5].gameObject.SetActive(true);
                    }
                    else if (cellData.nimMsg.MsgLogSubStatus == WKNIMMsgLogSubStatus.kNIMMsgLogSubStatusNotNotified)
                    {
                        relatedGameObject[5].gameObject.SetActive(true);
                        if (!IxsaRa.Singleton<WKNimMod>.Inst.wkEventOff)
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SET_MESSAGE_LOG_SUB_STATUS",
                                new object[] { cellData.nimMsg.ClientMsgID,
                                WKNIMMsgLogSubStatus.kNIMMsgLogSubStatusNotPlaying });
                    }
                }
                
                string filePath;
                // A cache hit binds the play handler at once with the stored path. A miss starts a
                // download and binds the handler only from its callback, so until then a tap does
                // nothing.
                if (!DlgWKChatRoomPrivateChat._ins.AudioDownloadDic.TryGetValue(msg.AudioAttachment.MD5, out filePath))
                {
                    // The download is named MD5.extension. The callback writes the bytes directly
                    // under persistentDataPath, using only the file-name part of fileName, and
                    // stores that path in the cache under the MD5.
                    ResourceManager.instance.W3Load(msg.AudioAttachment.RemoteUrl,
                        msg.AudioAttachment.MD5 + "." + msg.AudioAttachment.FileExtension,
                        Path.Combine(Application.persistentDataPath, "nim_audio"), (url, fileName, downFileExt, www) =>
                        {
                            var saveFilePath = Path.Combine(Application.persistentDataPath, Path.GetFileName(fileName));
                            DlgWKChatRoomPrivateChat._ins.AudioDownloadDic[msg.AudioAttachment.MD5] = saveFilePath;
                            File.WriteAllBytes(saveFilePath, www.bytes);
                            // The play handler is attached only if the chat dialog is still open
                            // and this row still shows the same message when the download
                            // finishes. Otherwise this row stays without one.
                            if (DlgWKChatRoomPrivateChat._ins.m_OnOpen && this.boundCellData == cellData)
                            {
                                panelRectTransform.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                                panelRectTransform.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                                {
                                    // The tip animation is given the clip length in seconds and
                                    // enabled, so it plays while the audio does.
                                    audioTip.gameObject.GetComponent<UIImageFrame>().Duration = duration;
                                    audioTip.gameObject.GetComponent<UIImageFrame>().enabled = true;
                                    Debugger.Log("=WKChatRoomPrivateMsgCellView= onClick Audio Item celltype:" + cellData.cellType.ToString());
                                    // Playing received audio hides the unplayed marker and, unless
                                    // wkEventOff is set, dispatches an event to mark the message
                                    // as played.
                                    if (cellData.cellType == -1)
                                    {
                                        relatedGameObject[5].gameObject.SetActive(false);
                                        if (!IxsaRa.Singleton<WKNimMod>.Inst.wkEventOff)
                                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SET_MESSAGE_LOG_SUB_STATUS",
                                                new object[] { cellData.nimMsg.ClientMsgID,
                                                WKNIMMsgLogSubStatus.kNIMMsgLogSubStatusPlayed });
                                    }

                                    IxsaRa.Singleton<WKNimMod>.Inst.PlayAudio(saveFilePath,
                                        msg.AudioAttachment.FileExtension);
                                });
                            }
                        });
                }
                else
                {
                    // Listeners are removed before adding, so filling the same view again leaves
                    // exactly one play handler.
                    panelRectTransform.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                    panelRectTransform.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                    {
                        audioTip.gameObject.GetComponent<UIImageFrame>().Duration = duration;
                        audioTip.gameObject.GetComponent<UIImageFrame>().enabled = true;
                        if (cellData.cellType == -1)
                        {
                            relatedGameObject[5].gameObject.SetActive(false);
                            if (!IxsaRa.Singleton<WKNimMod>.Inst.wkEventOff)
                                LE_Single<LE_Event_Mgr>.Get().DispatchEvent(
                                    "SET_MESSAGE_LOG_SUB_STATUS",
                                    new object[] { cellData.nimMsg.ClientMsgID,
                                    WKNIMMsgLogSubStatus.kNIMMsgLogSubStatusPlayed });
                        }



                        IxsaRa.Singleton<WKNimMod>.Inst.PlayAudio(filePath,
                            msg.AudioAttachment.FileExtension);
                    });
                }
            }
            else if (msgType == WKNIMMessageType.kNIMMessageTypeFile ||
                     msgType == WKNIMMessageType.kNIMMessageTypeLocation ||
                     msgType == WKNIMMessageType.kNIMMessageTypeNotification ||
                     msgType == WKNIMMessageType.kNIMMessageTypeRobot ||
                     msgType == WKNIMMessageType.kNIMMessageTypeUnknown ||
                     msgType == WKNIMMessageType.kNIMMessageTypeVideo
            )
            {
                // Unsupported types show a fixed notice saying this message type cannot be viewed
                // yet.
                msgTex.SetText("该消息类型当前不可查看");
                msgTex.gameObject.SetActive(true);
            }
            else if (msgType == WKNIMMessageType.kNIMMessageTypeImage)
            {
                imgMsg.gameObject.SetActive(true);
                // cellType -1 gets the "image received" wording in a translucent grey; otherwise
                // it reads "image sent". Both end with a link-coloured "go and view now".
                string tmpS = cellData.cellType == -1
                    ? "<color='#EBEBF5af'>已接受图片,</color> <color='#2683CB'>立刻前去查看</color>"
                    : "<color='#EBEBF5'>已发送图片,</color> <color='#2683CB'>立刻前去查看</color>";
                imgMsg.relatedGameObject[0].GetComponent<UIText>().SetText(tmpS);
                panelRectTransform.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                panelRectTransform.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    // A tap opens DlgWKPrivateMsg with these parameters and the chat dialog's Uid,
                    // then closes the chat dialog.
                    object[] param = {0, DlgWKChatRoomPrivateChat._ins.Uid, 1};
                    System.Action close = delegate { };
                    DlgWKPrivateMsg._ins.Open(close, null, param);
                    DlgWKChatRoomPrivateChat._ins.Close();
                });
            }
            else if (msgType == WKNIMMessageType.kNIMMessageTypeCustom)
            {
                // The JSON payload is Extention when it is non-empty. Otherwise it is
                // CustomContent as a string, with the literal four-character sequences
                // backslash-r-backslash-n removed.
                var msg = cellData.nimMsg as WKNIMCustomMessage<object>;
                var ext = string.IsNullOrEmpty(msg.Extention)
                    ? msg.CustomContent.ToString().Replace("\\r\\n", "")
                    : msg.Extention;
                // The same payload is parsed up to three times as different shapes: type 11 gift,
                // type 13/14 box, and type 20 invite. This first parse has no try, so malformed
                // JSON throws out of SetData before the layout step.
                var response = Newtonsoft.Json.JsonConvert.DeserializeObject<WKNimMsgExtResponse>(ext);
                if (response != null && response.type == 11)
                {
                    imgMsg.gameObject.SetActive(true);
                    var txt = imgMsg.relatedGameObject[0].GetComponent<UIText>();
                    // The gift line reads "you sent" when the payload uid is the current user and
                    // "sent to you" otherwise, followed by title x number.
                    string dataText = response.uid == Selrevio.Const.Store.userData.uid
                        ? $"<color='#75612B'>您送出</color> <color='#FF6691'>{response.title}x{response.number}</color>"
                        : $"<color='#75612B'>送给您</color> <color='#FF6691'>{response.title}x{response.number}</color>";
                    txt.SetText(dataText);
                }
                else
                {
                    imgMsg.gameObject.SetActive( false);
                }

                WKNimMsgExtitonOpenSendResponse openSendResponse = null;
                try
                {
                    openSendResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<WKNimMsgExtitonOpenSendResponse>(ext);
                }
                catch (Exception e)
                {
                    Debugger.LogError(e.ToString());
                }

                if (openSendResponse != null && openSendResponse.data != null &&
                    (openSendResponse.type == 13 || openSendResponse.type == 14))
                {
                    imgMsg.gameObject.SetActive(true);
                    var datum = default(WKNimMsgExtitonOpenSendDatum);
                    if (openSendResponse.data.Count > 0)
                    {
                        datum = openSendResponse.data[0];
                    }

                    // Without recipients the item count defaults to "1" and the recipient name is
                    // empty. Otherwise the first recipient supplies the count and is shown as
                    // "you" when it is the current user.
                    var goodNum = "1";
                    var number = "";
                    if (datum.uids != null && datum.uids.Count > 0)
                    {
                        goodNum = datum.uids[0].num.ToString();
                        if (datum.uids[0].uid == Selrevio.Const.Store.userData.uid)
                        {
                            number = "您";
                        }
                        else
                        {
                            number = datum.uids[0].nickname;
                        }
                    }

                    // SenderID is a string, so it is compared with the current uid converted to
                    // text.
                    var aname = cellData.nimMsg.SenderID == Selrevio.Const.Store.userData.uid.ToString()
                        ? "您"
                        : cellData.nimMsg.SenderName;
                    // Worked example: the current user sends a type 14 message with box "B",
                    // box_num 2, title "T" and no recipients. The line reads you opened B x2,
                    // obtained T x1, each part in its own colour.
                    var open = openSendResponse.type == 13 ? $"送给{number}" : $"打开";

                    var strGift = $"<color='#FF6691'>{datum.box_name}x{datum.box_num}</color>";
                    var strSerial = $"<color='#FF6691'>{datum.title}x{goodNum}</color>";
                    var txt = imgMsg.relatedGameObject[0].GetComponent<UIText>();
                    var strKai = $"<color='#75612B'>{aname}{open}</color>";
                    var strHuo = $"<color='#75612B'>获得</color>";
                    var dataText = $"{strKai}{strGift}{strHuo}{strSerial}";
                    Debugger.LogError(dataText);
                    txt.SetText(dataText);
                }
                else
                {
                    // A type 11 payload, or one that failed to parse, keeps the item visibility
                    // chosen by the gift check above.
                    if (openSendResponse != null && openSendResponse.type != 11)
                    {
                        imgMsg.gameObject.SetActive( false);
                    }
                }

                // A type 20 payload overrides the earlier text. Invites with typeid 32 get the
                // game-invite wording, any other typeid gets the not-viewable notice, and a tap
                // opens the same dialog as the image row.
                if (response != null && response.type == 20)
                {
                    imgMsg.gameObject.SetActive( true);
                    var inviteResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<WKNimMsgInviteResponse>(ext);
                    var txt = inviteResponse != null && inviteResponse.typeid == 32
                        ? "<color='#6C6C80'>收到游戏邀请, </color> <color='#2683CB'>立刻前去查看</color>"
                        : "该消息类型当前不可查看";
                    var uiTxt = imgMsg.relatedGameObject[0].GetComponent<UIText>();
                    uiTxt.SetText(txt);
                    panelRectTransform.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                    panelRectTransform.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                    {
                        object[] param = {0, DlgWKChatRoomPrivateChat._ins.Uid, 1};
                        System.Action close = delegate { };
                        DlgWKPrivateMsg._ins.Open(close, null, param);
                        DlgWKChatRoomPrivateChat._ins.Close();
                    });
                }
            }
            
            // The layout is rebuilt before rect.height is read, so the height reflects the new
            // content. The loop rebuilds the panel again once per LayoutGroup under it, the
            // panel's own group included.
            LayoutRebuilder.ForceRebuildLayoutImmediate(panelRectTransform);
            var layoutGroups = panelRectTransform.GetComponentsInChildren<LayoutGroup>();
            if (layoutGroups != null)
            {
                for (int i = 0; i < layoutGroups.Length; i++)
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(panelRectTransform);
                }
            }

            // Rows are never shorter than 81: a measured height of 60 is stored as 81.
            cellData.cellSize = Mathf.Max(81,panelRectTransform.rect.height);
        }
    }

    public void SetIcon(string iconUrl)
    {
        // The Unity null check skips a destroyed view, and an inactive view or one not yet filled
        // by SetData is skipped too.
        if (this != null && this.isActiveAndEnabled && imgIcon !=null)
        {
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(iconUrl, imgIcon);
        }
    }
}
