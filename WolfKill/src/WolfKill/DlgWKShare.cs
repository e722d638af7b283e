/*
 * Shows a captured share card and routes every share button through one capture-then-dispatch
 * path. Open stores the share type and texture from a ShareParam, and OnShow puts that texture on
 * the raw image, fills the group info and sends a tracking event. A channel button first records
 * shareChannel and then starts a coroutine that captures the imgDi region. The capture callback
 * keeps the first PNG path of the showing in sharePngPath and dispatches on the channel. The
 * friend and luxury channels lead, through events, to DlgWKShare_Friend or DlgWKShare_Luxury,
 * which send the saved image to a chosen row and claim a reward when the success event arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    // 狼人杀分享
    public class DlgWKShare : DlgBase
    {
        private const string UIName = "DlgWKShare";

        /// <summary>
        /// One shared instance is used for every opening, so fields set in one opening stay until
        /// Open, OnShow or Clear overwrite them.
        /// </summary>
        public static readonly DlgWKShare _ins = new DlgWKShare();

        private UIRawImage rawImage;
        private UIImage imgTitle;
        private WKShare_GroupInfo shareInfo;

        private UIButton btnWeChat;
        private UIButton btnQQ;
        private UIButton btnFriend;
        private UIButton btnLuxury;
        private UIButton btnPhoto;
        private UIButton btnSave;

        /// <summary>
        /// The region that CaptureRegion turns into the shared PNG.
        /// </summary>
        private GameObject imgDi;

        /// <summary>
        /// Set to true once a capture has stored a path in this showing, and reset by OnShow and
        /// Clear. Its negation is passed to CaptureRegion on each click, and the callback stores a
        /// path only while it is false.
        /// </summary>
        private bool hasPng;
        /// <summary>
        /// Comes from ShareParam and is shown in rawImage on each OnShow. OnDestroy destroys it, so
        /// the dialog ends up owning the texture it was handed.
        /// </summary>
        private Texture2D texture;
        /// <summary>
        /// Path of the first PNG captured in this showing. It is handed to the sub-dialogs, the
        /// send call and the save call, and it is emptied by Clear.
        /// </summary>
        private string sharePngPath;

        /// <summary>
        /// Comes from ShareParam. It is used as the tracking key in kSharePosDic and is passed to
        /// every share, tracking and reward call.
        /// </summary>
        private eShareType shareType;
        /// <summary>
        /// Holds the channel of the last clicked share button. It must be set before ShareImage
        /// runs, because the capture callback reads it to choose a handler.
        /// </summary>
        private eShareChannel shareChannel;

        #region 初始化界面
        /// <summary>
        /// When obj is null, the shareType and texture from the previous opening are kept, because
        /// they live on the shared instance. Both are stored before LoadPrefab so that OnShow can
        /// read them.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object obj)
        {
            if (obj != null)
            {
                ShareParam param = obj as ShareParam;
                shareType = param.shareType;
                texture = param.texture;
            }
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        /// <summary>
        /// Ids within eUIGroup10 map to handlers: -1 closes the dialog, and 100 to 600 are WeChat,
        /// QQ, Friend, Luxury, Photo and Save, in that order.
        /// </summary>
        private void InitUIEvent()
        {
            SetEvent((int)eUIGroup.eUIGroup10, -1, OnClickBtnClose);
            SetEvent((int)eUIGroup.eUIGroup10, 100, OnClickBtnWeChat);
            SetEvent((int)eUIGroup.eUIGroup10, 200, OnClickBtnQQ);
            SetEvent((int)eUIGroup.eUIGroup10, 300, OnClickBtnFriend);
            SetEvent((int)eUIGroup.eUIGroup10, 400, OnClickBtnLuxury);
            SetEvent((int)eUIGroup.eUIGroup10, 500, OnClickBtnPhoto);
            SetEvent((int)eUIGroup.eUIGroup10, 600, OnClickBtnSave);
        }

        private void InitUIObjs()
        {
            // The list is read by fixed position, so the prefab must keep this order: raw image,
            // title, group info, six buttons, and the capture region at index 9.
            GameObject[] objs = m_Dlg.relatedGameObject;

            rawImage = objs[0].GetComponent<UIRawImage>();
            imgTitle = objs[1].GetComponent<UIImage>();
            shareInfo = objs[2].GetComponent<WKShare_GroupInfo>();
            btnWeChat = objs[3].GetComponent<UIButton>();
            btnQQ = objs[4].GetComponent<UIButton>();
            btnFriend = objs[5].GetComponent<UIButton>();
            btnLuxury = objs[6].GetComponent<UIButton>();
            btnPhoto = objs[7].GetComponent<UIButton>();
            btnSave = objs[8].GetComponent<UIButton>();

            imgDi = objs[9];
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            // Clearing the flag makes the first click of each showing store a fresh PNG path
            // instead of reusing one from an earlier showing.
            hasPng = false;

            shareInfo.SetShareInfo();
            rawImage.texture = texture;

            // A tracking event is sent only for share types that have an entry in kSharePosDic.
            // Other types skip it without any message.
            if (ConfigClient.kSharePosDic.TryGetValue(shareType, out var sharePos))
            {
                DaDianSystem.DaDian(new { share = sharePos }, "wolfkill_played_share", "wolfkill_played_share");
            }
        }

        private void InitEventListener()
        {
            // These registrations are paired with DelEventListener in OnHide, so the handlers only
            // run while the dialog is shown.
            LE_Event_Mgr.Get().AddEvent("ShareCJ_RefreshFriendList", RefreshFriendList);
            LE_Event_Mgr.Get().AddEvent("ShareCJ_RefreshLuxuryList", RefreshLuxuryList);
            LE_Event_Mgr.Get().AddEvent("ShareCJ_SendTencentSuccess", SendTencentSucc);
        }

        public override void OnHide(int Code)
        {
            DelEventListener();
            base.OnHide(Code);
        }

        private void DelEventListener()
        {
            LE_Event_Mgr.Get().DelEvent("ShareCJ_RefreshFriendList", RefreshFriendList);
            LE_Event_Mgr.Get().DelEvent("ShareCJ_RefreshLuxuryList", RefreshLuxuryList);
            LE_Event_Mgr.Get().DelEvent("ShareCJ_SendTencentSuccess", SendTencentSucc);
        }

        public override void OnDestroy()
        {
            // The texture is destroyed immediately and the reference is nulled, so a later
            // OnDestroy call does not try to destroy it again.
            if (texture != null)
            {
                // 销毁资源
                UnityEngine.Object.DestroyImmediate(texture); //销毁
                texture = null; //销毁引用
            }
            base.OnDestroy();
        }

        public override void Clear()
        {
            // Only the capture state is reset here. shareType and texture stay until the next Open
            // with a parameter.
            hasPng = false;
            sharePngPath = string.Empty;
            base.Clear();
        }
        #endregion

        #region 设置
        /// <summary>
        /// The payload is read with as, so anything other than a List&lt;ShareFriendInfo&gt;
        /// becomes null. The stored PNG path is passed on so the friend dialog can send the image
        /// without capturing it again.
        /// </summary>
        private void RefreshFriendList(object obj)
        {
            var param = new ShareFriendParam()
            {
                shareType = shareType,
                sharePngPath = sharePngPath,
                friendList = obj as List<ShareFriendInfo>
            };
            DlgWKShare_Friend._ins.Open(null, null, param);
        }

        /// <summary>
        /// Works like RefreshFriendList, but for the luxury list and DlgWKShare_Luxury.
        /// </summary>
        private void RefreshLuxuryList(object obj)
        {
            var param = new ShareLuxuryParam()
            {
                shareType = shareType,
                sharePngPath = sharePngPath,
                luxuryList = obj as List<ShareLuxuryInfo>
            };
            DlgWKShare_Luxury._ins.Open(null, null, param);
        }

        private void SendTencentSucc(object obj)
        {
            CommonUIUtils.ShowToast("分享成功");
            // The reward channel is taken from WKShareMod.lastShareChannel, not from this dialog's
            // shareChannel field.
            var channel = WKShareMod.Inst.lastShareChannel;
            WKShareMod.Inst.GetShareReward(channel, shareType);
        }
        #endregion

        #region 分享截图
        private void ShareImage()
        {
            // The coroutine runs on UIManager.instance rather than on this dialog. The flag tells
            // CaptureRegion whether a PNG path has already been stored in this showing.
            UIManager.instance.StartCoroutine(
                WKShareMod.Inst.CaptureRegion(imgDi, ScreenShotCallBack, !hasPng));
        }

        private void ScreenShotCallBack(Texture2D texture, string pngPath)
        {
            // Only the first path is kept. For example, clicking Save and then a WeChat button in
            // the same showing shares the file that was stored by the Save capture.
            if (!hasPng)
            {
                hasPng = true;
                sharePngPath = pngPath;
            }
            DealShareByChannel();
        }

        private void DealShareByChannel()
        {
            // Channels without a case fall to default, and nothing happens after the capture.
            switch (shareChannel)
            {
                case eShareChannel.Friend:
                    HandleFriendShare();
                    break;
                case eShareChannel.WeChat:
                case eShareChannel.QQ:
                    HandleTencentShare();
                    break;
                case eShareChannel.Luxury:
                    HandleLuxuryShare();
                    break;
                case eShareChannel.SavePng:
                    HandleSaveShare();
                    break;
                default:
                    break;
            }
        }

        private void HandleFriendShare()
        {
            WKShareMod.Inst.GetShareFriendList();
        }

        private void HandleTencentShare()
        {
            // This guards against a capture that produced no path. It logs the problem, shows a
            // toast and does not call the share module.
            if (string.IsNullOrEmpty(sharePngPath))
            {
                Debugger.LogError("Share image path is null or empty!");
                CommonUIUtils.ShowToast("分享图片路径无效");
                return;
            }
            WKShareMod.Inst.ShareTencentChannel(shareType, shareChannel, sharePngPath);
        }

        private void HandleLuxuryShare()
        {
            WKShareMod.Inst.GetShareLuxuryList();
        }

        private void HandleSaveShare()
        {
            if (string.IsNullOrEmpty(sharePngPath))
            {
                Debugger.LogError("Share image path is null or empty!");
                CommonUIUtils.ShowToast("保存图片路径无效");
                return;
            }
            // The tracking call happens before the save and is skipped together with it when the
            // path is empty.
            WKShareMod.Inst.ShareDadian(shareType, shareChannel);
            RALBETOR_Common.SaveImageToAlbum(sharePngPath);
        }
        #endregion

        #region 按钮事件
        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        private void OnClickBtnShare(eShareChannel channel)
        {
            // The channel is stored before the capture starts, because ScreenShotCallBack reads it
            // later to dispatch.
            shareChannel = channel;
            ShareImage();
        }

        private void OnClickBtnWeChat(int conId, object obj)
        {
            OnClickBtnShare(eShareChannel.WeChat);
        }

        private void OnClickBtnQQ(int conId, object obj)
        {
            OnClickBtnShare(eShareChannel.QQ);
        }

        private void OnClickBtnFriend(int conId, object obj)
        {
            OnClickBtnShare(eShareChannel.Friend);
        }

        private void OnClickBtnLuxury(int conId, object obj)
        {
            OnClickBtnShare(eShareChannel.Luxury);
        }

        private void OnClickBtnPhoto(int conId, object obj)
        {
            // The Photo button does not capture anything. It only shows a toast by message id.
            CommonUIUtils.ShowToast(10190027);
        }

        private void OnClickBtnSave(int conId, object obj)
        {
            OnClickBtnShare(eShareChannel.SavePng);
        }
        #endregion

    }


    // 分享到好友
    public class ShareFriendParam
    {
        /// <summary>
        /// Built by DlgWKShare with the captured PNG path. A row index in the friend dialog is an
        /// index into friendList.
        /// </summary>
        public eShareType shareType;
        public string sharePngPath;
        public List<ShareFriendInfo> friendList;
    }

    /// <summary>
    /// Lists the friends from ShareFriendParam. A row's send button passes its index to ConfirSend,
    /// which sends the PNG to that friend's userId. SendImageSucc reads an index back from the
    /// success event, marks that row and claims the friend reward.
    /// </summary>
    public class DlgWKShare_Friend : DlgBase
    {
        private const string UIName = "DlgWKShare_Friend";
        public static readonly DlgWKShare_Friend _ins = new DlgWKShare_Friend();
        private Animation rootAnim;
        private WKUIList friendList;
        private GameObject content;
        private GameObject friendListObj;
        private GameObject emptyObj;
        private UIText txtEmpty;

        /// <summary>
        /// Replaced only when Open receives a non-null parameter, so a null reopen shows the
        /// previous list.
        /// </summary>
        private ShareFriendParam shareFriendParam;

        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                shareFriendParam = (ShareFriendParam)param;
            }
            LoadPrefab(UIName, closeF, trs);
        }
        #region 初始化界面
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIEvent()
        {
            SetEvent((int)eUIGroup.eUIGroup10, -1, OnClickBtnClose);
            SetEvent((int)eUIGroup.eUIGroup10, 100, OnClickBtnSend);
        }

        private void InitUIObjs()
        {
            // Read by fixed position: animation root, list, content, empty placeholder and empty
            // text. The placeholder starts hidden.
            GameObject[] objs = m_Dlg.relatedGameObject;

            rootAnim = objs[0].GetComponent<Animation>();
            friendListObj = objs[1];
            friendList = friendListObj.GetComponent<WKUIList>();
            content = objs[2];
            emptyObj = objs[3];
            txtEmpty = objs[4].GetComponent<UIText>();
            emptyObj.SetActive(false);
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            // The list is rebuilt on every show from the current parameter.
            RefreshFriendList();
        }

        private void InitEventListener()
        {
            LE_Event_Mgr.Get().AddEvent("ShareCJ_SendImageSuccess", SendImageSucc);
        }

        public override void OnHide(int Code)
        {
            DelEventListener();
            base.OnHide(Code);
        }

        private void DelEventListener()
        {
            LE_Event_Mgr.Get().DelEvent("ShareCJ_SendImageSuccess", SendImageSucc);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void ResetRankContentPos()
        {
            UIManager.instance.StartCoroutine(DelayResetContentPos());
        }

        /// <summary>
        /// After a half-second delay, content's offsetMax is set to zero, so the reset lands after
        /// the cells built by RefreshFriendList.
        /// </summary>
        private IEnumerator DelayResetContentPos()
        {
            yield return new WaitForSeconds(0.5f);
            content.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        }
        #endregion

        #region 设置控件
        private void SetOneFriendItem(int idx, GameObject obj)
        {
            WKFriendShareItem friendItem = obj.GetComponent<WKFriendShareItem>();
            // WKUIList calls this once per cell, and idx indexes directly into friendList.
            friendItem.SetFriendShareInfo(idx, shareFriendParam.friendList[idx]);
        }

        private void RefreshFriendList()
        {
            // With an empty list, only the placeholder is shown, and the build and position reset
            // are skipped. With three friends, the list is shown and three cells are built for
            // indices 0 to 2.
            int count = shareFriendParam.friendList.Count;
            friendListObj.SetActive(count > 0);
            emptyObj.SetActive(count < 1);

            if (count > 0)
            {
                friendList.CreateStatic(SetOneFriendItem, count);
                ResetRankContentPos();
            }
        }

        private void SendImageSucc(object obj)
        {
            Debug.LogError("SendImageSucc==="+ obj.ToString());
            // The payload goes through Convert.ToInt32, so the index text that ConfirSend passes
            // as its third argument, such as "2", converts back to row 2, whose button and userId
            // reward are then used.
            var index = Convert.ToInt32(obj);
            ShareFriendInfo friendInfo = shareFriendParam.friendList[index];
            CommonUIUtils.ShowToast("已分享给" + friendInfo.nickName);
            friendList.GetCellByIndex(index).GetComponent<WKFriendShareItem>().SetBtnText(true);
            WKShareMod.Inst.GetShareReward(eShareChannel.Friend, shareFriendParam.shareType, friendInfo.userId);
        }
        #endregion

        #region 按钮事件
        private void OnClickBtnClose(int conId, object obj)
        {
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }

        private void OnClickBtnSend(int conId, object obj)
        {
            ConfirSend(obj);
        }
        #endregion

        private void ConfirSend(object obj)
        {
            // obj is the row index from the button event. The target is the friend's userId as
            // text, and the index text is sent along so the success event can find the row.
            // Tracking is recorded at send time, not when the send succeeds.
            var index = Convert.ToInt32(obj);
            RALBETOR_Common.SendImgMessage(
                shareFriendParam.friendList[index].userId.ToString(),
                shareFriendParam.sharePngPath,
                index.ToString());

            WKShareMod.Inst.ShareDadian(shareFriendParam.shareType, eShareChannel.Friend);
        }
    }


    // 分享到奢华
    public class ShareLuxuryParam
    {
        /// <summary>
        /// Built by DlgWKShare with the captured PNG path. A row index in the luxury dialog is an
        /// index into luxuryList.
        /// </summary>
        public eShareType shareType;
        public string sharePngPath;
        public List<ShareLuxuryInfo> luxuryList;
    }

    /// <summary>
    /// Works like DlgWKShare_Friend, but rows come from luxuryList and are sent to roomId. Its
    /// delayed reset also scrolls the list back to the top.
    /// </summary>
    public class DlgWKShare_Luxury : DlgBase
    {
        private const string UIName = "DlgWKShare_Luxury";
        public static readonly DlgWKShare_Luxury _ins = new DlgWKShare_Luxury();
        private Animation rootAnim;
        private WKUIList luxuryList;
        private GameObject content;
        private GameObject luxuryListObj;
        private ScrollRect scrollRect;
        private GameObject emptyObj;
        private UIText txtEmpty;

        /// <summary>
        /// Replaced only when Open receives a non-null parameter.
        /// </summary>
        private ShareLuxuryParam shareLuxuryParam;

        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                shareLuxuryParam = (ShareLuxuryParam)param;
            }
            LoadPrefab(UIName, closeF, trs);
        }
        #region 初始化界面
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIEvent()
        {
            SetEvent((int)eUIGroup.eUIGroup10, -1, OnClickBtnClose);
            SetEvent((int)eUIGroup.eUIGroup10, 100, OnClickBtnSend);
        }

        private void InitUIObjs()
        {
            // Read by fixed position. The list object at index 1 must carry both a ScrollRect and
            // a WKUIList.
            GameObject[] objs = m_Dlg.relatedGameObject;

            rootAnim = objs[0].GetComponent<Animation>();
            luxuryListObj = objs[1];
            scrollRect = luxuryListObj.GetComponent<ScrollRect>();
            luxuryList = luxuryListObj.GetComponent<WKUIList>();
            content = objs[2];
            emptyObj = objs[3];
            txtEmpty = objs[4].GetComponent<UIText>();
            emptyObj.SetActive(false);
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            RefreshLuxuryList();
        }

        private void InitEventListener()
        {
            LE_Event_Mgr.Get().AddEvent("ShareCJ_SendImageSuccess", SendImageSucc);
        }

        public override void OnHide(int Code)
        {
            DelEventListener();
            base.OnHide(Code);
        }

        private void DelEventListener()
        {
            LE_Event_Mgr.Get().DelEvent("ShareCJ_SendImageSuccess", SendImageSucc);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            
            base.Clear();
        }

        private void ResetRankContentPos()
        {
            UIManager.instance.StartCoroutine(DelayResetContentPos());
        }

        private IEnumerator DelayResetContentPos()
        {
            yield return new WaitForSeconds(0.5f);
            // A vertical normalized position of 1 is the top of the ScrollRect. The position is
            // set together with the content offset after the half-second wait.
            scrollRect.verticalNormalizedPosition = 1f;
            content.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        }
        #endregion

        #region 设置控件
        private void SetOneLuxuryItem(int idx, GameObject obj)
        {
            WKLuxuryShareItem friendItem = obj.GetComponent<WKLuxuryShareItem>();
            friendItem.SetLuxuryShareInfo(idx, shareLuxuryParam.luxuryList[idx]);
        }
        private void RefreshLuxuryList()
        {
            // An empty list shows only the placeholder and skips the build and the delayed reset.
            int count = shareLuxuryParam.luxuryList.Count;
            luxuryListObj.SetActive(count > 0);
            emptyObj.SetActive(count < 1);

            if (count > 0)
            {
                luxuryList.CreateStatic(SetOneLuxuryItem, count);
                ResetRankContentPos();
            }
        }

        private void SendImageSucc(object obj)
        {
            // The index is converted back from the event payload and selects the row whose button
            // is updated and whose roomId goes to the reward call.
            var index = Convert.ToInt32(obj);
            ShareLuxuryInfo luxuryInfo = shareLuxuryParam.luxuryList[index];
            CommonUIUtils.ShowToast("分享成功");
            luxuryList.GetCellByIndex(index).GetComponent<WKLuxuryShareItem>().SetBtnText(true);
            WKShareMod.Inst.GetShareReward(eShareChannel.Luxury, shareLuxuryParam.shareType, luxuryInfo.roomId);
        }
        #endregion

        #region 按钮事件
        private void OnClickBtnClose(int conId, object obj)
        {
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }

        private void OnClickBtnSend(int conId, object obj)
        {
            ConfirmSend(obj);
        }
        #endregion

        private void ConfirmSend(object obj)
        {
            // The target is the room's roomId as text, and the index text travels with the
            // message. Tracking is recorded at send time.
            var index = Convert.ToInt32(obj);
            RALBETOR_Common.SendImgMessage(
                shareLuxuryParam.luxuryList[index].roomId.ToString(),
                shareLuxuryParam.sharePngPath,
                index.ToString());

            WKShareMod.Inst.ShareDadian(shareLuxuryParam.shareType, eShareChannel.Luxury);
        }
    }
}
