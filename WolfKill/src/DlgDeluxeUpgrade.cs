/*
 * Lets the player put coins or diamonds toward a deluxe room's score and previews the result
 * before sending it. Open copies the room and wallet figures from a BaseInfo, OnInit binds widgets
 * and handlers, and OnShow works out caps, the progress bar, the tip text and both preset menus.
 * The buttons, held presses and menus change a shared amount counted in score points, where 1
 * point is 1000 coins or 10 diamonds. Confirm sends it through RoomMod, and refresh events reload
 * the figures from a ContributionInfo. The isTogDiamond flag picks which set of fields every
 * handler reads and writes.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public partial class DlgDeluxeUpgrade : DlgBase
{
    /// <summary>
    /// Entries of the coin preset menu, rebuilt from _donateCoins on each show and emptied on hide
    /// so they do not pile up.
    /// </summary>
    private List<DeluxeUpgradeDropdpwnData> m_CoinDropDown = new List<DeluxeUpgradeDropdpwnData>();

    private List<DeluxeUpgradeDropdpwnData> m_DiamondDropDown = new List<DeluxeUpgradeDropdpwnData>();

    /// <summary>
    /// Single shared instance of the dialog, created when the class is first used.
    /// </summary>
    public static DlgDeluxeUpgrade _ins = new DlgDeluxeUpgrade();

    /// <summary>
    /// Selected coin and diamond amounts in raw units; ResetAddValue overwrites these on show,
    /// falling back to 5000 and 50.
    /// </summary>
    private int curSelectCoinNum = 5000;
    private int curSelectDiamondNum = 50;

    /// <summary>
    /// Highest coin amount the player may add: the coins still needed to reach the level maximum,
    /// or the whole wallet if that is smaller.
    /// </summary>
    private long _maxCoinCount;
    /// <summary>
    /// Chosen coin contribution in score points; multiply by 1000 for coins.
    /// </summary>
    private long _addValue;

    private long _maxDiamondCount;
    /// <summary>
    /// Chosen diamond contribution in base points; multiply by 10 for diamonds, before any weekly
    /// bonus.
    /// </summary>
    private long _addValueDiamond;

    /// <summary>
    /// Number of held-press calls since the last pointer-up or toggle; it sets how large each step
    /// is.
    /// </summary>
    private float _timesAdd;
    private float _timesAddDiaMond;
    /// <summary>
    /// Amount still below the cap, recorded on the tenth held-add call and used as the base for the
    /// later steps.
    /// </summary>
    private float _remainderCoin;
    private float _remainderDiamond;

    private BaseInfo _baseInfo;

    private int _roomId; // 房间ID
    private int _roomScore; // 当前积分
    private int _curLevelMaxScore; // 当前等级最大积分

    /// <summary>
    /// Diamonds the player can still give this week at the doubled rate, taken as weekly maximum
    /// minus amount already given.
    /// </summary>
    private int _curLevelMaxScoreDiamond; // 钻石捐赠最大积分


    private long _userCoins;
    private long _userDiamonds;

    private List<int> _donateCoins;
    private List<int> _donateDiamonds;

    private GameObject _popWindow;

    private bool isTogDiamond = false;

    private int _currWeekHasDonateDiamonds; // 已经捐赠的钻石数量
    private int _dbScoreMaxDonateDiamonds; // 总共可捐赠的钻石

    private string _donateDiamondsDesc = "";

    /// <summary>
    /// The dialog needs a BaseInfo here; without one every later step that reads the donation lists
    /// has nothing to work with.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgDeluxeUpgrade", closeF, trs);

        if (param == null)
            return;

        _baseInfo = (BaseInfo) param;

        _roomId = _baseInfo.roomId;
        _userCoins = _baseInfo.userCoins;
        _userDiamonds = _baseInfo.userDiamonds;
        _roomScore = _baseInfo.roomScore;
        _curLevelMaxScore = _baseInfo.curLevelMaxScore;
        _donateCoins = _baseInfo.donateCoins;
        _donateDiamonds = _baseInfo.donateDiamonds;
        _currWeekHasDonateDiamonds = _baseInfo.currWeekHasDonateDiamonds;
        _dbScoreMaxDonateDiamonds = _baseInfo.dbScoreMaxDonateDiamonds;
        _donateDiamondsDesc = _baseInfo.donateDiamondsDesc;
        // For example, a weekly maximum of 300 with 100 already given leaves 200 diamonds at the
        // bonus rate.
        _curLevelMaxScoreDiamond = _dbScoreMaxDonateDiamonds - _currWeekHasDonateDiamonds;

        Debugger.LogError("_curLevelMaxScoreDiamond===" + _curLevelMaxScoreDiamond);

        Debugger.Log("DlgDeluxeUpgrade userCoins:" + _userCoins);
    }

    public override void OnInit(GameObject go)
    {
        // Base setup has to run first so that m_Dlg exists before InitUIObjs reads its related
        // objects.
        base.OnInit(go);

        InitUIObjs();

        InitEvent();
    }

    /// <summary>
    /// Reads widgets by fixed position in the prefab's related-object array, so the array order has
    /// to match these indexes.
    /// </summary>
    private void InitUIObjs()
    {
        GameObject[] objs = m_Dlg.relatedGameObject;

        m_Cmp["IntegralSlider"] = objs[0].GetComponent<UISlider>();
        m_Cmp["SliderMask"] = objs[1].GetComponent<UIImage>();
        m_Cmp["Integral"] = objs[2].GetComponent<UIText>();
        m_Cmp["UIPopMenu"] = objs[3].GetComponent<UIPopMenu>();
        m_Cmp["AddBtn"] = objs[4].GetComponent<UIButton>();
        m_Cmp["MinusBtn"] = objs[5].GetComponent<UIButton>();
        _popWindow = objs[6];
        m_Cmp["BuyTips"] = objs[7].GetComponent<UIText>();
        m_Cmp["TogDiamond"] = objs[8].GetComponent<UIToggle>();
        m_Cmp["UIPopMenuDiamond"] = objs[9].GetComponent<UIPopMenu>();

        // Turns on long press so the PointerDown handlers can change the amount repeatedly while a
        // button is held.
        Tp<UIButton>.Get(m_Cmp["AddBtn"]).IsUILongPress = true;
        Tp<UIButton>.Get(m_Cmp["MinusBtn"]).IsUILongPress = true;

        // The popup starts at zero scale and grows to full size over 0.3 seconds with an overshoot
        // ease.
        _popWindow.transform.localScale = Vector3.zero;
        _popWindow.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Both 100 and 200 close the dialog, 300 confirms, and 400 and 500 are add and minus with tap,
    /// hold and release handlers. 10000 and 8000 are the coin menu's fill and pick, 10001 and 8001
    /// the diamond menu's, and 600 is the currency toggle.
    /// </summary>
    private void InitEvent()
    {
        SetEvent(EventTriggerType.PointerClick, 100, OnCancelBtnClick);
        SetEvent(EventTriggerType.PointerClick, 200, OnCancelBtnClick);
        SetEvent(EventTriggerType.PointerClick, 300, OnConfirm);
        SetEvent(EventTriggerType.PointerClick, 400, OnAdd);
        SetEvent(EventTriggerType.PointerClick, 500, OnMinus);
        SetEvent(EventTriggerType.PointerDown, 400, OnHoldPressAdd);
        SetEvent(EventTriggerType.PointerDown, 500, OnHoldPressMinus);
        SetEvent(EventTriggerType.PointerUp, 400, OnHoldPressUpAdd);
        SetEvent(EventTriggerType.PointerUp, 500, OnHoldPressUpMinus);
        SetEvent(DropDownListEvent.DROPDOWNITEM_INIT, 10000, OnPopPCoinChooseInit);
        SetEvent(DropDownListEvent.DROPDOWNITEM_UPDATE, 10000, OnPopPlayerItemUpdate);
        SetEvent(EventTriggerType.PointerClick, 8000, OnClickPlayerDropDown);


        SetEvent(DropDownListEvent.DROPDOWNITEM_INIT, 10001, OnPopPDiamondChooseInit);
        SetEvent(DropDownListEvent.DROPDOWNITEM_UPDATE, 10001, OnDiamondPopPlayerItemUpdate);
        SetEvent(EventTriggerType.PointerClick, 8001, OnClickPlayerDiamondDropDown);
        SetEvent(EventTriggerType.ToggleValueChanged, 600, OnDiamondTogClick);
    }

    /// <summary>
    /// Removes the listeners that OnShow added, empties both menus and zeroes the amounts, then
    /// tells listeners that the contribution flow has ended.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_DeluxeUpGradeCoinChoose", RefreshDeluxeUpGradeCoinChoose);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CoinInsufficientTipConfirm", CoinInsufficientTipConfirm);

        ClearDropDownCoinChoose();
        ClearData();

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LuxuryRoomContributionSuccess");
    }

    /// <summary>
    /// Zeroes the amounts and caps; OnShow restores them through ResetAddValue and the cap formulas
    /// before anything reads them.
    /// </summary>
    private void ClearData()
    {
        _addValue = 0;
        _addValueDiamond = 0;
        _maxCoinCount = 0;
        _maxDiamondCount = 0;

        curSelectCoinNum = 0;
        curSelectDiamondNum = 0;
    }

    public override void OnShow()
    {
        base.OnShow();

        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_DeluxeUpGradeCoinChoose", RefreshDeluxeUpGradeCoinChoose);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CoinInsufficientTipConfirm", CoinInsufficientTipConfirm);

        // Has to run before the caps and tips are computed, because ClearData zeroed the
        // selections on the last hide.
        ResetAddValue();

        // Example: level maximum 100 and score 40 leave 60 points. With 80000 coins, 80 - 60 >= 0,
        // so the cap is 60000; with 30000 coins the cap is the whole 30000.
        _maxCoinCount = (_userCoins / 1000 - (_curLevelMaxScore - _roomScore)) >= 0
            ? (_curLevelMaxScore - _roomScore) * 1000
            : _userCoins;

        // The same cap for diamonds at 10 per point: 60 points left and 400 diamonds gives 40 - 60
        // < 0, so the cap is 400.
        _maxDiamondCount = (_userDiamonds / 10 - (_curLevelMaxScore - _roomScore)) >= 0
            ? (_curLevelMaxScore - _roomScore) * 10
            : _userDiamonds;

        InitSliderValue();
        if (isTogDiamond)
        {
            ShowDiamondTip();
            ShowSliderValue(_roomScore, _addValueDiamond);
        }
        else
        {
            ShowCoinTip();
            ShowSliderValue(_roomScore, _addValue);
        }

        // Both menus are filled after ResetAddValue, and the diamond fill may reset
        // curSelectDiamondNum to the first preset.
        InitDropDownCoinChoose();
        InitDropDownDiamondChoose();

        Tp<UIToggle>.Get(m_Cmp["TogDiamond"]).isOn = isTogDiamond;
        SetDiamondUI();
        
        Tp<UIText>.Get(m_Cmp["BuyTips"]).SetText(_donateDiamondsDesc);
    }

    /// <summary>
    /// Uses the first preset of each list, or 5000 coins and 50 diamonds when a list is empty, and
    /// turns it into points with integer division. For example, a first preset of 12500 coins gives
    /// 12 points. Both lists must already be set by Open.
    /// </summary>
    private void ResetAddValue()
    {
        if (_donateCoins.Count > 0)
        {
            curSelectCoinNum = _donateCoins[0];
            _addValue = curSelectCoinNum / 1000;
        }
        else
        {
            curSelectCoinNum = 5000;
            _addValue = curSelectCoinNum / 1000;
        }


        if (_donateDiamonds.Count > 0)
        {
            curSelectDiamondNum = _donateDiamonds[0];
            _addValueDiamond = curSelectDiamondNum / 10;
        }
        else
        {
            curSelectDiamondNum = 50;
            _addValueDiamond = curSelectDiamondNum / 10;
        }
    }

    /// <summary>
    /// Builds rich text such as "40+5/100": current score, the pending points in orange, then the
    /// level maximum.
    /// </summary>
    private void ShowCoinTip()
    {
        string tips = _roomScore + "<color='#F08137'>+" + _addValue + "</color> <color='#66511aaf'>/" +
                      _curLevelMaxScore + "</color>";
        Tp<UIText>.Get(m_Cmp["Integral"]).SetText(tips);
    }


    /// <summary>
    /// Shows the diamond points with the weekly bonus applied, based on curSelectDiamondNum, so
    /// that field must be set before this is called.
    /// </summary>
    private void ShowDiamondTip()
    {
        long addDiamondValue = _addValueDiamond;
        // When the whole selection fits in the weekly allowance, every point counts double. For
        // example, 150 diamonds against an allowance of 200 gives 15 × 2 = 30.
        if (_curLevelMaxScoreDiamond - curSelectDiamondNum >= 0)
        {
            addDiamondValue *= 2;
        }
        else if (_curLevelMaxScoreDiamond > 0)
        {
            int reVal = curSelectDiamondNum - _curLevelMaxScoreDiamond;
            addDiamondValue = _curLevelMaxScoreDiamond / 5 + reVal / 10;
        }
        var tips = _roomScore + "<color='#F08137'>+" + addDiamondValue + "</color> <color='#66511aaf'>/" +
                   _curLevelMaxScore + "</color>";
        Tp<UIText>.Get(m_Cmp["Integral"]).SetText(tips);
    }

    /// <summary>
    /// Sets the mask that marks the current score to a width out of 652 in proportion to the score,
    /// never less than 1 percent. For example, 40 of 100 gives a width of 260.8.
    /// </summary>
    private void InitSliderValue()
    {
        Tp<UISlider>.Get(m_Cmp["IntegralSlider"]).maxValue = 100;

        float value = 0;
        // Casting to float first avoids integer division, which would round every partial ratio
        // down to zero.
        if ((float) _roomScore / _curLevelMaxScore < 0.01)
        {
            value = 1;
        }
        else
        {
            value = Mathf.RoundToInt((float) _roomScore / _curLevelMaxScore * 100);
        }

        Tp<UIImage>.Get(m_Cmp["SliderMask"]).rectTransform.sizeDelta =
            new Vector2(value * 652 / 100, Tp<UIImage>.Get(m_Cmp["SliderMask"]).rectTransform.sizeDelta.y);
    }

    /// <summary>
    /// Slider value is the percentage for the current score plus the percentage for the pending
    /// points, each rounded and at least 1. Diamond mode first applies the same weekly bonus as
    /// ShowDiamondTip.
    /// </summary>
    private void ShowSliderValue(float value, float addValue)
    {
        if (isTogDiamond)
        {
            if (_curLevelMaxScoreDiamond - curSelectDiamondNum >= 0)
            {
                addValue *= 2;
            }
            else if (_curLevelMaxScoreDiamond > 0)
            {
                int reVal = curSelectDiamondNum - _curLevelMaxScoreDiamond;
                // These divisions are on ints, so 99/5 counts as 19.
                addValue = _curLevelMaxScoreDiamond / 5 + reVal / 10;
            }
        }

        float value1 = 0;
        if (value / _curLevelMaxScore < 0.01)
        {
            value1 = 1;
        }
        else
        {
            value1 = Mathf.RoundToInt(value / _curLevelMaxScore * 100);
        }

        float value2 = 0;
        if (addValue / _curLevelMaxScore < 0.01)
        {
            value2 = 1;
        }
        else
        {
            value2 = Mathf.RoundToInt(addValue / _curLevelMaxScore * 100);
        }

        Tp<UISlider>.Get(m_Cmp["IntegralSlider"]).value = value1 + value2;
    }

    /// <summary>
    /// Handles the refresh event after a contribution. In diamond mode it hands off entirely;
    /// otherwise it reloads wallet and room values, keeps the current coin selection, and
    /// recomputes the cap, tip and slider.
    /// </summary>
    private void RefreshDeluxeUpGradeCoinChoose(object b = null)
    {
        if (isTogDiamond)
        {
            RefreshDeluxeUpGradeDiamondChoose(b);
        }
        else
        {
            if (b == null)
                return;

            ContributionInfo contributionInfo = (ContributionInfo) b;

            _userCoins = contributionInfo.userCoins;
            _userDiamonds = contributionInfo.userDiamonds;

            // Points are worked out again from the selected coin amount, so any held-press change
            // that was not stored in curSelectCoinNum is dropped here.
            _addValue = curSelectCoinNum / 1000;
            _roomScore = contributionInfo.curScore;
            _curLevelMaxScore = contributionInfo.curLevelMaxScore;
            _roomId = contributionInfo.roomId;

            _maxCoinCount = (_userCoins / 1000 - (_curLevelMaxScore - _roomScore)) >= 0
                ? (_curLevelMaxScore - _roomScore) * 1000
                : _userCoins;


            ShowCoinTip();
            InitSliderValue();
            ShowSliderValue(_roomScore, _addValue);

            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText((_addValue * 1000) + "");
        }
    }

    /// <summary>
    /// The diamond refresh also reloads the weekly allowance, so the bonus split reflects what the
    /// server now reports as already given.
    /// </summary>
    private void RefreshDeluxeUpGradeDiamondChoose(object b = null)
    {
        if (b == null)
            return;

        ContributionInfo contributionInfo = (ContributionInfo) b;
        _userDiamonds = contributionInfo.userDiamonds;
        _userCoins = contributionInfo.userCoins;

        _addValueDiamond = curSelectDiamondNum / 10;
        _roomScore = contributionInfo.curScore;
        _curLevelMaxScore = contributionInfo.curLevelMaxScore;
        _roomId = contributionInfo.roomId;

        _maxDiamondCount = (_userDiamonds / 10 - (_curLevelMaxScore - _roomScore)) >= 0
            ? (_curLevelMaxScore - _roomScore) * 10
            : _userDiamonds;


        _dbScoreMaxDonateDiamonds = contributionInfo.dbScoreMaxDonateDiamonds;
        _currWeekHasDonateDiamonds = contributionInfo.currWeekHasDonateDiamonds;
        _curLevelMaxScoreDiamond = _dbScoreMaxDonateDiamonds - _currWeekHasDonateDiamonds;
        Debugger.LogError("_curLevelMaxScoreDiamond===" + _curLevelMaxScoreDiamond);
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).SetText((_addValueDiamond * 10) + "");
        // Keeps the selected amount a whole multiple of 10 so it matches the points shown.
        curSelectDiamondNum = (int) (_addValueDiamond * 10);
        ShowDiamondTip();
        InitSliderValue();
        ShowSliderValue(_roomScore, _addValueDiamond);
    }

    /// <summary>
    /// Answers the insufficient-coins prompt by sending the coin amount currently chosen, with no
    /// diamonds.
    /// </summary>
    private void CoinInsufficientTipConfirm(object b = null)
    {
        IxsaRa.Singleton<RoomMod>.Inst.ContributionToDeluxeRoom(_roomId, _addValue * 1000, 0);
    }

    private void ClearDropDownCoinChoose()
    {
        m_CoinDropDown.Clear();
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).ClearOptions();

        m_DiamondDropDown.Clear();
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).ClearOptions();
    }

    /// <summary>
    /// Adds one entry per preset, storing its index in Value, and marks only the first as chosen.
    /// The label shows curSelectCoinNum rather than the first preset.
    /// </summary>
    private void InitDropDownCoinChoose()
    {
        for (int i = 0; i < _donateCoins.Count; i++)
        {
            DeluxeUpgradeDropdpwnData data = new DeluxeUpgradeDropdpwnData();
            data.CoinCount = _donateCoins[i].ToString();
            data.IsChoose = false;
            data.Value = i;

            m_CoinDropDown.Add(data);
        }

        if (m_CoinDropDown.Count > 0)
        {
            m_CoinDropDown[0].IsChoose = true;
        }


        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText(curSelectCoinNum + "");
    }


    /// <summary>
    /// Like the coin menu, except that the selection also takes the first preset's value when the
    /// list is not empty.
    /// </summary>
    private void InitDropDownDiamondChoose()
    {
        for (int i = 0; i < _donateDiamonds.Count; i++)
        {
            DeluxeUpgradeDropdpwnData data = new DeluxeUpgradeDropdpwnData();
            data.CoinCount = _donateDiamonds[i].ToString();
            data.IsChoose = false;
            data.Value = i;

            m_DiamondDropDown.Add(data);
        }

        if (m_DiamondDropDown.Count > 0)
        {
            m_DiamondDropDown[0].IsChoose = true;
            curSelectDiamondNum = Convert.ToInt32(m_DiamondDropDown[0].CoinCount);
        }


        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).SetText(curSelectDiamondNum + "");
    }


    /// <summary>
    /// 初始化可滚动下拉列表
    /// </summary>
    private void OnPopPCoinChooseInit(int a, object b)
    {
        UIPopMenuContent pMenuContent = (UIPopMenuContent) ((object[]) b)[0];

        Debugger.Log("OnPopPlayerInit: " + m_CoinDropDown.Count);
        pMenuContent.ReSize(m_CoinDropDown.Count, 4);
    }

    /// <summary>
    /// 初始化可滚动下拉列表
    /// </summary>
    private void OnPopPDiamondChooseInit(int a, object b)
    {
        UIPopMenuContent pMenuContent = (UIPopMenuContent) ((object[]) b)[0];

        Debugger.Log("OnPopPlayerInit: " + m_CoinDropDown.Count);
        pMenuContent.ReSize(m_DiamondDropDown.Count, 4);
    }

    /// <summary>
    /// Reads entry index, previous index and row transform from the argument array. Row wrappers
    /// are created once per transform and cached under "bagTrs", a cache the coin menu also uses.
    /// Rows whose index is past the end of the list are left unchanged.
    /// </summary>
    private void OnDiamondPopPlayerItemUpdate(int a, object b)
    {
        object[] args = b as object[];
        int idStep = (int) args[0];
        int preStep = (int) args[1];
        Transform tr = (Transform) args[2];
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        var itemData = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], tr);
        if (itemData == null)
        {
            itemData = DeluxeUpgradeDropDownPlayerItem.Make(tr);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], itemData);
        }

        DeluxeUpgradeDropdpwnData data = null;
        List<DeluxeUpgradeDropdpwnData> p = m_DiamondDropDown;
        if (p != null && idStep < p.Count)
        {
            data = p[idStep];
        }

        if (data != null)
        {
            DeluxeUpgradeDropDownPlayerItem.SetItem(itemData, data);
        }
    }


    private void OnPopPlayerItemUpdate(int a, object b)
    {
        object[] args = b as object[];
        int idStep = (int) args[0];
        int preStep = (int) args[1];
        Transform tr = (Transform) args[2];
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        var itemData = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], tr);
        if (itemData == null)
        {
            itemData = DeluxeUpgradeDropDownPlayerItem.Make(tr);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], itemData);
        }

        DeluxeUpgradeDropdpwnData data = null;
        List<DeluxeUpgradeDropdpwnData> p = m_CoinDropDown;
        if (p != null && idStep < p.Count)
        {
            data = p[idStep];
        }

        if (data != null)
        {
            DeluxeUpgradeDropDownPlayerItem.SetItem(itemData, data);
        }
    }

    /// <summary>
    /// The event argument is the picked entry's index. Its text becomes the label and the
    /// selection, and points use integer division, so 150 diamonds become 15.
    /// </summary>
    private void OnClickPlayerDiamondDropDown(int a, object b)
    {
        int index = Convert.ToInt32(b);

        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).SetText(m_DiamondDropDown[index].CoinCount);
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).OnCloseClick();
        curSelectDiamondNum = Convert.ToInt32(m_DiamondDropDown[index].CoinCount);
        _addValueDiamond = curSelectDiamondNum / 10;
        ShowDiamondTip();
        ShowSliderValue(_roomScore, _addValueDiamond);

        // Keeps exactly one entry marked as chosen.
        m_DiamondDropDown[index].IsChoose = true;

        for (int i = 0; i < m_DiamondDropDown.Count; i++)
        {
            if (i != index)
            {
                m_DiamondDropDown[i].IsChoose = false;
            }
        }

        // Options are cleared after each pick and built again when the menu next opens.
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).ClearOptions();
    }
    
    /// <summary>
    /// Same as the diamond pick but in thousands: picking "15000" sets 15 points.
    /// </summary>
    private void OnClickPlayerDropDown(int a, object b)
    {
        int index = Convert.ToInt32(b);

        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText(m_CoinDropDown[index].CoinCount);
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).OnCloseClick();
        curSelectCoinNum = Convert.ToInt32(m_CoinDropDown[index].CoinCount);
        _addValue = curSelectCoinNum / 1000;
        ShowCoinTip();
        ShowSliderValue(_roomScore, _addValue);

        m_CoinDropDown[index].IsChoose = true;

        for (int i = 0; i < m_CoinDropDown.Count; i++)
        {
            if (i != index)
            {
                m_CoinDropDown[i].IsChoose = false;
            }
        }

        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).ClearOptions();
    }


    /// <summary>
    /// Adds one point per tap. It stops quietly once score plus points would reach the level
    /// maximum, and shows a toast when points already equal the wallet's whole thousands.
    /// </summary>
    private void OnAdd(int a, object b)
    {
        if (isTogDiamond)
        {
            OnAddDiamond(400, b);
            return;
        }

        if (_addValue + _roomScore >= _curLevelMaxScore)
        {
            return;
        }
        else
        {
            if (_addValue >= _userCoins / 1000)
            {
                CommonUIUtils.ShowToast("金币不足");
                return;
            }

            _addValue++;
            ShowCoinTip();
            ShowSliderValue(_roomScore, _addValue);
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText((_addValue * 1000) + "");
        }
    }

    /// <summary>
    /// Same rule for diamonds, where the limit is the wallet divided by 10. It also updates
    /// curSelectDiamondNum, which the tip and confirm read.
    /// </summary>
    private void OnAddDiamond(int a, object b)
    {
        if (_addValueDiamond + _roomScore >= _curLevelMaxScore)
        {
            return;
        }
        else
        {
            if (_addValueDiamond >= _userDiamonds / 10)
            {
                CommonUIUtils.ShowToast("钻石不足");
                return;
            }

            _addValueDiamond++;
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).SetText((_addValueDiamond * 10) + "");
            curSelectDiamondNum = (int) (_addValueDiamond * 10);
            ShowDiamondTip();
            ShowSliderValue(_roomScore, _addValueDiamond);
        }
    }

    /// <summary>
    /// Repeated while the button is held. Below a 500-diamond cap it adds 5 points while at least
    /// 50 diamonds remain under the cap, then the whole tens that are left. Larger caps use the
    /// staged growth described for coins.
    /// </summary>
    private void OnHoldPressAddDiamond(int a, object b)
    {
        if (_addValueDiamond + _roomScore >= _curLevelMaxScore)
        {
            return;
        }
        else
        {
            if (_addValueDiamond >= _userDiamonds / 10)
            {
                if (!DlgWkMessage._ins.m_OnOpen)
                {
                    CommonUIUtils.ShowToast("钻石不足");
                }

                return;
            }


            long total = _maxDiamondCount / 10;
            // Number of whole 50-diamond steps still under the cap, and the remainder below that.
            int totalDiveTime = (int) ((_maxDiamondCount - _addValueDiamond * 10) / 50);

            Debugger.Log("  _totalDiveTime:" + totalDiveTime);
            int remain = (int) ((_maxDiamondCount - _addValueDiamond * 10) % 50);


            Debugger.Log("  _addValue:" + _addValueDiamond);
            _timesAddDiaMond++;

            if (_maxDiamondCount < 500)
            {
                if (_addValueDiamond >= total)
                {
                    return;
                }
                else
                {
                    if (totalDiveTime > 0)
                    {
                        _addValueDiamond += 5;
                    }
                    else
                    {
                        int remians = remain / 10;
                        _addValueDiamond += remians;
                    }

                    Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).SetText((_addValueDiamond * 10) + "");
                    curSelectDiamondNum = (int) (_addValueDiamond * 10);
                    ShowDiamondTip();
                    ShowSliderValue(_roomScore, _addValueDiamond);
                }
            }
            else
            {
                if (_timesAddDiaMond <= 10)
                {
                    // Calls 1–10 each add 2 percent of the cap, rounded down to whole points, and
                    // record what is still left for the next stage.
                    int addVal = (int) (_maxDiamondCount * 0.02);
                    _addValueDiamond += addVal / 10;
                    _remainderDiamond = _maxDiamondCount - _addValueDiamond * 10;
                }
                else
                {
                    // Later calls add 8 percent of the amount recorded at call 10; from call 20
                    // on, the rest up to the cap is added at once.
                    int addVal = (int) (_remainderDiamond * 0.08);
                    _addValueDiamond += addVal / 10;
                    if (_timesAddDiaMond >= 20)
                    {
                        long re = _maxDiamondCount - _addValueDiamond * 10;
                        _addValueDiamond += re / 10;
                    }
                }

                Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).SetText((_addValueDiamond * 10) + "");
                curSelectDiamondNum = (int) (_addValueDiamond * 10);
                ShowDiamondTip();
                ShowSliderValue(_roomScore, _addValueDiamond);
            }
        }
    }

    /// <summary>
    /// Held-press add for coins. With a cap under 50000, each call adds 5 points while 5000 or more
    /// coins remain, then the remaining whole thousands. Example: cap 23000, 20 points chosen, 3000
    /// left → add 3 → 23, and the next call stops at total. Larger caps grow in stages.
    /// </summary>
    private void OnHoldPressAdd(int a, object b)
    {
        if (isTogDiamond)
        {
            OnHoldPressAddDiamond(400, b);
            return;
        }

        if (_addValue + _roomScore >= _curLevelMaxScore)
        {
            return;
        }
        else
        {
            if (_addValue >= _userCoins / 1000)
            {
                if (!DlgWkMessage._ins.m_OnOpen)
                {
                    CommonUIUtils.ShowToast("金币不足");
                }

                return;
            }
            

            long total = _maxCoinCount / 1000;
            int totalDiveTime = (int) ((_maxCoinCount - _addValue * 1000) / 5000);

            Debugger.Log("  _totalDiveTime:" + totalDiveTime);
            int remain = (int) ((_maxCoinCount - _addValue * 1000) % 5000);


            Debugger.Log("  _addValue:" + _addValue);
            _timesAdd++;

            if (_maxCoinCount < 50000)
            {
                if (_addValue >= total)
                {
                    return;
                }
                else
                {
                    if (totalDiveTime > 0)
                    {
                        _addValue += 5;
                    }
                    else
                    {
                        int remians = remain / 1000;
                        _addValue += remians;
                    }

                    ShowCoinTip();
                    ShowSliderValue(_roomScore, _addValue);
                    Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText((_addValue * 1000) + "");
                }
            }
            else
            {
                if (_timesAdd <= 10)
                {
                    // For a 200000 cap, each of calls 1–10 adds 4000 coins, so 4 points.
                    int addVal = (int) (_maxCoinCount * 0.02);
                    _addValue += addVal / 1000;
                    _remainderCoin = _maxCoinCount - _addValue * 1000;
                }
                else
                {
                    // After call 10, steps are 8 percent of the remainder recorded at call 10;
                    // call 20 and later fill in whatever is left up to the cap.
                    int addVal = (int) (_remainderCoin * 0.08);
                    _addValue += addVal / 1000;
                    if (_timesAdd >= 20)
                    {
                        long re = _maxCoinCount - _addValue * 1000;
                        _addValue += re / 1000;
                    }
                }

                ShowCoinTip();
                ShowSliderValue(_roomScore, _addValue);
                Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText((_addValue * 1000) + "");
            }
        }
    }


    /// <summary>
    /// Releasing either button resets the counters of both currencies, so the next hold starts
    /// again from the first, smaller stage.
    /// </summary>
    private void OnHoldPressUpAdd(int a, object b)
    {
        _timesAddDiaMond = 0;
        _remainderDiamond = 0;

        _timesAdd = 0;
        _remainderCoin = 0;
    }

    /// <summary>
    /// Removes one point per tap, never going below 5 points (5000 coins).
    /// </summary>
    private void OnMinus(int a, object b)
    {
        if (isTogDiamond)
        {
            OnMinusDiamond(500, b);
            return;
        }

        if (_addValue <= 5)
        {
            CommonUIUtils.ShowToast("最少贡献5000金币");
            return;
        }
        else
        {
            _addValue--;
            ShowCoinTip();
            ShowSliderValue(_roomScore, _addValue);
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText((_addValue * 1000) + "");
        }
    }

    /// <summary>
    /// Diamond form of the minimum: 5 points, which is 50 diamonds.
    /// </summary>
    private void OnMinusDiamond(int a, object b)
    {
        if (_addValueDiamond <= 5)
        {
            CommonUIUtils.ShowToast("最少贡献50钻石");
            return;
        }
        else
        {
            _addValueDiamond--;
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).SetText((_addValueDiamond * 10) + "");
            curSelectDiamondNum = (int) (_addValueDiamond * 10);
            ShowDiamondTip();
            ShowSliderValue(_roomScore, _addValueDiamond);
        }
    }

    /// <summary>
    /// The counter is shared with held-add and goes up before the minimum check. Small caps take 5
    /// points at a time while at 10 or more, otherwise 1. Larger caps cut by a percentage, as for
    /// coins.
    /// </summary>
    private void OnHoldPressMinusDiamond(int a, object b)
    {
        _timesAddDiaMond++;

        if (_addValueDiamond <= 5)
        {
            if (!DlgWkMessage._ins.m_OnOpen)
            {
                CommonUIUtils.ShowToast("最少贡献50钻石");
            }

            return;
        }
        else
        {
            if (_maxDiamondCount < 500)
            {
                if (_timesAddDiaMond != 0)
                {
                    if (_addValueDiamond >= 10)
                    {
                        _addValueDiamond -= 5;
                    }
                    else
                    {
                        _addValueDiamond--;
                    }

                    Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).SetText((_addValueDiamond * 10) + "");
                    curSelectDiamondNum = (int) (_addValueDiamond * 10);
                    ShowDiamondTip();
                    ShowSliderValue(_roomScore, _addValueDiamond);
                }
            }
            else
            {
                if (_timesAddDiaMond > 20)
                {
                    return;
                }

                Debugger.Log(" _timesAdd:" + _timesAddDiaMond + "  _addValue:" + _addValueDiamond);

                if (_timesAddDiaMond <= 10)
                {
                    // Working in thousandths and dividing back rounds the 8 percent cut down to
                    // whole points; a cut that rounds to zero drops straight to the 5-point
                    // minimum.
                    int addVal = (int) (_addValueDiamond * 1000 * 0.08);
                    _addValueDiamond -= addVal / 1000;
                    if (addVal / 1000 == 0)
                    {
                        _addValueDiamond = 5;
                    }
                }
                else
                {
                    int addVal = (int) (_addValueDiamond * 1000 * 0.02);
                    _addValueDiamond -= addVal / 1000;
                    if (_timesAddDiaMond >= 20 || addVal / 1000 == 0)
                    {
                        _addValueDiamond = 5;
                    }
                }

                Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).SetText((_addValueDiamond * 10) + "");
                curSelectDiamondNum = (int) (_addValueDiamond * 10);
                ShowDiamondTip();
                ShowSliderValue(_roomScore, _addValueDiamond);
            }
        }
    }

    /// <summary>
    /// Held-press minus for coins. Small caps take 5 points while at 10 or more, otherwise 1.
    /// Larger caps cut 8 percent per call for calls 1–10 and 2 percent for calls 11–19, then drop
    /// to 5 points at call 20 and change nothing after that.
    /// </summary>
    private void OnHoldPressMinus(int a, object b)
    {
        if (isTogDiamond)
        {
            OnHoldPressMinusDiamond(500, b);
            return;
        }

        _timesAdd++;

        if (_addValue <= 5)
        {
            if (!DlgWkMessage._ins.m_OnOpen)
            {
                CommonUIUtils.ShowToast("最少贡献5000金币");
            }

            return;
        }
        else
        {
            if (_maxCoinCount < 50000)
            {
                if (_timesAdd != 0)
                {
                    if (_addValue >= 10)
                    {
                        _addValue -= 5;
                    }
                    else
                    {
                        _addValue--;
                    }

                    ShowCoinTip();
                    ShowSliderValue(_roomScore, _addValue);
                    Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText((_addValue * 1000) + "");
                }
            }
            else
            {
                if (_timesAdd > 20)
                {
                    return;
                }

                Debugger.Log(" _timesAdd:" + _timesAdd + "  _addValue:" + _addValue);

                if (_timesAdd <= 10)
                {
                    // Example: 100 points gives a cut of 8000/1000 = 8, leaving 92. At 12 points
                    // the cut is 960/1000 = 0, so the amount falls to 5.
                    int addVal = (int) (_addValue * 1000 * 0.08);
                    _addValue -= addVal / 1000;
                    if (addVal / 1000 == 0)
                    {
                        _addValue = 5;
                    }
                }
                else
                {
                    int addVal = (int) (_addValue * 1000 * 0.02);
                    _addValue -= addVal / 1000;
                    if (_timesAdd >= 20 || addVal / 1000 == 0)
                    {
                        _addValue = 5;
                    }
                }

                ShowCoinTip();
                ShowSliderValue(_roomScore, _addValue);
                Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText((_addValue * 1000) + "");
            }
        }
    }

    /// <summary>
    /// Resets the same state as releasing the add button, so a hold on either button starts over.
    /// </summary>
    private void OnHoldPressUpMinus(int a, object b)
    {
        _timesAdd = 0;
        _remainderCoin = 0;

        _timesAddDiaMond = 0;
        _remainderDiamond = 0;
    }

    /// <summary>
    /// Switches currency, saves the choice under the "DlgDeluxeUpgradeByDiamond" key, and shows
    /// only the matching menu. It clears the hold counters, goes back to the first presets, redraws
    /// for the new mode, and marks the first entry chosen in both menus.
    /// </summary>
    private void OnDiamondTogClick(int a, object b)
    {
        isTogDiamond = Tp<UIToggle>.Get(m_Cmp["TogDiamond"]).isOn;

        PlayerPrefs.SetInt("DlgDeluxeUpgradeByDiamond",isTogDiamond?1:0);

        SetDiamondUI();

        _timesAdd = 0;
        _remainderCoin = 0;
        _timesAddDiaMond = 0;
        _remainderDiamond = 0;
        ResetAddValue();
        if (isTogDiamond)
        {
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).SetText((_addValueDiamond * 10) + "");
            curSelectDiamondNum = (int) (_addValueDiamond * 10);
            ShowSliderValue(_roomScore, _addValueDiamond);
            ShowDiamondTip();
        }
        else
        {
            ShowSliderValue(_roomScore, _addValue);
            ShowCoinTip();

            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText((_addValue * 1000) + "");
        }

        if (m_CoinDropDown.Count > 0)
        {
            m_CoinDropDown[0].IsChoose = true;
        }

        for (int i = 0; i < m_CoinDropDown.Count; i++)
        {
            if (i != 0)
            {
                m_CoinDropDown[i].IsChoose = false;
            }
        }

        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).ClearOptions();


        if (m_DiamondDropDown.Count > 0)
        {
            m_DiamondDropDown[0].IsChoose = true;
        }

        for (int i = 0; i < m_DiamondDropDown.Count; i++)
        {
            if (i != 0)
            {
                m_DiamondDropDown[i].IsChoose = false;
            }
        }

        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).ClearOptions();
    }

    /// <summary>
    /// Only one currency menu is visible at a time, chosen by the toggle.
    /// </summary>
    private void SetDiamondUI()
    {
          Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuDiamond"]).gameObject.SetActive(isTogDiamond);
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).gameObject.SetActive(!isTogDiamond);
    }

    private void OnCancelBtnClick(int a, object b)
    {
        Close();
    }

    /// <summary>
    /// Diamond mode sends the raw diamond selection, from which the server applies the bonus; coin
    /// mode sends points × 1000. The other currency is sent as 0.
    /// </summary>
    private void OnConfirm(int a, object b)
    {
        Debugger.Log("OnConfirm addValue:" + _addValue);
        if (isTogDiamond)
        {
            var reVal = curSelectDiamondNum;

            IxsaRa.Singleton<RoomMod>.Inst.ContributionToDeluxeRoom(_roomId, 0, reVal);
        }
        else
        {
            long reVal = _addValue * 1000;

            IxsaRa.Singleton<RoomMod>.Inst.ContributionToDeluxeRoom(_roomId, reVal, 0);
        }
    }
}
