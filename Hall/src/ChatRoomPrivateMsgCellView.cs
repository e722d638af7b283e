/*
 * Renders one private chat message row from a PrivateMsgCellData and records the row's laid-out
 * height in its cellSize. The sign of cellType tells incoming (1) from own (-1) messages, and a
 * branch on the message type fills text, audio, image, gift-card or placeholder content. Audio
 * clips are looked up by MD5 in the chat dialog's AudioDownloadDic, which all rows share. On a
 * miss the clip is downloaded, written under persistentDataPath and cached, and it is wired for
 * playback if the row still shows that message. The avatar and the download finish asynchronously,
 * so their callbacks check the cell again before touching it.
 */
using EnhancedUI.EnhancedScroller;
using GameCode.Scripts.Manager;
using NIM;
using NIM.Messagelog;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using Selrevio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Const = Selrevio.Const;

public class ChatRoomPrivateMsgCellView : MonoBehaviour
{
    /// <summary>
    /// Slots used by SetData: 0 bubble panel, 1 avatar image, 2 text, 3 card, 4 audio animation, 5
    /// unread dot.
    /// </summary>
    public GameObject[] relatedGameObject;
    /// <summary>
    /// The data last passed to SetData; the download callback compares it with its own data to
    /// detect that this row now shows another message.
    /// </summary>
    private PrivateMsgCellData boundCellData;

