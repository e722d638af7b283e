/*
 * Binds one private-chat message to a reusable list cell. SetData reads the cell type and message
 * kind and sets up children found by fixed index in relatedGameObject. For cell types 1 and -1 it
 * builds a chat bubble with text, audio, image, gift, box-log or invite content from custom JSON;
 * every other type gets a single centered line. A remote image loads at once when its target is
 * active; otherwise its URL is parked in a per-slot field with a loaded flag, and OnEnable loads
 * each parked URL later. Image loads run as coroutines on UIManager behind a HEAD request, and a
 * chat bind ends by rebuilding layout and writing the measured height back into the cell data.
 */
using DG.Tweening;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using IxsaRa;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using WolfKill;

public class WKPrivateMsgCellView : MonoBehaviour
{
    /// <summary>
    /// Parked URLs, one per deferred image slot, each paired with a loaded flag below. The setters
    /// at the end store a URL and clear its flag, and OnEnable loads any slot that has a URL and a
    /// false flag.
    /// </summary>
    private string iconUrl = "";
    private string boxUrl = "";
    private string boxGiftUrl = "";
    private string imageMsgImgUrl = "";
    private string giftMsgImgUrl = "";

    /// <summary>
    /// A flag turns true only inside its load callback. Until that callback runs, every OnEnable
    /// requests the slot again; after it runs, the slot is skipped until a setter stores a new URL.
    /// </summary>
    private bool iconLoaded = false;
    private bool boxLoaded = false;
    private bool boxGiftLoaded = false;
    private bool imageMsgImgLoaded = false;
    private bool giftMsgImgLoaded = false;


    /// <summary>
    /// Copy of the bound cellType. It is 0 before any SetData, and 0 makes OnEnable skip all
    /// deferred loads.
    /// </summary>
    int dataType  = 0; 
    public GameObject[] relatedGameObject;
    private UIImage imgIcon;
    private WKPrivateMsgCellData boundCellData;
    /// <summary>
    /// Copy of the panel's HorizontalLayoutGroup padding, taken on the first chat bind. Invite
    /// messages zero the left or right padding, so each chat bind restores both sides from this
    /// copy first; without it a reused cell would keep the zeroed side.
    /// </summary>
    private RectOffset basePadding;

    /// <summary>
    /// Runs the five deferred loads each time the cell becomes active. Each one does nothing when
    /// its slot has no URL or has already reported loaded.
    /// </summary>
    public void OnEnable()
    {
        if(this.dataType == 0)
        {
            return;
        }

        this.loadIcon();
        this.loadBox();
        this.loadBoxGift();
        this.loadImgMsg();
        this.loadGiftMsg();
        
    }     

    void loadIcon()
    {
        if (iconLoaded == true)
        {
            return;
        }
        if (!string.IsNullOrEmpty(this.iconUrl))
        {
            // Same image as imgIcon, which SetIcon uses for immediate loads.
            UIImage imgIcon = relatedGameObject[1].GetComponent<UIImage>();
            LoadImageFromUrl(this.iconUrl, imgIcon, () =>
            {
                this.iconLoaded = true;
            });

        }
    }

    void loadBox()
    {
        if (this.boxLoaded == true)
        {
            return;
        }
        if (!string.IsNullOrEmpty(this.boxUrl))
        {
            // Loads into image 4 of the box-log template at slot 5, not into any clone made from
            // it.
            var go = relatedGameObject[5].GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIImage>();
            LoadImageFromUrl(this.boxUrl, go, () =>
            {
                this.boxLoaded = true;
            });
        }
    }

    void loadBoxGift()
    {
        if (this.boxGiftLoaded == true)
        {
            return;
        }
        if (!string.IsNullOrEmpty(this.boxGiftUrl))
        {
            // Same template as loadBox, but image 6.
            var id = relatedGameObject[5].GetComponent<UIItem>().relatedGameObject[6].GetComponent<UIImage>();
            LoadImageFromUrl(this.boxGiftUrl,  id, () =>
            {
                this.boxGiftLoaded = true;                
            });
        }
    }

