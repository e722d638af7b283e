/*
 * Renders one row of a private-chat list from a PrivateMsgCellData. SetData picks a layout by
 * cellType: 1 or -1 gives a message bubble, and any other value gives a centered time or notice
 * line. It fills text, audio, image, gift, box-opening, invite or room-jump content from the NIM
 * message, wires the row's click handler, and writes the measured row height back into
 * cellData.cellSize. An image whose target is inactive is not fetched at once; its URL is stored
 * with a cleared loaded flag, and OnEnable starts the pending load when the cell is shown again.
 * Every fetch made here through LoadImageFromUrl resolves the URL with a HEAD request before
 * handing it to HttpLoad.
 */
using System;
using System.Collections;
using Game;
using GameCode.Scripts.Manager;
using Hall;
using NIM;
using NIM.Messagelog;
using NIM.User;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class PrivateMsgCellView : MonoBehaviour
{
    /// <summary>
    /// Slot array wired in the editor, and its meaning depends on the layout. In the bubble layout
    /// the code reads 0 as the panel, 1 the avatar, 2 the text, 3 the picture, 4 the gift item, 5
    /// the box-row template, 6 the bubble, 7 the audio icon, 8 a status mark, 9 the box rows'
    /// parent, 10 the invite card and 11 the jump card. In the other layout, 0 holds the text line
    /// and 1 an image card.
    /// </summary>
    public GameObject[] relatedGameObject;

    /// <summary>
    /// Avatar URL kept for a later load when the avatar query answers while the cell is not active;
    /// OnEnable consumes it.
    /// </summary>
    private string iconUrl = "";

    /// <summary>
    /// Pending URLs for images that were inactive when SetData ran. Each Set*Url helper stores one
    /// URL and clears its flag, so with several box rows only the last row's URLs are kept.
    /// </summary>
    private string boxUrl = "";
    private string boxGiftUrl = "";
    private string imageMsgImgUrl = "";
    private string giftMsgImgUrl = "";
    /// <summary>
    /// Each flag is set by the completion callback passed to HttpLoad in OnEnable, and it stops
    /// OnEnable from fetching the same URL again on a later enable.
    /// </summary>
    private bool iconLoaded = false;
    private bool boxLoaded = false;
    private bool boxGiftLoaded = false;
    private bool imageMsgImgLoaded = false;
    private bool giftMsgImgLoaded = false;
    /// <summary>
    /// Copy of the panel layout's padding, captured on the first bubble SetData. Later calls
    /// restore left and right from it, because the invite and jump-to-room branches zero one side.
    /// </summary>
    private RectOffset panelPadding;
    /// <summary>
    /// Copy of cellData.cellType. It stays 0 until SetData runs with a nonzero type, and while it
    /// is 0 OnEnable does nothing.
    /// </summary>
    private int dataType = 0;
    /// <summary>
    /// Message this view currently shows. The audio download callback compares against it so it
    /// does not wire a listener onto a cell that was rebound meanwhile.
    /// </summary>
    private PrivateMsgCellData boundCellData;

    /// <summary>
    /// Starts the loads left pending by SetData. Each image is fetched only if its URL is non-empty
    /// and its flag is still false, and the flag turns true only when HttpLoad calls back.
    /// Re-enabling the cell before a load completes can therefore start the same fetch again. The
    /// slot paths here must match the ones SetData reads.
    /// </summary>
    public void OnEnable()
    {
        // A cellType of 0 means SetData has not bound bubble or notice data, so there is nothing
        // to resume.
        if (dataType == 0) return;
        if (!iconLoaded && !string.IsNullOrEmpty(iconUrl))
        {
            var icon = relatedGameObject[1].GetComponent<UIImage>();
            LoadImageFromUrl(iconUrl, icon, () =>
            {
                iconLoaded = true;
            });
        }

        if (!boxLoaded && !string.IsNullOrEmpty(boxUrl))
        {
            // The box icons live in slot 5, the box-row template, at its own slots 4 and 6.
            // SetBoxUrl and SetBoxGiftUrl record URLs taken from the instantiated copies, but here
            // the load goes to the template.
            var box = relatedGameObject[5].GetComponent<UIItem>()
                .relatedGameObject[4].GetComponent<UIImage>();
            LoadImageFromUrl(boxUrl, box, () =>
            {
                boxLoaded = true;
            });
        }
        if (!boxGiftLoaded && !string.IsNullOrEmpty(boxGiftUrl))
        {
            var boxGift = relatedGameObject[5].GetComponent<UIItem>()
                .relatedGameObject[6].GetComponent<UIImage>();
            LoadImageFromUrl(boxGiftUrl, boxGift, () =>
            {
                boxGiftLoaded = true;
            });
        }
        if (!imageMsgImgLoaded && !string.IsNullOrEmpty(imageMsgImgUrl))
        {
            var imageMsgImg = relatedGameObject[3].GetComponent<UIImage>();
            LoadImageFromUrl(imageMsgImgUrl, imageMsgImg, () =>
            {
                imageMsgImgLoaded = true;
            });
        }
        if (!giftMsgImgLoaded && !string.IsNullOrEmpty(giftMsgImgUrl))
        {
            var giftMsgImg = relatedGameObject[4].GetComponent<UIItem>()
                .relatedGameObject[0].GetComponent<UIImage>();
            LoadImageFromUrl(giftMsgImgUrl, giftMsgImg, () =>
            {
                giftMsgImgLoaded = true;
            });
        }
    }

    /// <summary>
    /// Binds cellData to this view. The branches must stay in order: shared resets first, then the
    /// type-specific content, then the forced layout rebuild, and only then the height measurement
    /// stored in cellData.cellSize for the list.
    /// </summary>
    public void SetData(PrivateMsgCellData cellData)
    {
        this.dataType = cellData.cellType;
        this.boundCellData = cellData;
        
        // Math.Abs lets 1 and -1 share the bubble layout, and later checks tell the two sides
        // apart. For example, only type 1 shows the status mark for a refused message, and only
        // type -1 tracks the audio played state.
        if (Math.Abs(cellData.cellType) == 1 )
        {
            RectTransform panelRectTrsf = relatedGameObject[0].GetComponent<RectTransform>();
            UIImage icon = relatedGameObject[1].GetComponent<UIImage>();
            UITextMeshPro msgTextTMP = relatedGameObject[2].GetComponent<UITextMeshPro>();
            UIImage msgImgIcon = relatedGameObject[3].GetComponent<UIImage>();
            UIItem msgGift = relatedGameObject[4].GetComponent<UIItem>();
            GameObject msgBox =relatedGameObject[6].gameObject;
            GameObject msgGiftBox= relatedGameObject[5].gameObject;
            GameObject audioTip = relatedGameObject[7].gameObject;
            GameObject isRead = relatedGameObject[8].gameObject;
            Transform bottomTr = relatedGameObject[9].transform;
            GameObject gameInvite = relatedGameObject[10].gameObject;
            GameObject extendMsgJumpToRoom = relatedGameObject[11].gameObject;
            // The invite and jump cards are hidden on every bind, so a reused cell does not keep a
            // card from its previous message. The branches below turn them back on only when they
            // apply.
            gameInvite.SetActive(false);
            if (extendMsgJumpToRoom != null) extendMsgJumpToRoom.SetActive(false);
            var panelLayout = panelRectTrsf.GetComponent<HorizontalLayoutGroup>();
            // The padding is captured once, so a later bind that has zeroed one side cannot
            // overwrite the baseline.
            if (panelPadding == null) panelPadding = new RectOffset(panelLayout.padding.left, panelLayout.padding.right, panelLayout.padding.top, panelLayout.padding.bottom);
            panelLayout.padding.left = panelPadding.left;
            panelLayout.padding.right = panelPadding.right;

            if (cellData.cellType == 1 && cellData.nimMsg.MsgLogStatus == NIMMsgLogStatus.kNIMMsgLogStatusRefused)
            {
                isRead.SetActive(true);
            }
            else
            {
                isRead.SetActive(false);
            }
            // Slot 8 is the same object as isRead. Type -1 never shows the refused mark, and the
            // audio branch below may show it again as the unplayed dot.
            if (cellData.cellType == -1)
            {
                relatedGameObject[8].gameObject.SetActive(false);
            }
            // 聊天消息
            TW_NimMod.Inst.QueryUserCard(cellData.nimMsg.SenderID, card =>
            {
                // The card callback may arrive on another thread. The Unity work is queued to the
                // main thread, where `this != null` also catches a view that Unity has already
                // destroyed.
                NIM.Dispatcher.QueueOnMainThread(() =>
                {
                    if(card!=null && !string.IsNullOrEmpty(card.IconUrl))

                    {
                        // If the cell is hidden by then, the URL is parked in iconUrl, and
                        // OnEnable loads it through LoadImageFromUrl instead.
                        if (this != null && this.isActiveAndEnabled && icon != null)
                        {
                            HttpLoad.inst.LoadGif(card.IconUrl, icon);
                        }
                        else
                        {
                            iconLoaded = false;
                            iconUrl = card.IconUrl;
                        }
                    }
                });
            });

            // Visibility is set from the message type before the branches run. Text and audio
            // share the text label, and the bubble is hidden only for images. The gift row and box
            // rows are hidden here for every type except custom, which decides them itself.
            msgTextTMP.gameObject.SetActive(cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeText || cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeAudio);
            audioTip.gameObject.SetActive(cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeAudio);
            msgImgIcon.gameObject.SetActive(cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeImage);
            msgBox.SetActive(cellData.nimMsg.MessageType != NIMMessageType.kNIMMessageTypeImage);
            if (cellData.nimMsg.MessageType != NIMMessageType.kNIMMessageTypeCustom)
            {
                msgGift.gameObject.SetActive(false);
                bottomTr.gameObject.SetActive(false);
            }

            // Clears the click handlers from any previous bind. Each branch that needs a click
            // adds its own, and text and unsupported types end up with none.
            panelRectTrsf.GetComponent<Button>().onClick.RemoveAllListeners();
            if (cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeText)
            {
                var content = (cellData.nimMsg as NIMTextMessage)?.TextContent;
                content = EmojiHelper.ReplaceEmojiToTMPText(content);
                msgTextTMP.fontSize = 34f;
                msgTextTMP.SetText(content);
            }
            else if (cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeAudio)
            {
                var msg = cellData.nimMsg as NIMAudioMessage;
                // Converts milliseconds to whole seconds, with a floor of 1. For example, 2600 ms
                // becomes 2.6, which rounds to 3, and 300 ms becomes 0.3, which rounds to 0 and is
                // then raised to 1.
                var duration = (int)Mathf.Round(msg.AudioAttachment.Duration / 1000.0f);
                if (duration < 1)
                {
                    duration = 1;
                }

                msgTextTMP.fontSize = 25f;
                msgTextTMP.SetText(duration + "\"");
                // The label width grows by 15 per second and is clamped to 26–400. A 3 s clip gets
                // 45, 1 s gives 15 and is raised to 26, and 30 s gives 450 and is capped at 400.
                msgTextTMP.GetComponent<LayoutElement>().preferredWidth = duration * 15;
                if(msgTextTMP.GetComponent<LayoutElement>().preferredWidth > 400 )
                {
                    msgTextTMP.GetComponent<LayoutElement>().preferredWidth = 400 ;
                }
                if(msgTextTMP.GetComponent<LayoutElement>().preferredWidth <= 26 )
                {
                    msgTextTMP.GetComponent<LayoutElement>().preferredWidth = 26 ;
                }

                // read
                if (cellData.cellType == -1)
                {
                    Debugger.Log("=dev= audio read state:"+cellData.nimMsg.MsgLogSubStatus);
                    // On the received side the unplayed dot shows for both NotPlaying and None. A
                    // None status is also written back as NotPlaying through MessagelogAPI, so
                    // later binds take the first branch.
                    if(cellData.nimMsg.MsgLogSubStatus==NIMMsgLogSubStatus.kNIMMsgLogSubStatusNotPlaying){
                        relatedGameObject[8].gameObject.SetActive(true);
                    }
                    else if(cellData.nimMsg.MsgLogSubStatus==NIMMsgLogSubStatus.kNIMMsgLogSubStatusNone){
                        relatedGameObject[8].gameObject.SetActive(true);
                        MessagelogAPI.SetMsglogSubStatus(cellData.nimMsg.ClientMsgID,NIMMsgLogSubStatus.kNIMMsgLogSubStatusNotPlaying, (code, msgId)=> { });
                    }
                }

                // download
                if (!DlgPrivateMsg._ins.AudioDownloadDic.TryGetValue(msg.AudioAttachment.MD5 ,out var path))
                {
                    Debugger.Log("=dev= download:"+msg.AudioAttachment.RemoteUrl);
                    ResourceManager.instance.W3Load(
                        msg.AudioAttachment.RemoteUrl,
                        $"{msg.AudioAttachment.MD5}.{msg.AudioAttachment.FileExtension}",
                        Application.persistentDataPath,
                        (url, s, s2, w) =>
                        {
                            // The file is saved under persistentDataPath, using only the file-name
                            // part of the path W3Load reports. The path goes into the cache before
                            // the bytes are written.
                            var filePath = System.IO.Path.Combine(Application.persistentDataPath, System.IO.Path.GetFileName(s));
                            DlgPrivateMsg._ins.AudioDownloadDic[msg.AudioAttachment.MD5] = filePath;
                            System.IO.File.WriteAllBytes(filePath, w.bytes);
                            // The play listener is attached only after the bytes are written, and
                            // only while the dialog is open and this cell still shows the same
                            // message. Until then, this branch adds no listener of its own.
                            if (DlgPrivateMsg._ins.isOpen && this.boundCellData == cellData)
                            {
                                panelRectTrsf.GetComponent<Button>().onClick.RemoveAllListeners();
                                panelRectTrsf.GetComponent<Button>().onClick.AddListener(
                                    () =>
                                    {
                                        // The handler captures filePath and duration from this
                                        // download. Clicking starts the audio icon's frame
                                        // animation for the clip length, clears the unplayed dot
                                        // and marks the message Played when the cell is on the -1
                                        // side, then plays the file.
                                        Debugger.Log("=dev= onClick Audio Item:"+DlgPrivateMsg._ins.AudioDownloadDic[msg.AudioAttachment.MD5]);
                                        var msgframe = audioTip.gameObject.GetComponent<UIImageFrame>();
                                        msgframe.Duration =duration;
                                        msgframe.enabled = true;
                                        
                                        
                                        Debugger.Log("=dev= onClick Audio Item celltype:"+cellData.cellType);
                                        // read
                                        if (cellData.cellType == -1)
                                        {
                                            Debugger.Log("=dev= onClick Audio Item:"+cellData.cellType);
                                            relatedGameObject[8].gameObject.SetActive(false);
                                            MessagelogAPI.SetMsglogSubStatus(cellData.nimMsg.ClientMsgID,NIMMsgLogSubStatus.kNIMMsgLogSubStatusPlayed, (code, msgId)=> { });
                                        }
                                        TW_NimMod.Inst.PlayAudio(filePath, msg.AudioAttachment.FileExtension);
                                    }
                                );
                            }
                        });
                        
                }
                else
                {
                    Debugger.Log("=dev= none download");
                    // Cached path: the same click behavior as the download branch, but it plays
                    // the path read from the dictionary at bind time.
                    panelRectTrsf.GetComponent<Button>().onClick.RemoveAllListeners();
                    panelRectTrsf.GetComponent<Button>().onClick.AddListener(
                        () =>
                        {
                            var msgframe = audioTip.gameObject.GetComponent<UIImageFrame>();
                            msgframe.Duration =duration;
                            msgframe.enabled = true;
                            //read
                            if (cellData.cellType == -1)
                            {
                                relatedGameObject[8].gameObject.SetActive(false);
                                MessagelogAPI.SetMsglogSubStatus(cellData.nimMsg.ClientMsgID,NIMMsgLogSubStatus.kNIMMsgLogSubStatusPlayed, (code, msgId)=> { });
                            }
                            
                            TW_NimMod.Inst.PlayAudio(path, msg.AudioAttachment.FileExtension);
                         }
                    );
                }
            }
            else if (cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeFile ||
                     cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeLocation ||
                     cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeNotification ||
                     cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeRobot ||
                     (int)cellData.nimMsg.MessageType == 1000 ||
                     cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeVideo)
            {
                // Types the view does not render, including the raw value 1000, fall back to a
                // fixed notice text in the label.
                msgTextTMP.SetText("该消息类型当前不可查看");
                msgTextTMP.gameObject.SetActive(true);
            }
            else if (cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeImage)
            {
                var nimImageMessage = (cellData.nimMsg as NIMImageMessage)!;
                Debugger.Log("私信内 img url:" + nimImageMessage.ImageAttachment.RemoteUrl);
                // An inactive picture slot cannot be filled now, so its URL is parked for
                // OnEnable.
                if (msgImgIcon.gameObject.activeSelf)
                {
                    LoadImageFromUrl(nimImageMessage.ImageAttachment.RemoteUrl, msgImgIcon);
                }
                else
                {
                    SetImageMsgImgUrl(nimImageMessage.ImageAttachment.RemoteUrl);
                }
                if (nimImageMessage.ImageAttachment.Width > 0 && nimImageMessage.ImageAttachment.Height > 0 )
                {
                    // 图片显示最大宽高限定
                    int maxWidth = 270;  
                    int maxHeight  = 270; 
                
                    // The helper gets the source size and the 270×270 limits, and the size it
                    // returns becomes the picture's preferred layout size.
                    UIHelper.ScaleToFitLimitWH(nimImageMessage.ImageAttachment.Width,nimImageMessage.ImageAttachment.Height,
                        maxWidth,maxHeight, out var strIconSetWidth, out var strIconSetHeight );
                    LayoutElement layoutElement=msgImgIcon.GetComponent<LayoutElement>()!;

                    layoutElement.preferredWidth = strIconSetWidth;
                    layoutElement.preferredHeight = strIconSetHeight;
                    // Tapping a sized picture opens DlgShowImage with its remote URL and
                    // extension.
                    panelRectTrsf.GetComponent<Button>().onClick.RemoveAllListeners();
                    panelRectTrsf.GetComponent<Button>().onClick.AddListener(
                        () =>
                        {
                            var data = new ShowImageData
                            {
                                Url = nimImageMessage.ImageAttachment.RemoteUrl,
                                FileExtension = nimImageMessage.ImageAttachment.FileExtension
                            };
                            DlgShowImage._ins.Open(null, null, data);
                        });
                }
                else
                {
                    // A picture with a width or height of 0 is hidden and gets no click handler.
                    msgImgIcon.gameObject.SetActive(false);
                }
            }
            else if ((int)cellData.nimMsg.MessageType == 3000)
            {
                // The raw value 3000 maps to the jump-to-room message class. If the cast fails or
                // slot 11 is empty, nothing in this branch runs.
                var data = cellData.nimMsg as NimSelreVioExtendMsgJumpToRoom;
                if (extendMsgJumpToRoom != null && data!=null)
                {
                    extendMsgJumpToRoom.SetActive(true);
                    msgBox.SetActive(false);
                    //ui 处理 页面元素
                    if (cellData.cellType == -1)
                    {
                        // The card sits flush on its side: type -1 drops the left padding and type
                        // 1 the right. The start of SetData restores both sides on the next bind.
                        panelRectTrsf.GetComponent<HorizontalLayoutGroup>().padding.left = 0;
                    }
                    else if (cellData.cellType == 1)
                    {
                        panelRectTrsf.GetComponent<HorizontalLayoutGroup>().padding.right = 0;
                    }
                    var txt = extendMsgJumpToRoom.GetComponent<UIItem>()
                        .relatedGameObject[0].GetComponent<UIText>();
                    var str = $"我正在玩<color='#27B5FEFF'>{data.title}</color>";
                    txt.SetText(str);

                    panelRectTrsf.GetComponent<Button>().onClick.RemoveAllListeners();
                    panelRectTrsf.GetComponent<Button>().onClick.AddListener(
                        () =>
                        {
                            // A tap closes the chat-room dialog only when the target cid differs
                            // from the current room. It then asks TW_RoomMod for the room, marked
                            // as entered from private chat, and closes the private-message dialog.
                            if (data.cid != TW_RoomMod.Inst.Cid)
                            {
                                DlgChatRoom._ins.Close();
                            }
                            TW_RoomMod.Inst.GetRoomInfo(data.cid, true,null, false, 0, EnterRoomType.PrivateChat);
                            DlgPrivateMsg._ins.Close();
                        });

                    var content = extendMsgJumpToRoom.GetComponent<UIItem>()
                        .relatedGameObject[2].transform.rectTransform();
                    // The card content is rebuilt once, then again once for each LayoutGroup found
                    // under it, so nested groups get repeated passes to settle their sizes.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(content);
                    var contentLayoutGroups = content.GetComponentsInChildren<LayoutGroup>();
                    if (contentLayoutGroups != null)
                    {
                        for (int i = 0; i < contentLayoutGroups.Length; i++)
                        {
                            LayoutRebuilder.ForceRebuildLayoutImmediate(content);
                        }
                    }
                }
            }
            else if (cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeCustom)
            {
                //定制自服务
                var msgJson1 = cellData.nimMsg as NIMCustomMessage<object>;
                // The payload is Extention when that is set. Otherwise it is CustomContent as a
                // string with literal backslash-r-backslash-n sequences removed. The same JSON is
                // then read three times, as a gift, a box event and an invite, and each check runs
                // on its own.
                var msgJson = String.IsNullOrEmpty(msgJson1.Extention)?msgJson1.CustomContent.ToString().Replace("\\r\\n", ""):msgJson1.Extention;
                
                Debugger.Log("[dev2] giftMsg.msgJson="+ msgJson);
                var response = JsonConvert.DeserializeObject<NimMsgExtResponse>(msgJson);
                // Type 11 fills the gift row with the icon, a count-and-title line and a charm
                // score line. Every other payload hides the row.
                if (response != null && response.type == 11)
                {
                    msgGift.gameObject.SetActive(true);
                    var giftIcon = msgGift.relatedGameObject[0].GetComponent<UIImage>();
                    var number = msgGift.relatedGameObject[1].GetComponent<UIText>();
                    var score = msgGift.relatedGameObject[2].GetComponent<UIText>();
                    if (giftIcon.gameObject.activeSelf)
                    {
                        LoadImageFromUrl(response.pic, giftIcon);
                    }
                    else
                    {
                        SetGiftMsgImgUrl(response.pic);
                    }
                    number.SetText($"{response.number}个{response.title}");
                    score.SetText($"魅力值 +{response.charm_score}");
                }
                else
                {
                    msgGift.gameObject.SetActive(false);
                }
                // 开箱
                var beanAnim = JsonConvert.DeserializeObject<NimMsgExtitonOpenSendResponse>(msgJson);
                // Types 13 and 14 rebuild the box rows from beanAnim.data. Each row is a copy of
                // the slot 5 template placed under bottomTr. Any other payload hides bottomTr.
                if(beanAnim!=null && ( beanAnim.type==13 || beanAnim.type==14)) 
                {
                    // Destroy takes effect at the end of the frame, so each old row is hidden first
                    // and the layout rebuild below does not measure it.
                    for (var i = bottomTr.transform.childCount - 1; i >= 0; i--)
                    {
                        // 销毁当前索引下的子对象
                        var child = bottomTr.transform.GetChild(i).gameObject;
                        child.SetActive(false);
                        Destroy(child);
                    }
                    foreach (var item in beanAnim.data)
                        {
                            var gameObject = Instantiate(msgGiftBox, bottomTr, false);
                            gameObject.SetActive(true);
                            var itemRoot = gameObject.GetComponent<UIItem>();
                            itemRoot.gameObject.SetActive(true);
                            var firstUser = itemRoot.relatedGameObject[0].GetComponent<UIText>();
                            // Type 1 labels the first user with a fixed pronoun text. Type -1
                            // looks up the sender's nickname in mUserCardDict.
                            if (cellData.cellType == 1)
                            {
                                firstUser.SetText("您");
                              
                            }
                            else
                            {
                                firstUser.SetText(TW_NimMod.Inst.mUserCardDict[msgJson1.SenderID].NickName);
                            }
                            // Type 13 shows a second user and one verb text. Type 14 uses another
                            // verb and hides the second user.
                            itemRoot.relatedGameObject[1].GetComponent<UIText>().SetText(beanAnim.type==13?"送给":"打开");
                            var secondUser = itemRoot.relatedGameObject[2].GetComponent<UIText>();
                            secondUser.gameObject.SetActive(beanAnim.type==13);
                            if (beanAnim.type == 13)
                            {
                                var secondUserText = "";
                                if (cellData.cellType == 1)
                                {
                                   
                                    // Only type 13 fills the second user. Type 1 shows the
                                    // receiver's nickname from mUserCardDict, and type -1 shows
                                    // the fixed pronoun.
                                    secondUserText = TW_NimMod.Inst.mUserCardDict[msgJson1.ReceiverID].NickName;
                                }
                                else
                                {
                                    secondUserText = "您";
                                }
                                secondUser.SetText(secondUserText);
                            }
                            var box = itemRoot.relatedGameObject[5].GetComponent<UIText>();
                            var boxIcon = itemRoot.relatedGameObject[4].GetComponent<UIImage>();
                            // The box and box-gift images load now when active. Otherwise their
                            // URLs are parked, and with several rows each row overwrites the one
                            // before.
                            if (boxIcon.gameObject.activeSelf)
                            {
                                LoadImageFromUrl(item.box_icon, boxIcon);
                            }
                            else
                            {
                                SetBoxUrl(item.box_icon);
                            }
                            box.SetText($"x{item.box_num}");
                            var boxGift = itemRoot.relatedGameObject[6].GetComponent<UIImage>();
                            Debugger.Log("[dev2] VAR box-gift url="+item.pic);
                            if (boxGift.gameObject.activeSelf)
                            {
                                LoadImageFromUrl(item.pic, boxGift);
                            }
                            else
                            {
                                SetBoxGiftUrl(item.pic);
                            }
                            var gift = itemRoot.relatedGameObject[7].GetComponent<UIText>();
                                // The gift count comes from the first entry of the item's uids
                                // list.
                                gift.SetText($"x{item.uids[0].num}");
                        }
                        bottomTr.gameObject.SetActive(true); 
                    
                }
                else
                {
                    bottomTr.gameObject.SetActive(false);
                }
                NimMsgInviteResponse inviteMsg = JsonConvert.DeserializeObject<NimMsgInviteResponse>(msgJson);
                
                // Only payloads with type 20 and typeid 32 show the invite card. The card replaces
                // the bubble and, as in the jump-to-room branch, drops the padding on its own
                // side.
                if (inviteMsg!=null && inviteMsg.type == 20 && inviteMsg.typeid == 32)
                {//游戏邀请
                    gameInvite.SetActive(true);
                    msgBox.SetActive(false);
                    //ui 处理 页面元素
                    if (cellData.cellType == -1)
                    {
                        panelRectTrsf.GetComponent<HorizontalLayoutGroup>().padding.left = 0;
                    }
                    else if (cellData.cellType == 1)
                    {
                        panelRectTrsf.GetComponent<HorizontalLayoutGroup>().padding.right = 0;
                    }
                    var title = gameInvite.GetComponent<UIItem>()
                        .relatedGameObject[0].GetComponent<UIText>();
                    title.SetText(inviteMsg.show_title);
                    var inviteIcon = gameInvite.GetComponent<UIItem>()
                        .relatedGameObject[1].GetComponent<UIImage>();
                    // The invite image goes straight to HttpLoad without the redirect check or the
                    // deferred path, so it loads even when the card is inactive.
                    GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(inviteMsg.gameImg, inviteIcon);
                    var gameType = gameInvite.GetComponent<UIItem>()
                        .relatedGameObject[2].GetComponent<UIText>();
                    gameType.SetText(inviteMsg.game_area_title);
                    var joinCurGame = gameInvite.GetComponent<UIItem>()
                        .relatedGameObject[3].GetComponent<UIText>();
                    joinCurGame.SetText(inviteMsg.order);
                    var joinCurGameSub = gameInvite.GetComponent<UIItem>()
                        .relatedGameObject[4].GetComponent<UIText>();
                    joinCurGameSub.SetText(inviteMsg.title);
                    panelRectTrsf.GetComponent<Button>().onClick.RemoveAllListeners();
                    panelRectTrsf.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // A tap hands the invite's fid, as a string, and its cid to TW_RoomMod to
                        // decide whether to join.
                        TW_RoomMod.Inst.GetWKCanJoinFromPrivateMsg(inviteMsg.fid.ToString(), inviteMsg.cid);
                    });
                }

            }
            // The panel must be laid out before its height is read. It is rebuilt once, then again
            // once for each LayoutGroup under it, so nested content that changed this bind is
            // measured in its final size.
            LayoutRebuilder.ForceRebuildLayoutImmediate(panelRectTrsf);
            // 高度撑开一个
            var layoutGroups = panelRectTrsf.GetComponentsInChildren<LayoutGroup>();
            if (layoutGroups != null)
            {
                for (int i = 0; i < layoutGroups.Length; i++)
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(panelRectTrsf);
                }
            }

            // The stored row height never drops below 81. A measured 60 becomes 81, and 140 stays
            // 140.
            cellData.cellSize = Mathf.Max(81, panelRectTrsf.rect.height);
        }
        else
        {
            // Notice layout: slot 0 is the centered text and slot 1 the image card. The text is
            // shown and the card hidden on every bind, so a reused row starts plain.
            UIText chatTime = relatedGameObject[0].GetComponent<UIText>();
            chatTime.gameObject.SetActive(true);
            relatedGameObject[1].SetActive(false);
            // A row with no message is a time separator. An empty midTime leaves the text as it
            // was.
            if (cellData.nimMsg == null)
            {
                // 时间分割
                if (!string.IsNullOrEmpty(cellData.midTime))
                {
                    chatTime.SetText(cellData.midTime);
                }
            }
            else
            
            {
                if (cellData.nimMsg.MessageType == NIMMessageType.kNIMMessageTypeTips)
                {
                    var tmpMsg = (cellData.nimMsg as NIMTipMessage).TextContent;
                    if (tmpMsg != null)
                    {
                        // Trailing full-width commas are trimmed from tip text. A tip with null
                        // text leaves the label unchanged.
                        chatTime.SetText(tmpMsg.TrimEnd('，'));
                    }
                }
                else if ((int)cellData.nimMsg.MessageType == 2000)
                {
                    // The raw value 2000 maps to an extended image message, drawn as the slot 1
                    // card with the time text hidden. If the cast fails, the row shows only the
                    // text from the earlier reset.
                    var teacher = relatedGameObject[1];
                    var extendImageMsg = cellData.nimMsg as NimSelreVioExtendMsgImage;
                    if (extendImageMsg != null)
                    {
                        teacher.SetActive(true);
                        chatTime.gameObject.SetActive(false);
                        HttpLoad.inst.LoadGif(extendImageMsg.pic,
                            teacher.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>(),
                            () =>
                            {
                                var af = teacher.GetComponent<UIItem>().relatedGameObject[0]
                                .GetComponent<AspectRatioFitter>();
                                var bg = teacher.GetComponent<UIItem>().relatedGameObject[0]
                                    .GetComponent<UIImage>().mainTexture;
                                // Once the picture loads, the AspectRatioFitter takes the
                                // texture's width over height. For example, a 600×400 texture
                                // gives 1.5.
                                af.aspectRatio = ((float)bg.width) / bg.height;
                            });
                            
                        // Content measured at more than 48 places by StringUtil is cut to 48 with
                        // InterceptPlaces. Shorter content is shown as is.
                        if (StringUtil.CalculatePlaces(extendImageMsg.content) > 48)
                        {
                            teacher.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>()
                                .SetText(StringUtil.InterceptPlaces(extendImageMsg.content, 48));
                        }
                        else
                        {
                            teacher.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>()
                                .SetText(extendImageMsg.content);
                        }

                        // Only sex 1 changes the tint and gender sprite. Any other value leaves
                        // them as they were.
                        if (extendImageMsg.sex == 1)
                        {
                            teacher.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIImage>().color =
                                new Color32(132, 211, 245, 255);
                            teacher.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIImage>()
                                .SetSprite("icon_gender_boy");
                        }

                        teacher.GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIText>()
                            .SetText(extendImageMsg.address);
                        teacher.GetComponent<UIItem>().relatedGameObject[5].GetComponent<UIText>()
                            .SetText(extendImageMsg.age.ToString());
                        // A tap on the card opens its picture in DlgShowImage with an empty
                        // extension.
                        teacher.GetComponent<Button>().onClick.RemoveAllListeners();
                        teacher.GetComponent<Button>().onClick.AddListener(
                            () =>
                            {
                                var data = new ShowImageData
                                {
                                    Url = extendImageMsg.pic,
                                    FileExtension = "",
                                };
                                DlgShowImage._ins.Open(null, null, data);
                            });
                    }
                }
                else
                {
                    // Any other message is read as a custom message, with its JSON chosen the same
                    // way as in the bubble branch. Types 4 and 31 show the content field with
                    // trailing full-width commas trimmed. All other types show a fixed notice
                    // text.
                    var giftMsg = cellData.nimMsg as NIMCustomMessage<object>;
                    var msgJson = String.IsNullOrEmpty(giftMsg.Extention)?giftMsg.CustomContent.ToString().Replace("\\r\\n", ""):giftMsg.Extention;
                    var receipt = JsonConvert.DeserializeObject<NimMsgResponse>(msgJson);
                    if (receipt.type == 4 || receipt.type == 31)
                    {
                        var response = JsonConvert.DeserializeObject<NimMsgAttentResponse>(msgJson);
                        chatTime.SetText(response.content.TrimEnd('，'));
                    }
                    else
                    {
                        chatTime.SetText("该消息类型不支持查看");
                    }
                }
            }
        }
    }

    /// <summary>
    /// The coroutine runs on UIManager.instance, so it is tied to that object rather than to this
    /// cell. The optional callback is forwarded to HttpLoad.
    /// </summary>
    private void LoadImageFromUrl(string url,UIImage img,Action callback=null)
    {
        UIManager.instance.StartCoroutine(LoadGif(url, img, callback));
    }

    /// <summary>
    /// Sends a HEAD request first and compares the request's final url with the input. If they
    /// differ, HttpLoad gets the new URL; otherwise, or if the request fails, it gets the input
    /// URL. The load goes ahead either way, and the check only logs the outcome.
    /// </summary>
    private IEnumerator LoadGif(string url,UIImage img,Action callback=null)
    {
        // 执行一次HEAD请求检查重定向URL
        var request = UnityWebRequest.Head(url);
        yield return request.SendWebRequest();

        if (request.result == UnityWebRequest.Result.Success)
        {
            if (request.url != url)
            {
                Debugger.Log("重定向后的 URL: " + request.url);
                HttpLoad.inst.LoadGif(request.url, img, callback);
            }
            else
            {
                HttpLoad.inst.LoadGif(url, img, callback);
                Debugger.Log("没有发生重定向的url:" + url);
            }
        }
        else
        {
            HttpLoad.inst.LoadGif(url, img, callback);
            Debugger.LogError("请求失败: " + request.error);
        }
    }
    /// <summary>
    /// Parks a box icon URL and clears its flag, so the next OnEnable fetches it.
    /// </summary>
    private void SetBoxUrl(string url)
    {
        boxLoaded = false;
        boxUrl = url;
    }
    private void SetBoxGiftUrl(string url)
    {
        boxGiftLoaded = false;
        boxGiftUrl = url;
    }
    /// <summary>
    /// The same deferral for the picture of an image message, and below for a gift icon. Each call
    /// replaces any URL parked earlier for that image.
    /// </summary>
    private void SetImageMsgImgUrl(string url)
    {
        imageMsgImgLoaded = false;
        imageMsgImgUrl = url;
    }
    private void SetGiftMsgImgUrl(string url)
    {
        giftMsgImgLoaded = false;
        giftMsgImgUrl = url;
    }
}
