/*
 * Runs the picture wall: ranked players laid out at fixed positions and sizes, a detail card that
 * zooms out of a clicked player, and a short list of public and event notices. OnShow registers
 * three event listeners and requests the rank list and the public notice list. OnHide removes the
 * listeners, so the two calls must stay paired. The notice replies are chained: the public reply
 * rebuilds noticeList and then requests event notices, whose reply appends to it, draws the rows
 * and reports the new content height. Row objects are cloned once, reused across refreshes and
 * destroyed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;

namespace WolfKill {
public class DlgWkLuxuryRoom_PicWall : global::DlgBase
{
    public static readonly DlgWkLuxuryRoom_PicWall _ins = new DlgWkLuxuryRoom_PicWall();
    private const string UIName = "DlgWkLuxuryRoom_PicWall";

    /// <summary>
    /// One entry per rank position, holding local x, local y and a uniform scale. Index 0 sits at
    /// (0, -50) at 2.5 times size. Later entries are smaller, down to scale 1 from index 6 on.
    /// </summary>
    private List<List<float>> transConfig = new List<List<float>>(11) {
        new List<float>{0, -50, 2.5f},
        new List<float>{-370, 47.2f, 1.85f},
        new List<float>{373, 55, 1.75f},
        new List<float>{-240, 312, 1.5f},
        new List<float>{240, 312, 1.5f},
        new List<float>{0, -400, 1.45f},
        new List<float>{0, 325, 1},
        new List<float>{-321, -186, 1},
        new List<float>{321, -186, 1},
        new List<float>{-210, -332, 1},
        new List<float>{210, -332, 1},
    };

    private Transform _listTrans; // 容器
    private Transform _listItemTrans; // Item预设
    private GameObject _showGo;
    private Transform _noticeTrans; // 容器
    private Transform _noticeItemTrans; // Item预设

    private GameObject _maskGo;
    private UIText _txtMask;
    private UIButton _btnShowMask;
    /// <summary>
    /// Cloned rank rows, reused by index, so the row at index i shows the rank entry at index i.
    /// </summary>
    private List<DeluxeRoom_PicWallRankItem> rankItemList = new List<DeluxeRoom_PicWallRankItem>(11);
    private List<DeluxeRoom_PicWallNoticeItem> noticeItemList = new List<DeluxeRoom_PicWallNoticeItem>(11);

    private Transform _showItemTrans;
    private UIImage _imgHead;
    private UIImage _imgTitle;
    private UIText _txtTitle;
    private GameObject _showInfoGo;
    private UIText _txtUserName;
    private GameObject _chatBtnGo;
    private GameObject _checkBtnGo;
    private UIText _txtRankName;
    private UIText _txtStarCount;
    private UIText _txtTableCount;
    private UIText _txtTableName;

    /// <summary>
    /// Public notices followed by event notices, in the order the two replies arrive.
    /// </summary>
    private List<PicWallNoticeData> noticeList = new List<PicWallNoticeData>();

    /// <summary>
    /// True while the detail card's zoom animation runs. Rank clicks are ignored until the
    /// animation completes.
    /// </summary>
    private bool isPlaying = false;
    /// <summary>
    /// User shown on the detail card. 0 means no user, which makes the chat and check handlers do
    /// nothing.
    /// </summary>
    private int _userId;

    public override void Open(Action closeF, Transform trs, object param) {
        LoadPrefab(UIName, closeF, trs);
    }

    public override void OnInit(GameObject go) {
        base.OnInit(go);

        InitUIEvent();
        InitUIObjs();
    }

    private void InitUIObjs() {
        GameObject[] related_GameObjects = m_Dlg.relatedGameObject;
        _listTrans = related_GameObjects[0].transform;
        _listItemTrans = related_GameObjects[1].transform;
        // The row templates are hidden, and only their clones are shown.
        _listItemTrans.gameObject.SetActive(false);
        _showGo = related_GameObjects[2];
        _noticeTrans = related_GameObjects[3].transform;
        _noticeItemTrans = related_GameObjects[4].transform;
        _noticeItemTrans.gameObject.SetActive(false);
        _maskGo = related_GameObjects[5];
        _txtMask = related_GameObjects[6].GetComponent<UIText>();
        _txtMask.text = WkStrHelper.GetSafeStr(10180149);
        UIItem item = _showGo.GetComponent<UIItem>();
        _btnShowMask = item.relatedGameObject[0].GetComponent<UIButton>();
        _showItemTrans = item.relatedGameObject[1].transform;
        _imgHead = item.relatedGameObject[2].GetComponent<UIImage>();
        _imgTitle = item.relatedGameObject[3].GetComponent<UIImage>();
        _txtTitle = item.relatedGameObject[4].GetComponent<UIText>();
        _showInfoGo = item.relatedGameObject[5];
        _txtUserName = item.relatedGameObject[6].GetComponent<UIText>();
        _chatBtnGo = item.relatedGameObject[7];
        _checkBtnGo = item.relatedGameObject[8];
        _txtRankName = item.relatedGameObject[9].GetComponent<UIText>();
        _txtStarCount = item.relatedGameObject[10].GetComponent<UIText>();
        _txtTableCount = item.relatedGameObject[11].GetComponent<UIText>();
        _txtTableName = item.relatedGameObject[12].GetComponent<UIText>();
    }

    private void InitUIEvent() {
        // rank
        SetEvent((int) MuiKey.DESC, (int) MuiEvent.PicWallRankItemClick, OnPicWallRankItemBtnClick);
        SetEvent((int) MuiKey.DESC, (int) MuiEvent.PicWallRankChatClick, OnPicWallRankChatBtnClick);
        SetEvent((int) MuiKey.DESC, (int) MuiEvent.PicWallRankCheckClick, OnPicWallRankCheckBtnClick);
        SetEvent((int) MuiKey.DESC, (int) MuiEvent.PicWallRankListClick, OnPicWallRankListBtnClick);
        SetEvent((int) MuiKey.DESC, (int) MuiEvent.PicWallShareClick, OnPicWallShareBtnClick);
        SetEvent((int) MuiKey.DESC, (int) MuiEvent.PicWallDescClick, OnPicWallDescBtnClick);
        // notice
        SetEvent((int)MuiKey.DESC, (int)MuiEvent.PicWallNoticeClick, OnPicWallNoticeBtnClick);
        SetEvent((int)MuiKey.BUTTON_URL, (int)MuiEvent.PicWallNoticeUrlClick, OnPicWallNoticeItemUrlBtnClick);
    }

    public override void OnShow() {
        base.OnShow();
        InitEventListener();
        _showInfoGo.SetActive(false);
        _showGo.SetActive(false);
        LuxuryRoomMod.Inst.GetPictureWall_RankList();
        // The event notice request is not made here. RefreshPicWallPublicNoticeList makes it after
        // the public list arrives.
        LuxuryRoomMod.Inst.GetPictureWall_PublicNoticeList(1, 2);
    }

    private void InitEventListener() {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshPicWallRankList", RefreshPicWallRankList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshPicWallPublicNoticeList", RefreshPicWallPublicNoticeList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshPicWallEventNoticeList", RefreshPicWallEventNoticeList);
    }

    public override void OnHide(int Code) {
        base.OnHide(Code);
        // Removing the listeners here matches their registration in OnShow, so showing the dialog
        // again does not register the handlers twice.
        DelEventListener();
    }

    private void DelEventListener() {
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshPicWallRankList", RefreshPicWallRankList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshPicWallPublicNoticeList", RefreshPicWallPublicNoticeList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshPicWallEventNoticeList", RefreshPicWallEventNoticeList);
    }

    public override void OnDestroy() {
        base.OnDestroy();
        for (int i = rankItemList.Count - 1; i >= 0; i--) {
            rankItemList[i].Destroy();
        }
        rankItemList.Clear();
        for (int i = noticeItemList.Count - 1; i >= 0; i--) {
            noticeItemList[i].Destroy();
        }
        noticeItemList.Clear();

        noticeList.Clear();
    }

    public override void Clear() {
        // Only the base clear runs here. Cloned rows and noticeList remain until OnDestroy.
        base.Clear();
    }

    private void RefreshPicWallRankList(object b = null) {
        List<PicWallRank> rankList = (List<PicWallRank>) b;
        // With fewer than 11 ranks the mask covers the wall and no rows are laid out.
        _maskGo.SetActive(rankList.Count < 11);
        if(rankList.Count < 11) {
            return;
        }
        for (int i = 0; i < rankList.Count; i++) {
            DeluxeRoom_PicWallRankItem rankItem;
            // A row is cloned under _listTrans only when none exists yet for this index. Otherwise
            // the earlier clone is reused.
            if (rankItemList.Count < (i + 1)) {
                rankItem = new DeluxeRoom_PicWallRankItem(UnityEngine.Object.Instantiate(_listItemTrans, _listTrans).transform);
                rankItemList.Add(rankItem);
            } else {
                rankItem = rankItemList[i];
            }
            rankItem.SetActive(true);
            rankItem.SetData(rankList[i], i);
            // The same scale is applied on all three axes. For example, index 3 goes to (-240,
            // 312) at scale 1.5.
            var scale = transConfig[i][2];
            rankItem.SetPositionAndScale(new Vector2(transConfig[i][0], transConfig[i][1]), new Vector3(scale, scale, scale));
        }
        rankItemList[0].SetLate();
    }

    private void OnPicWallRankItemBtnClick(int a, object b) {
        int index = Convert.ToInt32(b);
        if (isPlaying) {
            return;
        }
        // The click toggles the card. A hidden card opens for this index, and a visible card
        // closes and restores the row at this index.
        bool activity = !_showGo.activeSelf;
        // 打开
        _showGo.SetActive(activity);
        if (activity) {
            isPlaying = true;
            // 隐藏排行榜
            rankItemList[index].SetActive(false);
            // The index is stored in the value of the card's mask button.
            _btnShowMask.value = index;
            PicWallRank item = rankItemList[index]._picWallRank;
            _userId = item.userId;
            // 设置
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(item.headImg, _imgHead);
            _txtUserName.text = item.nickname;
            _imgTitle.gameObject.SetActive(!string.IsNullOrEmpty(item.titleUrl));
            GameCode.Scripts.Manager.HttpLoad.inst.LoadImage(item.titleUrl, _imgTitle);
            // A season level of 0 or more reads the star table entry one above it and shows the
            // level as the star count. For example, level 4 reads entry 5 and shows x4. A negative
            // level falls back to the rating name and hides the star count.
            if (item.seasonRankLevel >= 0) {
                var conf = Config.ConfTableRankStar.Get(item.seasonRankLevel + 1);
                _txtRankName.text = SaiJiMod.Inst.GetSeasonLevelName(conf.rating);
                _txtStarCount.text = "x" + item.seasonRankLevel;
                _txtStarCount.gameObject.SetActive(true);
            } else {
                _txtRankName.text = item.ratingName;
                _txtStarCount.gameObject.SetActive(false);
            }
            _txtTableName.text = item.tableName;
            _txtTableCount.text = item.tableCount + "场";
            // The chat button is hidden on the player's own card.
            _chatBtnGo.SetActive(item.userId != WolfKillGame.Instance.GetUserID());
            // 动画
            _showItemTrans.localPosition = new Vector2(rankItemList[index]._position.x, rankItemList[index]._position.y);
            _showItemTrans.localScale = new Vector3(rankItemList[index]._scale.x, rankItemList[index]._scale.y, rankItemList[index]._scale.z);
            _showItemTrans.DOLocalMove(new Vector2(0, 61), 0.5f);
            _showItemTrans.DOScale(new Vector3(3, 3, 3), 0.5f).OnComplete(() => {
                isPlaying = false;
                _showInfoGo.SetActive(true);
            });
            //埋点
            DaDianSystem.DaDian(new RoomUserEvent<string, int, int>("click", RoomMod.Inst.RoomID, _userId), "photo_wall", "photo_wall");
        }
        else {
            rankItemList[index].SetActive(true);
            _showInfoGo.SetActive(false);
            // Resetting the user makes the chat and check handlers do nothing until another card
            // opens.
            _userId = 0;
        }
    }

    private void OnPicWallRankChatBtnClick(int a, object b) {
        if(_userId != 0) {
            // 玩家聊天
            if (Common.CommonUtils.GetAppVersion() < 522) {
                CommonUIUtils.ShowToast("请下载最新版app体验此功能");
                return;
            }
            // The route keys are written before StopGame, so the chat target is in place when the
            // game stops.
            AppConst._gameParamInfo["routeType"] = "imP2PMessage";
            AppConst._gameParamInfo["routeParams"] = _userId.ToString();
            WolfKillGame.Instance.StopGame();
        }
    }

    private void OnPicWallRankCheckBtnClick(int a, object b) {
        if(_userId != 0) {
            CommonUIUtils.ShowToast("查看主页 userId" + _userId);
        }
    }

    private void OnPicWallRankListBtnClick(int a, object b) { // 排行榜
        CommonUIUtils.ShowToast("排行榜");
    }

    private void OnPicWallShareBtnClick(int a, object b) { // 分享
        CommonUIUtils.ShowToast("分享");
    }

    private void OnPicWallDescBtnClick(int a, object b) { // 说明
        CommonUIUtils.ShowToast("说明");
    }
    #region 公告
    private void RefreshPicWallPublicNoticeList(object b = null) {
        // This reply starts a new notice list, so earlier public and event entries are dropped.
        noticeList.Clear();
        List<PicWallNotice> list = (List<PicWallNotice>) b;
        for (int i = 0; i < list.Count; i++) { 
            // isLast marks the final entry of each group, for public and event notices alike.
            noticeList.Add(new PicWallNoticeData() { notice = list[i], noticeType = PicWallNoticeType.Public, isLast = (i == list.Count - 1)});
        }
        LuxuryRoomMod.Inst.GetPictureWall_EventNoticeList(1, 2);
    }

    private void RefreshPicWallEventNoticeList(object b = null) {
        List<PicWallNotice> list = (List<PicWallNotice>) b;
        for (int i = 0; i < list.Count; i++) {
            noticeList.Add(new PicWallNoticeData() { notice = list[i], noticeType = PicWallNoticeType.Event, isLast = (i == list.Count - 1) });
        }
        // Rows are cloned under _noticeTrans only for indices that have none yet. The rest are
        // reused.
        for (int i = 0; i < noticeList.Count; i++) {
            DeluxeRoom_PicWallNoticeItem notice;
            if(noticeItemList.Count < (i + 1)) {
                notice = new DeluxeRoom_PicWallNoticeItem(UnityEngine.Object.Instantiate(_noticeItemTrans, _noticeTrans).transform);
                noticeItemList.Add(notice);
            }
            else {
                notice = noticeItemList[i];
            }
            notice.SetActive(true);
            notice.SetData(noticeList[i]);
        }
        // Each notice adds 97 to a base of 1183. For example, 2 public and 2 event notices give 4
        // × 97 + 1183 = 1571, which is sent to listeners of RefreshPicWallHeightList.
        int _height = (noticeList.Count * 97 + 1183);
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshPicWallHeightList", _height);
    }

    private void OnPicWallNoticeItemUrlBtnClick(int a, object b) {
        var url = b.ToString();
        LuxuryRoomMod.Inst.LuxuryRoomJumpToByUrl(url);
    }

    private void OnPicWallNoticeBtnClick(int a, object b) {      
        // b equal to 1 requests public notices and any other value requests event notices. Both
        // requests use the arguments (1, 100) rather than the (1, 2) used when the wall opens.
        if(Convert.ToInt32(b) == 1) {
            LuxuryRoomMod.Inst.GetPictureWall_PublicNoticeList(1, 100);
        }
        else {
            LuxuryRoomMod.Inst.GetPictureWall_EventNoticeList(1, 100);
        }
    }

    #endregion
}
}