    void loadImgMsg()
    {
        if (this.imageMsgImgLoaded == true)
        {
            return;
        }

        if (!string.IsNullOrEmpty(this.imageMsgImgUrl))
        {
            var imageMsgImg = relatedGameObject[3].GetComponent<UIImage>();
            LoadImageFromUrl(this.imageMsgImgUrl, imageMsgImg, () =>
            {
                this.imageMsgImgLoaded = true;
            });
        }

    }

    void loadGiftMsg()
    {
        if (this.giftMsgImgLoaded == true)
        {
            return;
        }


        if (!string.IsNullOrEmpty(this.giftMsgImgUrl))
        {
            // Image 0 inside the gift item at slot 4.
            var giftMsgImg = relatedGameObject[4].GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>();
            LoadImageFromUrl(this.giftMsgImgUrl, giftMsgImg, () =>
            {
                this.giftMsgImgLoaded = true;
            });
        }
    }

    /// <summary>
    /// Nothing loads in OnEnable until this has run with a nonzero cellType. When |cellType| is 1
    /// it builds a chat bubble and stores the measured height in cellData.cellSize; any other value
    /// only fills the text at slot 0. Chat cells need a non-null nimMsg, since its status and
    /// SenderID are read directly.
    /// </summary>
    public void SetData(WKPrivateMsgCellData cellData)
    {               
        this.dataType = cellData.cellType;
        this.boundCellData = cellData;

        var nimMsgType = cellData.nimMsg != null ? (WKNIMMessageType)cellData.nimMsg.MessageType : (WKNIMMessageType)1000;
        if (Math.Abs(cellData.cellType) == 1)
        {

            // Chat child roles by index: 0 panel with layout group and button, 1 icon, 2 text, 3
            // image, 4 gift item, 5 box-log template, 6 bubble, 7 audio tip, 8 red dot, 9 box-log
            // container, 10 invite card.
            var panelRectTrsf = relatedGameObject[0].GetComponent<RectTransform>();
            UIImage icon = relatedGameObject[1].GetComponent<UIImage>();
            UITextMeshPro msgText = relatedGameObject[2].GetComponent<UITextMeshPro>();
            UIImage imageMsgImg= relatedGameObject[3].GetComponent<UIImage>();
            UIItem giftMsg = relatedGameObject[4].GetComponent<UIItem>();
            GameObject templates = relatedGameObject[5];
            GameObject fullItem = relatedGameObject[6];
            GameObject audioTip = relatedGameObject[7];
            GameObject AudioDot = relatedGameObject[8];
            var LogDelete = relatedGameObject[9].transform;
            var inviteItem = relatedGameObject[10];
            var hLayout = panelRectTrsf.GetComponent<HorizontalLayoutGroup>();
            // Captured only once, so later changes made by invite binds never become the restore
            // values.
            if (basePadding == null)
            {
                basePadding = new RectOffset(hLayout.padding.left, hLayout.padding.right, hLayout.padding.top, hLayout.padding.bottom);
            }
            hLayout.padding.left = basePadding.left;
            hLayout.padding.right = basePadding.right;
            inviteItem.SetActive(false);

            // For cellType 1 the dot follows the message's Refused log status. For cellType -1 it
            // starts hidden, and the audio branch may show it again.
            if (cellData.cellType == 1 && cellData.nimMsg.MsgLogStatus == WKNIMMsgLogStatus.kNIMMsgLogStatusRefused)
            {
                AudioDot.SetActive(true);
            }
            else
            {
                AudioDot.SetActive(false);
            }

            if(cellData.cellType == -1)
            {
                AudioDot.gameObject.SetActive(false);
            }

            // Stored so SetIcon can load straight into it while the cell is active.
            imgIcon = icon;

            
            IxsaRa.Singleton<WKNimMod>.Inst.QueryUserCard_WK(cellData.dataIndex, cellData.nimMsg.SenderID);
            // Visibility is set on every bind so nothing from an earlier bind stays shown. Text
            // shows for text and audio, the tip only for audio, the image only for images, and the
            // bubble for everything except images.
            msgText.gameObject.SetActive(nimMsgType == WKNIMMessageType.kNIMMessageTypeText || nimMsgType == WKNIMMessageType.kNIMMessageTypeAudio);            
            audioTip.gameObject.SetActive(nimMsgType == WKNIMMessageType.kNIMMessageTypeAudio);           
            imageMsgImg.gameObject.SetActive(nimMsgType == WKNIMMessageType.kNIMMessageTypeImage);            
            fullItem.SetActive(!(nimMsgType == WKNIMMessageType.kNIMMessageTypeImage));                       
            // Custom messages set gift and box-log visibility in their own branch; every other
            // kind hides both here.
            if(nimMsgType != WKNIMMessageType.kNIMMessageTypeCustom)
            {
                giftMsg.gameObject.SetActive(false);
                LogDelete.gameObject.SetActive(false);                
            }
            // Clears the previous message's handler. Branches that need a click add their own; the
            // others leave the button with none.
            panelRectTrsf.GetComponent<Button>().onClick.RemoveAllListeners();
            if (nimMsgType == WKNIMMessageType.kNIMMessageTypeText)
            {
                var finalStr = EmojiHelper.ReplaceEmojiToTMPText((cellData.nimMsg as WKNIMTextMessage)?.TextContent);
                msgText.fontSize = 40;
                msgText.SetText(finalStr);                                            
            }
            else if (nimMsgType == WKNIMMessageType.kNIMMessageTypeAudio)
            {
                var audioMsg = cellData.nimMsg as WKNIMAudioMessage;
                // The duration is divided by 1000 and rounded. Mathf.Round sends halves to the
                // even number, so 2500 gives 2 and 3500 gives 4. Anything up to 500 rounds to 0
                // and is raised to 1.
                int dur = (int)Mathf.Round(audioMsg.AudioAttachment.Duration / 1000f);
                if (dur < 1) dur = 1;
                msgText.fontSize = 35;
                // Shown as the seconds followed by a double quote, e.g. 3".
                msgText.SetText(dur.ToString() + "\"");

                //1秒15个像素 限制最大宽900
                msgText.GetComponent<LayoutElement>().preferredWidth = dur * 15;                
                // Worked example: 3 s gives 45, lifted to the 50 floor below; 61 s gives 915,
                // capped at 900. So every length up to 3 s shares the minimum width, and 60 s or
                // more shares the maximum.
                if (msgText.GetComponent<LayoutElement>().preferredWidth > 900)
                {
                    msgText.GetComponent<LayoutElement>().preferredWidth = 900;
                }
                if (msgText.GetComponent<LayoutElement>().preferredWidth <= 50)
                {
                    msgText.GetComponent<LayoutElement>().preferredWidth = 50;
                }

                //如果是自己发送，检查小红点
                if(cellData.cellType == -1)
                {
                    // For cellType -1 the dot shows while the sub-status is NotPlaying or
                    // NotDefined. A NotDefined status is also sent as NotPlaying through the event
                    // manager unless wkEventOff is set.
                    if(cellData.nimMsg.MsgLogSubStatus == WKNIMMsgLogSubStatus.kNIMMsgLogSubStatusNotPlaying)
                    {                        
                        relatedGameObject[8].gameObject.SetActive(true);
                    }
                    else if (cellData.nimMsg.MsgLogSubStatus == WKNIMMsgLogSubStatus.kNIMMsgLogSubStatusNotDefined)
                    {
                        relatedGameObject[8].gameObject.SetActive(true);
                        if (!IxsaRa.Singleton<WKNimMod>.Inst.wkEventOff)
                        {
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SET_MESSAGE_LOG_SUB_STATUS", cellData.nimMsg.ClientMsgID, WKNIMMsgLogSubStatus.kNIMMsgLogSubStatusNotPlaying);
                        }
                    }
                }              

                // TryGetValue is true when the MD5 is already in the dialog's shared map. So
                // notDownloaded being true means a stored path exists and the else branch plays
                // it; false starts a download.
                var notDownloaded = DlgWKPrivateMsg._ins.AudioDownloadDic.TryGetValue(audioMsg.AudioAttachment.MD5, out var path);
                if (notDownloaded == false)
                {
                    //下载
                    Debugger.Log("=WKPrivateMsgCellView= download:" + audioMsg.AudioAttachment.RemoteUrl);
                    // The map is keyed by MD5, so once any message with the same audio finishes,
                    // later binds of that audio take the cached branch.
                    ResourceManager.instance.W3Load(audioMsg.AudioAttachment.RemoteUrl, audioMsg.AudioAttachment.MD5 + "." + audioMsg.AudioAttachment.FileExtension, Application.persistentDataPath, (string url, string s, string s2, WWW w) =>
                    {
                        // Only the file name of the reported path is kept and joined to
                        // persistentDataPath.
                        var filePath = Path.Combine(Application.persistentDataPath, Path.GetFileName(s));

                        // The map entry is written before the bytes. WriteAllBytes replaces any
                        // file already at that path.
                        DlgWKPrivateMsg._ins.AudioDownloadDic[audioMsg.AudioAttachment.MD5] = filePath;

                        File.WriteAllBytes(filePath, w.bytes);

                        // The play listener is attached only if the dialog is still open and this
                        // cell still shows the same message when the download finishes. Until then
                        // this branch gives the button no play handler.
                        if (DlgWKPrivateMsg._ins.isOpen && this.boundCellData == cellData)
                        {
                            panelRectTrsf.GetComponent<Button>().onClick.RemoveAllListeners();
                            panelRectTrsf.GetComponent<Button>().onClick.AddListener(() =>
                            {
                                //播放动画
                                audioTip.gameObject.GetComponent<UIImageFrame>().Duration = dur;
                                audioTip.gameObject.GetComponent<UIImageFrame>().enabled = true;
                                //更改Subtatus状态为已播放
                                if (cellData.cellType == -1)
                                {
                                    // Only cellType -1 tracks played state: its dot is hidden and
                                    // the sub-status is sent as Played, again skipped when
                                    // wkEventOff is set.
                                    relatedGameObject[8].gameObject.SetActive(false);
                                    if (!IxsaRa.Singleton<WKNimMod>.Inst.wkEventOff)
                                    {
                                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SET_MESSAGE_LOG_SUB_STATUS", cellData.nimMsg.ClientMsgID, WKNIMMsgLogSubStatus.kNIMMsgLogSubStatusPlayed);
                                    }                                   
                                }
                                IxsaRa.Singleton<WKNimMod>.Inst.PlayAudio(filePath, audioMsg.AudioAttachment.FileExtension);
                            });
                        }
                    });                    
                }
                else
                {
                    // Cached case: same handler as in the download callback, but it plays the
                    // stored path and is attached at once.
                    panelRectTrsf.GetComponent<Button>().onClick.RemoveAllListeners();
                    panelRectTrsf.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        //播放动画
                        audioTip.gameObject.GetComponent<UIImageFrame>().Duration = dur;
                        audioTip.gameObject.GetComponent<UIImageFrame>().enabled = true;
                        //更改Subtatus状态为已播放
                        if (cellData.cellType == -1)
                        {
                            relatedGameObject[8].gameObject.SetActive(false);
                            if (!IxsaRa.Singleton<WKNimMod>.Inst.wkEventOff)
                            {
                                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SET_MESSAGE_LOG_SUB_STATUS", cellData.nimMsg.ClientMsgID, WKNIMMsgLogSubStatus.kNIMMsgLogSubStatusPlayed);
                            }                              
                        }
                        IxsaRa.Singleton<WKNimMod>.Inst.PlayAudio(path, audioMsg.AudioAttachment.FileExtension);
                    });
                }


            }
            else if (nimMsgType == WKNIMMessageType.kNIMMessageTypeFile ||
               nimMsgType == WKNIMMessageType.kNIMMessageTypeLocation ||
               nimMsgType == WKNIMMessageType.kNIMMessageTypeNotification ||
               nimMsgType == WKNIMMessageType.kNIMMessageTypeRobot ||
               nimMsgType == WKNIMMessageType.kNIMMessageTypeUnknown ||
               nimMsgType == WKNIMMessageType.kNIMMessageTypeVideo)
            {
                // File, location, notification, robot, unknown and video messages show a fixed
                // notice instead of their content.
                msgText.SetText("该消息类型当前不可查看");
                msgText.gameObject.SetActive(true);
            }
            else if (nimMsgType == WKNIMMessageType.kNIMMessageTypeImage)
            {
                var imageMsg = cellData.nimMsg as WKNIMImageMessage;

                Debugger.Log("私信内 img url:" + imageMsg.ImageAttachment.RemoteUrl);

                // Loads now when the image's own active flag is on; otherwise parks the URL for
                // OnEnable.
                if (imageMsgImg.gameObject.activeSelf)
                {
                    LoadImageFromUrl(imageMsg.ImageAttachment.RemoteUrl, imageMsgImg);
                }
                else
                {
                    this.SetImageMsgImgUrl(imageMsg.ImageAttachment.RemoteUrl);
                }

                // Size is applied only when both dimensions are positive. A zero side hides the
                // image even though its load has already started.
                if (imageMsg.ImageAttachment.Width > 0 && imageMsg.ImageAttachment.Height > 0)
                {
                    //图片最大尺寸
                    int maxWidth = 270;
                    int maxHeight = 270;

                    // The helper's output for a 270 by 270 limit becomes the image's preferred
                    // layout size.
                    UIHelper.ScaleToFitLimitWH(imageMsg.ImageAttachment.Width, imageMsg.ImageAttachment.Height,
                        maxWidth, maxHeight,
                        out float resizeWidth, out float resizeHeight);

                    LayoutElement testlayoutelement = imageMsgImg.GetComponent<LayoutElement>();
                    testlayoutelement.preferredWidth = resizeWidth;
                    testlayoutelement.preferredHeight = resizeHeight;

                    // An empty handler replaces the old one, so tapping an image bubble does
                    // nothing.
                    panelRectTrsf.GetComponent<Button>().onClick.RemoveAllListeners();
                    panelRectTrsf.GetComponent<Button>().onClick.AddListener(() =>
                    {
                    });
                }
                else
                {
                    imageMsgImg.gameObject.SetActive(false);                 
                }
            }
            else if (nimMsgType == WKNIMMessageType.kNIMMessageTypeCustom)
            {                
                WKNIMCustomMessage<object> CustomMsg = cellData.nimMsg as WKNIMCustomMessage<object>;

                // Extention is used when it is non-empty. Otherwise the CustomContent text is used
                // with every literal backslash-r-backslash-n sequence removed; these are escaped
                // characters, not real line breaks.
                string json = string.IsNullOrEmpty(CustomMsg.Extention) ? CustomMsg.CustomContent.ToString().Replace("\\r\\n", "") : CustomMsg.Extention;

                // The same JSON is parsed three times into different shapes: gift (type 11), box
                // log (type 13 or 14) and invite (type 20 with typeid 32). Each check runs on its
                // own.
                var response = JsonConvert.DeserializeObject<WKNimMsgExtResponse>(json);
                //发了礼物
                if (response != null && response.type == 11)
                {
                    //重置gift组件的值
                    //reset
                    giftMsg.gameObject.SetActive(true);
                    var icon2 = giftMsg.relatedGameObject[0].GetComponent<UIImage>();
                    var text21 = giftMsg.relatedGameObject[1].GetComponent<UIText>();
                    var text22 = giftMsg.relatedGameObject[2].GetComponent<UIText>();

                    // Same load-now-or-park rule as image messages, using the gift slot.
                    if (icon2.gameObject.activeSelf)
                    {
                        LoadImageFromUrl(response.pic, icon2);
                    }
                    else
                    {
                        this.SetGiftMsgImgUrl(response.pic);
                    }

                    text21.SetText($"{response.number}个{response.title}");
                    text22.SetText($"魅力值 +{response.charm_score}");

                }
                else
                {
                    giftMsg.gameObject.SetActive(false);
                }


                var response2 = JsonConvert.DeserializeObject<WKNimMsgExtitonOpenSendResponse>(json);
                if (response2 != null)
                {
                    // Types 13 and 14 rebuild the box-log rows from scratch; any other type, or a
                    // null parse, hides the container.
                    if (response2.type == 13 || response2.type == 14)
                    {
                        //清理之前的item
                        for (int i = LogDelete.transform.childCount - 1; i >= 0; i--)
                        {
                            // Hidden first, as Destroy waits for the frame end and the rebuild
                            // below would still measure the row.
                            LogDelete.transform.GetChild(i).gameObject.SetActive(false);
                            UnityEngine.Object.Destroy(LogDelete.transform.GetChild(i).gameObject);
                        }
                        //item
                        foreach (var boxGift in response2.data)
                        {
                            // One row per data entry, cloned from the template under the container
                            // with worldPositionStays false, so it keeps its local layout.
                            var t = GameObject.Instantiate(templates, LogDelete, false);
                            t.SetActive(true);
                            var finalGo = t.GetComponent<UIItem>();
                            finalGo.gameObject.SetActive(true);

                            //发送者
                            var sendName = finalGo.relatedGameObject[0].GetComponent<UIText>();
                            // cellType 1 labels the sender with the fixed self label. Other types
                            // look up the sender's cached nickname; when none is found, the label
                            // keeps its template text.
                            if (cellData.cellType == 1)
                            {
                                //自己送礼                               
                                sendName.SetText("您");
                            }
                            else
                            {
                                if(IxsaRa.Singleton<WKNimMod>.Inst.mUserNickNameDict.TryGetValue(CustomMsg.SenderID, out var nickName))
                                {
                                    sendName.SetText(nickName);
                                }                                
                            }

                            //动作
                            finalGo.relatedGameObject[1].GetComponent<UIText>().SetText(response2.type == 13 ? "送给" : "打开");

                            //被送者
                            var receiveName = finalGo.relatedGameObject[2].GetComponent<UIText>();
                            // The receiver is shown only for type 13. For cellType -1 it gets the
                            // fixed self label; otherwise it gets the cached nickname, or an empty
                            // string when none is cached.
                            receiveName.gameObject.SetActive(response2.type == 13);
                            if (response2.type == 13)
                            {
                                string rName = "";
                                if (cellData.cellType == -1)
                                {
                                    rName = "您";
                                }
                                else
                                {
                                    if(IxsaRa.Singleton<WKNimMod>.Inst.mUserNickNameDict.TryGetValue(CustomMsg.ReceiverID, out var nickName))
                                    {
                                        rName = nickName;
                                    }                                    
                                }
                                receiveName.SetText(rName);
                            }

                            //气泡礼盒图
                            var t6 = finalGo.relatedGameObject[4].GetComponent<UIImage>();
                            // Rows use the load-now-or-park rule. Each parked box or result URL
                            // overwrites the one before it in its single slot, so only the last
                            // parked row's URLs remain when OnEnable runs.
                            if (t6.gameObject.activeSelf)
                            {
                                LoadImageFromUrl(boxGift.box_icon, t6);
                            }
                            else
                            {
                                this.SetBoxUrl(boxGift.box_icon);
                            }

                            //box数量
                            finalGo.relatedGameObject[5].GetComponent<UIText>().SetText($"x{boxGift.box_num}");

                            //结果
                            var t7 = finalGo.relatedGameObject[6].GetComponent<UIImage>();
                            Debugger.Log("[WKPrivateMsgCellView] VAR box-gift url=" + boxGift.pic);
                            if (t7.gameObject.activeSelf)
                            {
                                LoadImageFromUrl(boxGift.pic, t7);
                            }
                            else
                            {
                                this.SetBoxGiftUrl(boxGift.pic);
                            }

                            //结果数量
                            finalGo.relatedGameObject[7].GetComponent<UIText>().SetText($"x{boxGift.uids[0].num}");


                            // This runs after uids[0] is read, so every entry needs a non-empty
                            // uids list. The container is shown as soon as one row is built.
                            LogDelete.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        LogDelete.gameObject.SetActive(false);
                    }
                }
                else
                {
                    LogDelete.gameObject.SetActive(false);
                }


                //邀请
                var inviteMsg = Newtonsoft.Json.JsonConvert.DeserializeObject<WKNimMsgInviteResponse>(json);
                // Invites replace the bubble with the invite card and make the whole panel open
                // the game on tap.
                if (inviteMsg != null && inviteMsg.type == 20 && inviteMsg.typeid == 32)
                {
                    //隐藏头像气泡
                    fullItem.SetActive(false);
                    inviteItem.SetActive(true);
                    //设置点击按钮靠右
                    if (cellData.cellType == -1)
                    {
                        // cellType -1 zeroes the left padding and cellType 1 the right;
                        // basePadding restores both on the next bind.
                        panelRectTrsf.GetComponent<HorizontalLayoutGroup>().padding.left = 0;
                    }
                    else if (cellData.cellType == 1)
                    {
                        panelRectTrsf.GetComponent<HorizontalLayoutGroup>().padding.right = 0;
                    }

                    inviteItem.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>().SetText(inviteMsg.show_title);
                    UIImage _gameImage = inviteItem.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>();

                    // Loaded directly through HttpLoad, skipping the HEAD check in LoadGif.
                    HttpLoad.inst.LoadGif(inviteMsg.gameImg, _gameImage);
                    
                    inviteItem.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>().SetText(inviteMsg.game_area_title);
                    inviteItem.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIText>().SetText(inviteMsg.order);
                    inviteItem.GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIText>().SetText(inviteMsg.title);
                    panelRectTrsf.GetComponent<Button>().onClick.RemoveAllListeners();
                    panelRectTrsf.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        IxsaRa.Singleton<RoomMod>.Inst.GetWKCanJoinFromPrivateMsg(inviteMsg.fid, inviteMsg.cid);
                    });
                }
            }                       

            //必须强制刷新，拿到正确的layout大小 ！！！
            LayoutRebuilder.ForceRebuildLayoutImmediate(panelRectTrsf);

            // GetComponentsInChildren also returns the panel's own HorizontalLayoutGroup. So the
            // root is rebuilt once per layout group found, plus the call above: with one nested
            // group, that is three rebuilds, all on the root.
            foreach(var layoutGroup in panelRectTrsf.GetComponentsInChildren<LayoutGroup>())
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(panelRectTrsf);                
            }
            // Height floor of 81: a 60-unit panel records 81, a 140-unit panel records 140.
            cellData.cellSize = Mathf.Max(81f, panelRectTrsf.rect.height);
        }
        else
        {          
            // Non-chat cells use only slot 0, a single text.
            UIText mid = relatedGameObject[0].GetComponent<UIText>();
            // With no message, the time is written only when midTime is non-empty; otherwise the
            // text is left as it was.
            if (cellData.nimMsg==null)
            {
                if (!string.IsNullOrEmpty(cellData.midTime))
                {
                    mid.SetText(cellData.midTime);
                }
            }
            else if(nimMsgType == WKNIMMessageType.kNIMMessageTypeTips)
            {
                var tipMsg = cellData.nimMsg as WKNIMTipMessage;
                var finalMidStr = tipMsg.TextContent;
                if (finalMidStr != null)
                {
                    // TrimEnd removes every trailing full-width comma, so "A，，" becomes "A". A
                    // null tip leaves the text unchanged.
                    mid.SetText(finalMidStr.TrimEnd('，'));
                }
            }
            else
            {
                // Every other message is read as custom JSON, using the same
                // Extention-or-CustomContent rule as chat cells.
                WKNIMCustomMessage<object> CustomMsg = cellData.nimMsg as WKNIMCustomMessage<object>;

                string json = string.IsNullOrEmpty(CustomMsg.Extention) ? CustomMsg.CustomContent.ToString().Replace("\\r\\n", "") : CustomMsg.Extention;
                
                var response = JsonConvert.DeserializeObject<WKNimMsgResponse>(json);
                // Types 4 and 31 are parsed again for their content field; any other type shows a
                // fixed unsupported notice.
                if (response.type == 4 ||
                    response.type == 31)
                {
                    //互相关注
                    var response2 = JsonConvert.DeserializeObject<WKNimMsgAttentResponse>(json);

                    mid.SetText(response2.content.TrimEnd('，'));
                }                
                else
                {
                    mid.SetText("该消息类型不支持查看");
                }
            }     
        }
    }

    /// <summary>
    /// Loads at once only while this component still exists, is active and enabled, and a chat bind
    /// has set imgIcon. Otherwise it parks the URL and clears iconLoaded for the next OnEnable. The
    /// this != null test uses Unity's overloaded equality, which treats a destroyed component as
    /// null.
    /// </summary>
    public void SetIcon(string url)
    {        
        if (this != null && this.isActiveAndEnabled && this.imgIcon != null)
        {            
            HttpLoad.inst.LoadGif(url, this.imgIcon);
        }
        else
        {
            this.iconLoaded = false;
            this.iconUrl = url;
        }
    }

    //交互图
    void LoadImageFromUrl(string url, UIImage img, System.Action callback = null)
    {
        // The coroutine runs on UIManager, so it keeps going if this cell is disabled, still
        // writing into the image it was given.
        UIManager.instance.StartCoroutine(LoadGif(url, img, callback));
    }

    /// <summary>
    /// Sends a HEAD request first and passes the callback through in every case. A failed request
    /// still loads the original URL, so failure only adds a logged error.
    /// </summary>
    IEnumerator LoadGif(string url, UIImage img, System.Action callback = null)
    {
        // 使用 HEAD 请求来检查 URL 是否有重定向
        UnityWebRequest request = UnityWebRequest.Head(url);

        // 发送请求
        yield return request.SendWebRequest();

        // 检查结果
        if (request.result == UnityWebRequest.Result.Success)
        {
            // A different url on the finished request is loaded in place of the one passed in.
            if (request.url != url)
            {
                Debug.Log("重定向后的 URL: " + request.url);
                HttpLoad.inst.LoadGif(request.url, img, callback);
            }
            else
            {
                HttpLoad.inst.LoadGif(url, img, callback);
                Debug.Log("没有发生重定向的url:" + url);
            }
        }
        else
        {
            HttpLoad.inst.LoadGif(url, img, callback);
            Debugger.LogError("请求失败: " + request.error);
        }
    }

    /// <summary>
    /// This setter and the three below store a URL for OnEnable and clear its flag, so the new URL
    /// loads even if an older one already did.
    /// </summary>
    private void SetBoxUrl(string url)
    {
        this.boxLoaded = false;
        this.boxUrl = url;
    }

    private void SetBoxGiftUrl(string url)
    {
        this.boxGiftLoaded = false;
        this.boxGiftUrl = url;
    }

    private void SetImageMsgImgUrl(string url)
    {
        this.imageMsgImgLoaded = false;
        this.imageMsgImgUrl = url;
    }
    private void SetGiftMsgImgUrl(string url)
    {
        this.giftMsgImgLoaded = false;
        this.giftMsgImgUrl = url;
    }
}