    public void SetData(PrivateMsgCellData cellData)
    {
        this.boundCellData = cellData;
        // Only cellType 1 or -1 is rendered; any other value leaves the row and cellSize
        // untouched.
        if (Math.Abs(cellData.cellType) == 1)
        {
            var panelRectTransform = relatedGameObject[0].GetComponent<RectTransform>();
            var icon = relatedGameObject[1].GetComponent<UIImage>();
            var content = relatedGameObject[2].GetComponent<UITextMeshPro>();
            var card = relatedGameObject[3].GetComponent<UIItem>();
            var audioTip = relatedGameObject[4];
            var noReadImg = relatedGameObject[5];


            // Incoming messages show the unread dot until their log status is read.
            if (cellData.cellType == 1)//对方发的消息
            {
                if (cellData.nimMsg.MsgLogStatus == NIMMsgLogStatus.kNIMMsgLogStatusRead)// 已读
                {
                    noReadImg.SetActive(false);
                }
                else
                {
                    noReadImg.SetActive(true);
                }
            }
            if (cellData.cellType == -1)//自己发的消息
            {
                // Own messages start with the dot hidden; the audio branch may show it again.
                relatedGameObject[5].gameObject.SetActive(false);
            }

            //==========设置头像
            IxsaRa.Singleton<TW_NimMod>.Inst.QueryUserCard(cellData.nimMsg.SenderID, nameCard =>
            {
                // The name card callback may arrive off Unity's main thread, so the avatar is
                // applied there; a missing card or icon URL leaves the current image as it is.
                NIM.Dispatcher.QueueOnMainThread(() =>
                {
                    if (nameCard == null || string.IsNullOrEmpty(nameCard.IconUrl))
                    {
                        return;
                    }

                    // Unity's overloaded null check catches a cell destroyed while the lookup was
                    // pending.
                    if (this != null && this.isActiveAndEnabled && icon != null)
                    {
                        HttpLoad.inst.LoadGif(nameCard.IconUrl, icon);
                    }
                });
            });


            //显示文字内容的控件
            content.gameObject.SetActive(cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeText || cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeAudio);
            audioTip.gameObject.SetActive(cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeAudio);
            if (cellData.nimMsg.MessageType != NIMMessageType.kNIMMessageTypeAudio)
            {
                // Only non-audio bubbles are cleared to a transparent image with no sprite.
                panelRectTransform.GetComponent<Image>().sprite = null;
                panelRectTransform.GetComponent<Image>().color = new Color32(255, 255, 255, 0);
            }
            //显示卡片内容的控件
            if (cellData.nimMsg.MessageType != NIMMessageType.kNIMMessageTypeCustom)
            {
                // The card stays visible only for custom messages; the image branch turns it back
                // on.
                card.gameObject.SetActive(false);
            }
            if (cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeText)
            {
                var msg = cellData.nimMsg as NIMTextMessage;
                string text = EmojiHelper.ReplaceEmojiToTMPText(msg?.TextContent);
                content.fontSize = 28;
                content.SetText(text);
                content.color = new Color32(0xEB, 0xEB, 0xF5, 153);
                // Clears any click listeners left from an earlier audio or image message shown in
                // this row.
                panelRectTransform.GetComponent<Button>().onClick.RemoveAllListeners();
            }
            else if (cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeAudio)
            {
                var msg = cellData.nimMsg as NIMAudioMessage;
                //转成小数位为0的int
                var duration = (int)Mathf.Round(msg.AudioAttachment.Duration / 1000f);
                if (duration < 1)
                {
                    duration = 1;
                }
                content.fontSize = 25;
                content.SetText(duration + "\"");
                content.color = new Color32(0x00, 0x00, 0x00, 255);

                panelRectTransform.GetComponent<HorizontalLayoutGroup>().padding.left = 10;
                panelRectTransform.GetComponent<HorizontalLayoutGroup>().padding.right = 10;

                // The bubble grows 15 units per second within 25 to 400: 3 s gives 45, 30 s gives
                // 450, which is capped at 400, and only a 1 s clip (15) hits the floor.
                content.GetComponent<LayoutElement>().preferredWidth = duration * 15;
                if (content.GetComponent<LayoutElement>().preferredWidth > 400)
                {
                    content.GetComponent<LayoutElement>().preferredWidth = 400;
                }
                if (content.GetComponent<LayoutElement>().preferredWidth <= 25)
                {
                    content.GetComponent<LayoutElement>().preferredWidth = 25;
                }
                // For own audio, the dot shows while the clip's substatus is None or AudioRead,
                // and None is first advanced to AudioRead with an empty callback; AudioPlayed or
                // any other substatus leaves the dot hidden.
                if (cellData.cellType == -1)
                {
                    Debugger.Log("=dbg= audio read state:" + cellData.nimMsg.MsgLogSubStatus);
                    if (cellData.nimMsg.MsgLogSubStatus == NIMMsgLogSubStatus.kNIMMsgLogSubStatusAudioRead)
                    {
                        //红点提示
                        relatedGameObject[5].gameObject.SetActive(true);
                    }
                    else if (cellData.nimMsg.MsgLogSubStatus == NIMMsgLogSubStatus.kNIMMsgLogSubStatusNone)
                    {
                        //红点提示
                        relatedGameObject[5].gameObject.SetActive(true);
                        MessagelogAPI.SetMsglogSubStatus(cellData.nimMsg.ClientMsgID, NIMMsgLogSubStatus.kNIMMsgLogSubStatusAudioRead, (resDetail, msgId) =>
                       {
                       });
                    }
                }

                //先根据消息的MD5查字典，查看是否已经下载过，否则开始下载
                string path;
                // A hit means the clip was already downloaded, so playback uses the cached path
                // and no new request is made.
                if (DlgChatRoomPrivateChat._ins.AudioDownloadDic.TryGetValue(msg.AudioAttachment.MD5, out path))
                {
                    Debugger.Log("=dbg= none download");
                    //已经下载好了，把消息中的路径替换为本地路径
                    panelRectTransform.GetComponent<Button>().onClick.RemoveAllListeners();
                    // A click runs the audio animation for the clip's length; for own messages it
                    // also hides the dot and marks the clip AudioPlayed, and then it plays the
                    // file.
                    panelRectTransform.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        audioTip.gameObject.GetComponent<UIImageFrame>().Duration = duration;
                        audioTip.gameObject.GetComponent<UIImageFrame>().enabled = true;

                        if (cellData.cellType == -1)
                        {
                            relatedGameObject[5].gameObject.SetActive(false);
                            MessagelogAPI.SetMsglogSubStatus(cellData.nimMsg.ClientMsgID, NIMMsgLogSubStatus.kNIMMsgLogSubStatusAudioPlayed, (resDetail, msgId) =>
                           {
                           });
                        }
                        IxsaRa.Singleton<TW_NimMod>.Inst.PlayAudio(path, msg.AudioAttachment.FileExtension);
                    });
                }
                else if (IsPlainFileName($"{msg.AudioAttachment.MD5}.{msg.AudioAttachment.FileExtension}"))
                {
                    Debugger.Log($"=dbg= download:{msg.AudioAttachment.RemoteUrl}");
                    ResourceManager.instance.W3Load(msg.AudioAttachment.RemoteUrl, $"{msg.AudioAttachment.MD5}.{msg.AudioAttachment.FileExtension}", Path.Combine(Application.persistentDataPath, "nim_audio"), (url, s, s2, w) =>
                    {
                        // The callback joins its second argument to persistentDataPath, and a
                        // result that resolves outside that folder is dropped without caching or
                        // writing.
                        string filePath = Path.Combine(Application.persistentDataPath, s);
                        if (!IsInsideFolder(Application.persistentDataPath, filePath))
                        {
                            return;
                        }
                        // The path is cached before the bytes are written, so later lookups for
                        // this MD5 take the dictionary branch.
                        DlgChatRoomPrivateChat._ins.AudioDownloadDic[msg.AudioAttachment.MD5] = filePath;
                        File.WriteAllBytes(filePath, w.bytes);

                        // The handler is attached only while the chat dialog is open and this
                        // row still shows the same message. Otherwise the file stays cached and
                        // the next SetData takes the dictionary branch.
                        if (DlgChatRoomPrivateChat._ins.m_OnOpen && this.boundCellData == cellData)
                        {
                            panelRectTransform.GetComponent<Button>().onClick.RemoveAllListeners();
                            panelRectTransform.GetComponent<Button>().onClick.AddListener(() =>
                            {
                                Debugger.Log("=dbg= onClick Audio Item:" + DlgChatRoomPrivateChat._ins.AudioDownloadDic[msg.AudioAttachment.MD5]);

                                audioTip.gameObject.GetComponent<UIImageFrame>().Duration = duration;
                                audioTip.gameObject.GetComponent<UIImageFrame>().enabled = true;

                                Debugger.Log("=dbg= onClick Audio Item celltype:" + cellData.cellType);
                                if (cellData.cellType == -1)
                                {
                                    Debugger.Log("=dbg= onClick Audio Item:" + cellData.cellType);
                                    relatedGameObject[5].gameObject.SetActive(false);
                                    MessagelogAPI.SetMsglogSubStatus(cellData.nimMsg.ClientMsgID, NIMMsgLogSubStatus.kNIMMsgLogSubStatusAudioPlayed, (resDetail, msgId) =>
                                    {
                                    });
                                }
                                // Plays from the path captured in this callback, not from the
                                // dictionary.
                                IxsaRa.Singleton<TW_NimMod>.Inst.PlayAudio(filePath, msg.AudioAttachment.FileExtension);
                            });
                        }
                    });
                }
            }
            else if (cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeNotification
                    || cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeLocation
                     || cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeFile
                      || cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeRobot
                       || cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeVideo
                        || cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeUnknown
                )
            {
                // Notification, location, file, robot, video and unknown messages show a fixed
                // notice that the type cannot be viewed.
                content.SetText(string.Format("该消息类型当前不可查看"));
                content.gameObject.SetActive(true);
            }
            else if (cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeImage)
            {
                //图片消息：跳转到图片详情页
                card.gameObject.SetActive(true);
                // Image messages show a two-colour rich-text card, and the first colour is
                // translucent for own messages.
                string content_msg = cellData.cellType == -1 ? "<color='#EBEBF5af'>图片消息,</color> <color='#2683CB'>立刻前去查看</color>" : "<color='#EBEBF5'>图片消息,</color> <color='#2683CB'>立刻前去查看</color>";
                card.relatedGameObject[0].GetComponent<UIText>().SetText(content_msg);
                panelRectTransform.GetComponent<Button>().onClick.RemoveAllListeners();
                panelRectTransform.GetComponent<Button>().onClick.AddListener(() =>
                {
                    // A click opens the float dialog, closes this chat and opens DlgPrivateMsg
                    // with 0, this chat's Uid and 1 as parameters.
                    object[] param = { 0, DlgChatRoomPrivateChat._ins.Uid, 1, };
                    DlgFloat._ins.Open();
                    DlgChatRoomPrivateChat._ins.Close();

                    DlgPrivateMsg._ins.Open(() => { }, null, param);
                });
            }
            else if (cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeCustom)
            {
                var msg = cellData.nimMsg as NIMCustomMessage<object>;
                // The JSON comes from Extention when set; otherwise it comes from CustomContent
                // with literal backslash-r-backslash-n sequences stripped.
                var msgJson = string.IsNullOrEmpty(msg.Extention) ? msg.CustomContent.ToString().Replace("\\r\\n", "") : msg.Extention;
                Debugger.Log($"[dbg] giftMsg.msgJson={msgJson}");
                var nimResponse = JsonConvert.DeserializeObject<NimMsgExtResponse>(msgJson);
                // Only a payload of type 11 becomes a gift card; other types or a null result hide
                // the card.
                if (nimResponse != null && nimResponse.type == 11)
                {
                    card.gameObject.SetActive(true);
                    UIText content_ = card.relatedGameObject[0].GetComponent<UIText>();
                    string content_str = nimResponse.uid != Const.Store.userData.uid ? $"送给您{nimResponse.title}*{nimResponse.number}" : $"您送出{nimResponse.title}*{nimResponse.number}";
                    // A gift whose uid differs from the current user's reads as received,
                    // otherwise as sent, with the title and count in the highlight colour.
                    string content_msg = nimResponse.uid != Const.Store.userData.uid ? "<color='#EBEBF5'>送给您</color> <color='#FF6691'>" + nimResponse.title + "*" + nimResponse.number + "</color>" : "<color='#EBEBF5af'>您送出</color> <color='#FF6691'>" + nimResponse.title + "*" + nimResponse.number + "</color>";
                    content_.SetText(content_msg);
                }
                else
                {
                    card.gameObject.SetActive(false);
                }
            }

