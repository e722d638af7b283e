/*
 * Coin-requirement picker for a room. CoinSettingItem wraps a row's related objects into a
 * dictionary and renders its amount and check mark. The dialog copies the room's needCoinsLimits,
 * moves the first entry to the end, fills up to six rows, and checks the row whose id equals the
 * room's needCoins. Clicking an unlocked row moves the check mark, and confirming sends a full
 * RoomSetChooseInfo copied from the RoomSetInfo, where only CoinsRoom and needCoins come from the
 * selection.
 */
using IxsaRa;

using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP.Extensions;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class CoinSettingItem
{
    /// <summary>
    /// Maps related objects 1 to 4 of the row item to named keys. Slot 0 is not used here.
    /// </summary>
    public static Dictionary<string, object> Make(GameObject obj)
    {
        return new Dictionary<string, object>
        {
            ["coinImageObj"] = obj.GetComponent<UIItem>().relatedGameObject[1].gameObject,
            ["coinCount"] = obj.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>(),
            ["unCheckMarkObj"] = obj.GetComponent<UIItem>().relatedGameObject[3].gameObject,
            ["checkMarkObj"] = obj.GetComponent<UIItem>().relatedGameObject[4].gameObject,
        };
    }

    public static void SetItem(Dictionary<string, object> aItem, string coin, int isOpen)
    {
        // The amount string is parsed with ToInt32, and a zero shows "关闭" and hides the coin icon.
        // For example, "0" shows 关闭 with no icon, while "100" shows 100 with the icon.
        Tp<UIText>.Get(aItem["coinCount"]).SetText(coin.ToInt32() != 0 ? coin : "关闭");
        Tp<GameObject>.Get(aItem["coinImageObj"]).gameObject.SetActive(coin.ToInt32() != 0);
    }

    /// <summary>
    /// Exactly one of the checked and unchecked marks is visible after each call.
    /// </summary>
    public static void SetChoose(Dictionary<string, object> aItem, bool isSelect)
    {
        if (isSelect)
        {
            Tp<GameObject>.Get(aItem["checkMarkObj"]).gameObject.SetActive(true);
            Tp<GameObject>.Get(aItem["unCheckMarkObj"]).gameObject.SetActive(false);
            return;
        }
        Tp<GameObject>.Get(aItem["checkMarkObj"]).gameObject.SetActive(false);
        Tp<GameObject>.Get(aItem["unCheckMarkObj"]).gameObject.SetActive(true);
    }
}

public class DlgDeluxeCoinSetting : DlgBase
{
    /// <summary>
    /// At most six rows are created and selectable.
    /// </summary>
    private const int CONTENT_ITEM_COUNT_MAX = 6;

    public static DlgDeluxeCoinSetting _ins = new DlgDeluxeCoinSetting();

    /// <summary>
    /// Must be set before OnInit, which reads needCoinsLimits and needCoins from it without a null
    /// check.
    /// </summary>
    private RoomSetInfo _roomSetInfo;

    private GameObject _content;
    private GameObject _popWindow;

    private ToggleGroup _toggleGroup;

    // 适应6个选项,1个只选项关闭
    private UIScrollView _uiScrollView;

    /// <summary>
    /// One dictionary per visible row, where the index equals the index into _needCoinsLimits.
    /// </summary>
    private List<Dictionary<string, object>> _list = new List<Dictionary<string, object>>();

    private List<NeedCoinsLimit> _needCoinsLimits = new List<NeedCoinsLimit>();
    /// <summary>
    /// -1 means no matching or selected entry.
    /// </summary>
    private int _initNeedCoinId = -1;
    private int _currentSelectIndex = -1;
    private UIImage _blackBg;
    private string _showTip;