            //强制更新UI  判断是长消息还是短消息
            LayoutRebuilder.ForceRebuildLayoutImmediate(panelRectTransform);
            // GetComponentsInChildren includes the panel's own group, so the panel is rebuilt once
            // and then once more per group found: with two groups found it is rebuilt three times.
            var layouts = panelRectTransform.GetComponentsInChildren<LayoutGroup>();
            if (layouts != null)
            {
                for (int i = 0; i < layouts.Length; i++)
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(panelRectTransform);
                }
            }
            // The row is at least 81 high: a 60-high bubble reports 81, and a 140-high one reports
            // 140.
            cellData.cellSize = Mathf.Max(81, panelRectTransform.rect.height);
        }
    }

    /// <summary>
    /// Accepts a bare file name only; it rejects an empty name, ".", "..", names with invalid
    /// file-name characters and names with either slash.
    /// </summary>
    private static bool IsPlainFileName(string name)
    {
        return !string.IsNullOrEmpty(name)
            && name != "." && name != ".."
            && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
            && name.IndexOf('/') < 0 && name.IndexOf('\\') < 0;
    }

    private static bool IsInsideFolder(string baseFolder, string filePath)
    {
        // The base gets exactly one trailing separator, so a sibling folder such as "data2" cannot
        // pass a prefix test for "data"; the comparison is ordinal and case-sensitive.
        string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(filePath);
        return fullPath.StartsWith(basePath, StringComparison.Ordinal);
    }
}