    #region 初始化

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            _roomSetInfo = (RoomSetInfo)param;
        }

        LoadPrefab("DlgDeluxeCoinSetting", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        var urlList = m_Dlg.relatedGameObject;
        _content = urlList[0];
        _popWindow = urlList[1];
        m_Cmp["Tips"] = urlList[2].GetComponent<UIText>();
        _uiScrollView = urlList[3].GetComponent<UIScrollView>();
        _blackBg = urlList[4].GetComponent<UIImage>();
        // ToList makes a separate list, so the reordering below leaves the room info's own
        // collection as it was.
        _needCoinsLimits = _roomSetInfo.needCoinsLimits.ToList();

        // Rotates the first entry to the end. For example, [A,B,C] becomes [B,C,A], while a single
        // entry stays as it is.
        if (_needCoinsLimits.Count > 1)
        {
            var limit = _needCoinsLimits[0];
            _needCoinsLimits.RemoveAt(0);
            _needCoinsLimits.Insert(_needCoinsLimits.Count, limit);
        }

        _initNeedCoinId = _roomSetInfo.needCoins;
        // FindIndex returns -1 when no entry has the room's current id, and IsModify then stays
        // false until the user picks a row.
        _currentSelectIndex = _needCoinsLimits.FindIndex(a => a.id == _initNeedCoinId);

        _list.Clear();
        var objs = _content.GetComponent<UIItem>().relatedGameObject;
        for (var i = 0; i < _needCoinsLimits.Count; i++)
        {
            // Entries at index six and above have their row object hidden and get no dictionary,
            // so they cannot be selected.
            if (i >= CONTENT_ITEM_COUNT_MAX)
            {
                objs[i].SetActive(false);
                continue;
            }

            objs[i].SetActive(true);
            _list.Add(CoinSettingItem.Make(objs[i]));
        }

        for (var i = 0; i < _list.Count; i++)
        {
            // Labels each row from its value and checks the row whose id equals the room's current
            // needCoins.
            CoinSettingItem.SetItem(_list[i], _needCoinsLimits[i].value, _needCoinsLimits[i].@lock);
            CoinSettingItem.SetChoose(_list[i], _initNeedCoinId == _needCoinsLimits[i].id);
        }

        // 初始化滚动组件
        if (_list.Count > CONTENT_ITEM_COUNT_MAX)
        {
            _uiScrollView.vertical = true;
        }

        // The coin buttons carry the row index as their value, which OnClickCoinButton receives as
        // b.
        SetEvent(10, 400, OnClickCoinButton);
        SetEvent(10, 100, OnCancelClick);
        SetEvent(10, 200, OnConfirmModifyRoomSetting);
        CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg);
        ShowTip();
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    private void ShowTip()
    {
        // The tip text is looked up by string-table id.
        _showTip = WkStrHelper.GetSafeStr(10180020);
        Tp<UIText>.Get(m_Cmp["Tips"]).SetText(_showTip);
    }

    #endregion

    #region 设置金币

    private void OnClickCoinButton(int a, object b)
    {
        if (b == null)
        {
            return;
        }

        var index = Convert.ToInt32(b);
        Debugger.Log("OnClickCoinButton:" + index);
        // A nonzero lock opens a message with lockDesc and leaves the current selection unchanged.
        if (_needCoinsLimits[index].@lock != 0)
        {
            DlgWkMessage._ins.Open(null, null, _needCoinsLimits[index].lockDesc);
            return;
        }

        _currentSelectIndex = index;
        for (var i = 0; i < _list.Count; i++)
        {
            CoinSettingItem.SetChoose(_list[i], i == _currentSelectIndex);
        }
    }

    #endregion

    #region 取消设置

    /// <summary>
    /// 取消更改房间设置
    /// </summary>
    private void OnCancelClick(int a, object b)
    {
        // Close runs only in the animation's completion callback.
        CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, () => { Close(); });
    }

    #endregion

    /// <summary>
    /// 确认房间修改
    /// </summary>
    private void OnConfirmModifyRoomSetting(int a, object b)
    {
        // An unchanged choice just plays the close animation and sends nothing.
        if (IsModify())
        {
            ConfirmModify();
        }
        else
        {
            CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, () => { Close(); });
        }
    }

    /// <summary>
    /// 确认房间修改
    /// </summary>
    private void ConfirmModify()
    {
        // Every field is copied from _roomSetInfo, and nullable flags become 0 when null. The
        // selected entry's id decides needCoins, and CoinsRoom is 1 when that id is above 0. For
        // example, id 3 gives CoinsRoom 1 and needCoins 3, while id 0 gives 0 and 0.
        var roomInfo = new RoomSetChooseInfo
        {
            Cid = _roomSetInfo.cid.ToString(),
            RoomId = _roomSetInfo.roomId,
            RoomName = _roomSetInfo.roomName,
            RoomNotice = _roomSetInfo.roomNotice,
            GameType = _roomSetInfo.gameType,
            RoomTag = _roomSetInfo.roomTag,
            Naming = _roomSetInfo.naming,
            DaySpeakDuration = _roomSetInfo.daySpeakDuration,
            GrabIdentity = _roomSetInfo.grabIdentity,
            ImgCover = _roomSetInfo.imgCover,
            ShowNaming = _roomSetInfo.showNaming,
            RoomBgImg = _roomSetInfo.roomBgImg,
            AudioModeId = _roomSetInfo.audioModeId,
            KillWolf = _roomSetInfo.killWolf,
            BuildTypeId = _roomSetInfo.buildTypeId,
            LimitRating = _roomSetInfo.limitRating == null ? 0 : Convert.ToInt32(_roomSetInfo.limitRating),
            HomePageMatch = _roomSetInfo.homePageMatch == null ? 0 : Convert.ToInt32(_roomSetInfo.homePageMatch),
            FreeWheat = _roomSetInfo.freeWheat == null ? 0 : Convert.ToInt32(_roomSetInfo.freeWheat),
            OwnerWheat = _roomSetInfo.ownerWheat,
            CoinsRoom = _needCoinsLimits[_currentSelectIndex].id > 0 ? 1 : 0,
            needCoins = _needCoinsLimits[_currentSelectIndex].id
        };

        // The second argument is 1 here, whereas the general config dialog passes 0.
        Singleton<RoomMod>.Inst.SetRoomInfo(roomInfo, 1);
        CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, () => { Close(); });
    }
    
    #region 判断是否修改

    private bool IsModify()
    {
        // The index check runs first, so -1 is never used for indexing. For example, an initial id
        // of 2 with the selected entry's id also 2 returns false.
        return _currentSelectIndex >= 0 && !(_needCoinsLimits[_currentSelectIndex].id == _initNeedCoinId);
    }

    #endregion
}
