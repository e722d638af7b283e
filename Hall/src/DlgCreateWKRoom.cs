/*
 * Drives a create-room dialog whose contents come from a GetWkRoomInfo passed to Open or delivered
 * later by the "UI_GetWKRoomInfo" event. OnInit caches prefab parts and wires control handlers,
 * OnShow subscribes to events and calls InitUI, and OnHide unsubscribes. InitUI builds one toggle
 * per build type and loads the first, and InitRoomData then fills the cost display and room-type
 * options before RefreshUI rebuilds the background toggles. Clicks update the shared _typeId,
 * _gameId and _bgId fields and _buildTypeInfo, which OnConfirmCreateButtonClick reads to send the
 * create request.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

public class DlgCreateWKRoom : DlgBase
{
    /// <summary>
    /// Source data for the dialog; InitUI is rerun whenever this is replaced.
    /// </summary>
    private GetWkRoomInfo _wkRoomInfo;

    public static DlgCreateWKRoom _ins = new DlgCreateWKRoom();
    /// <summary>
    /// Room-type options for the currently selected build type, rebuilt by InitRoomData and read by
    /// both pop-menu handlers.
    /// </summary>
    private List<DropdpwnData> _gameTypeDropDown = new List<DropdpwnData>();
    private List<UIToggle> _typeToggleList;
    private List<UIToggle> _roomBgToggleList;
    private int _typeId;
    private int _gameId;
    private int _bgId;
    private GameObject _bgLayout;
    private GameObject _currency;
    Color unSelected = new Color(1, 1, 1, 0.2f);
    /// <summary>
    /// Build type matching _typeId, or null when none matched; the confirm handler reads its first
    /// cost entry.
    /// </summary>
    private BuildTypeInfo _buildTypeInfo;

    public override void Open(Action closeF, Transform trs, object param)
    {
        // The parameter must be a GetWkRoomInfo; any other type throws on this cast.
        _wkRoomInfo = (GetWkRoomInfo)param;
        LoadPrefab("DlgCreateWKRoom", closeF, trs);
        // Pushing this dialog's name lets the back-button and close handlers tell whether it is
        // the topmost UI.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();
        // The lists are nulled here and recreated in OnInit, so OnInit must run before InitUI uses
        // them again.
        _typeToggleList?.Clear();
        _typeToggleList = null;
        _roomBgToggleList?.Clear();
        _roomBgToggleList = null;
    }

    public override void OnInit(GameObject Go)
    {
        // The indexes below must match the order of the prefab's related objects; a reordered
        // prefab maps the wrong components.
        var UIObjs = m_Dlg.relatedGameObject;
        m_Cmp["itemTemplate"] = UIObjs[0];
        _bgLayout = UIObjs[1];
        m_Cmp["txt-area"] = UIObjs[2].GetComponent<UIText>();
        m_Cmp["txt-create-title"] = UIObjs[3].GetComponent<UIText>();
        m_Cmp["UIPopMenu"] = UIObjs[4].GetComponent<UIPopMenu>();
        m_Cmp["UIPopMenuLevel"] = UIObjs[5].GetComponent<UIPopMenu>();
        m_Cmp["UIPopMenuTag"] = UIObjs[6].GetComponent<UIPopMenu>();
        m_Cmp["CreateTeamBgItem"] = UIObjs[7];
        m_Cmp["DescInputField"] = UIObjs[8].GetComponent<UIInputField>();
        m_Cmp["ConfirmBtn"] = UIObjs[9].GetComponent<UIButton>();
        _currency = UIObjs[10];
        m_Cmp["Question"] = UIObjs[11];
        m_Cmp["Content"] = UIObjs[12];

        _typeToggleList = new List<UIToggle>();
        _roomBgToggleList = new List<UIToggle>();

        SetEvent(10, -1, OnCloseButtonClick);
        // Type and background toggles report their value through these handlers, which is how the
        // typeId and image id set on each toggle reach this class.
        SetEvent(22, 100, OnTeamTypeButtonClick);
        SetEvent(22, 200, OnTeamRoomBgButtonClick);
        SetEvent(10, 300, OnConfirmCreateButtonClick);

        SetEvent(10, 300, OnConfirmCreateButtonClick);
        SetEvent(10, 500, OnTeamDescInputClick);
        // Each pop menu pairs an init event, an item-update event and a click event whose IDs
        // differ by the same offset, so 10001 and 8001 both refer to menu 1.
        SetEvent(150, 10000, OnPopPlayerInit);
        SetEvent(151, 10000, OnPopPlayerItemUpdate);
        SetEvent(10, 8000, OnClickAreaDropDown);


        SetEvent(150, 10001, OnPopPlayerInit);
        SetEvent(151, 10001, OnPopPlayerItemUpdate);
        SetEvent(10, 8001, OnClickAreaDropDown);


        SetEvent(150, 10002, OnPopPlayerInit);
        SetEvent(151, 10002, OnPopPlayerItemUpdate);
        SetEvent(10, 8002, OnClickAreaDropDown);

        SetEvent(10, 8008, OnClickQuestion);
        SetEvent(10, 5300, OnClickCloseQuestion);
        // Starts the dialog at zero scale and tweens it to full size over half a second with an
        // overshooting ease.
        m_Dlg.transform.localScale = Vector3.zero;
        var tw = m_Dlg.transform.DOScale(Vector3.one, 0.5f);
        tw.SetEase(Ease.OutBack);
    }

    void OnClickCloseQuestion(int a, object b)
    {
        (m_Cmp["Question"] as GameObject).SetActive(false);
        (m_Cmp["Content"] as GameObject).SetActive(true);
        Tp<UIText>.Get(m_Cmp["txt-create-title"]).SetText("创建房间");
    }

    void OnClickQuestion(int a, object b)
    {
        (m_Cmp["Question"] as GameObject).SetActive(true);
        (m_Cmp["Content"] as GameObject).SetActive(false);
        Tp<UIText>.Get(m_Cmp["txt-create-title"]).SetText("豪华房说明");
    }

    void OnClickAreaDropDown(int a, object b)
    {
        var val = Convert.ToInt32(b);
        // Maps the control ID to the menu index used in the cached item key, e.g. 8001 gives 1 and
        // the key "bagTrs1", the same key OnPopPlayerItemUpdate builds from 10001.
        int areaType = a - 8000;
        string areaName = "";
        UIPopMenu uiPopMenu = null;
        if (a == 8001)
        {
            _gameId = val;
            // Looks up the option whose value equals the clicked value to get the title shown on
            // the closed menu.
            areaName = _gameTypeDropDown.Find(l => l.value == _gameId).title;
            uiPopMenu = Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuLevel"]);
        }

        if (m_Cmp.ContainsKey("bagTrs" + areaType))
        {
            foreach (Dictionary<string, object> li in m_Cmp["bagTrs" + areaType] as List<object>)
            {
                // Marks only the cached item whose button value equals the clicked value as
                // selected.
                bool isCurrent = Tp<UIButton>.Get(li["btn"]).value == val;
                (li["Select"] as GameObject).SetActive(isCurrent);
            }
        }

        uiPopMenu.SetText(areaName);
        uiPopMenu.OnCloseClick();
    }

    private void OnPopPlayerInit(int a, object b)
    {
        var c = (UIPopMenuContent)((object[])b)[0];
        c.Clear();
        var listCount = 0;
        var indexDef = 0;
        // Only menu 10001 has data; other menu IDs are sized to zero entries.
        if (a == 10001)
        {
            indexDef = 0;
            listCount = _gameTypeDropDown.Count;
        }

        Debugger.Log("OnPopPlayerInit:" + listCount);
        c.ReSize(listCount, 100, indexDef);
    }

    private void OnPopPlayerItemUpdate(int a, object b)
    {
        var args = (object[])b;
        // Derives the menu index from the event ID, e.g. 10001 gives 1, so each menu keeps its own
        // cache of item dictionaries.
        var pindex = a - 10000;
        int aindex = (int)args[0];
        int sindex = (int)args[1];
        var trs = (Transform)args[2];
        Debugger.Log("OnPopPlayerItemUpdate aindex:" + aindex + "  indexdef:" + sindex);
        if (!m_Cmp.ContainsKey("bagTrs" + pindex))
        {
            m_Cmp["bagTrs" + pindex] = MakeWrapContent.CreateList();
        }

        // Items are reused by transform so a recycled row keeps one dictionary instead of gaining
        // a new one each update.
        var titem = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs" + pindex], trs);
        if (titem == null)
        {
            titem = WKDropDownTeamTypeItem.Make(trs);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs" + pindex], titem);
        }

        DropdpwnData dt = null;
        List<DropdpwnData> list2 = null;

        if (a == 10001)
        {
            list2 = _gameTypeDropDown;
        }

        if (list2 != null && aindex < list2.Count)
        {
            dt = list2[aindex];
        }

        if (dt != null)
        {
            WKDropDownTeamTypeItem.SetItem(titem, dt);
            // args[1] is the menu's selected index, so only the row at that position is
            // highlighted.
            WKDropDownTeamTypeItem.SetCurrent(titem, sindex == aindex);
        }
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_CLOSE_TEAM_CREATE",
            OnCloseTeameCreate);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetWKRoomInfo",
            OnGetWKRoomInfo);
    }

    public override void OnShow()
    {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_CLOSE_TEAM_CREATE",
            OnCloseTeameCreate);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetWKRoomInfo",
            OnGetWKRoomInfo);
        InitUI();
    }

    void InitUI()
    {
        // Prefills the name field only when existing room info carries a non-empty name.
        if (_wkRoomInfo.roomInfo != null && !String.IsNullOrEmpty(_wkRoomInfo.roomInfo.roomName))
        {
            Tp<UIInputField>.Get(m_Cmp["DescInputField"]).text = _wkRoomInfo.roomInfo.roomName;
        }

        GameObject go = m_Cmp["itemTemplate"] as GameObject;
        // Removes toggles cloned on a previous run while keeping the template itself, which is
        // reused as the first toggle.
        foreach (UIToggle old in _typeToggleList)
        {
            if (old != null && old.gameObject != go)
            {
                GameObject.Destroy(old.gameObject);
            }
        }
        _typeToggleList.Clear();
        List<BuildTypeInfo> b = _wkRoomInfo.buildTypeInfos;
        for (int i = 0; i < b.Count; i++)
        {
            GameObject go1 = null;
            if (i == 0)
            {
                go1 = go;
                // The first build type becomes the initial selection passed to InitRoomData.
                _typeId = b[i].typeId;
            }
            else if (go != null)
            {
                go1 = GameObject.Instantiate(go, go.transform.parent);
            }

            if (go1 == null)
            {
                continue;
            }

            go1.SetActive(true);
            UIToggle t = go1.GetComponent<UIToggle>();
            t.SetMode();
            // The toggle's value carries the typeId that OnTeamTypeButtonClick later receives.
            t.value = b[i].typeId;
            var item = go1.GetComponent<UIItem>();
            var Text_on = item.relatedGameObject[0].GetComponent<UIText>();
            var Text_off = item.relatedGameObject[1].GetComponent<UIText>();
            var PopularImg = item.relatedGameObject[2];
           
            Text_on.text = b[i].typeName;
            Text_off.text = b[i].typeName;
            // The extra image is shown only for typeId 3.
            PopularImg.SetActive(b[i].typeId==3);
            _typeToggleList.Add(t);
        }

        _typeToggleList[0].isOn = true;

        InitRoomData(_typeId);
    }

    
    void ChangeDropDownSelectedOpColor(UIDropdown dropdown, int index)
    {
        for (int i = 0; i < dropdown.options.Count; i++)
        {
            // Walks a fixed child path to the option list; option i sits at child i + 1, so the
            // path must match the dropdown's hierarchy.
            Text textEle = dropdown.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(i + 1).GetComponentInChildren<Text>();
            if (textEle != null)
            {
                textEle.color = i == index ? Color.white : unSelected;
            }
        }
    }

    void InitRoomData(int typeid)
    {
        _typeId = typeid;
        _buildTypeInfo = null;
        // No break, so if several entries share the typeId the last one wins.
        foreach (BuildTypeInfo type in _wkRoomInfo.buildTypeInfos)
        {
            if (type.typeId == typeid)
            {
                _buildTypeInfo = type;
            }
        }

        if (_buildTypeInfo == null)
        {
            return;
        }

        // Defaults the background to the first attachment so RefreshUI can mark it as selected.
        if (_buildTypeInfo.imageAttachments.Count > 0)
        {
            _bgId = _buildTypeInfo.imageAttachments[0].id;
        }

        if (_buildTypeInfo.costInfo.Count > 0)
        {
            _currency.transform.Find("CurrencyAmount").GetComponent<UIText>()
                .SetText(_buildTypeInfo.costInfo[0].costNum.ToString());
            // costType 2 shows the "wkcoin" sprite; every other cost type shows the diamond
            // sprite.
            if (_buildTypeInfo.costInfo[0].costType == 2)
            {
                _currency.transform.Find("CurrencyImage").GetComponent<UIImage>().SetSprite("wkcoin");
            }
            else
            {
                _currency.transform.Find("CurrencyImage").GetComponent<UIImage>().SetSprite("icon_diamond");
            }
        }

        // When the build type has no room types, _gameId and the option list keep their previous
        // values.
        if (_buildTypeInfo.roomTypes.Count > 0)
        {
            _gameId = _buildTypeInfo.roomTypes[0].id;
            _gameTypeDropDown.Clear();
            foreach (RoomType roomType in _buildTypeInfo.roomTypes)
            {
                DropdpwnData data = new DropdpwnData()
                {
                    title = roomType.name,
                    value = roomType.id
                };
                _gameTypeDropDown.Add(data);
            }
        }

        RefreshUI(typeid);
    }

    void RefreshUI(int typeid)
    {
        // The level menu shows the first option's title, matching _gameId, which InitRoomData set
        // to the first room type's id.
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuLevel"]).SetText(_gameTypeDropDown[0].title);
        Utils.ClearChild(_bgLayout.transform);
        _roomBgToggleList.Clear();
        ToggleGroup tg = _bgLayout.GetComponent<ToggleGroup>();
        for (int i = 0; i < _buildTypeInfo.imageAttachments.Count; i++)
        {
            ImageAttachment imgAt = _buildTypeInfo.imageAttachments[i];
            // One toggle per image attachment, grouped by the layout's ToggleGroup and carrying
            // the attachment id as its value.
            GameObject go = GameObject.Instantiate(m_Cmp["CreateTeamBgItem"] as GameObject);
            UIToggle t = go.transform.GetChild(0).GetComponent<UIToggle>();
            t.value = imgAt.id;
            t.group = tg;
            go.transform.parent = _bgLayout.transform;
            go.transform.localScale = Vector3.one;
            if (imgAt.id == _bgId)
            {
                t.isOn = true;
            }
            else
            {
                t.isOn = false;
            }

            _roomBgToggleList.Add(t);

            UIImage img = t.transform.GetComponent<UIImage>();
            // The image is loaded from the attachment's file name into the toggle's image.
            HttpLoad.inst.LoadImage(imgAt.fileName,img);
            
        }

        // Forces the first background on; this matches _bgId because InitRoomData set it to the
        // first attachment's id.
        _roomBgToggleList[0].isOn = true;
    }

    void OnCloseButtonClick(int a, object b)
    {
        Close();
        // Pops the stack only when this dialog is on top, so closing never removes another
        // dialog's entry.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        // The native back button acts only while this dialog is the topmost UI.
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }

    void OnTeamTypeButtonClick(int a, object b)
    {
        var val = Convert.ToInt32(b);
        // Old level options are cleared before InitRoomData refills the list for the new type.
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuLevel"]).ClearOptions();
        InitRoomData(val);
    }

    void OnTeamRoomBgButtonClick(int a, object b)
    {
        var val = Convert.ToInt32(b);
        _bgId = val;
    }

    void OnTeamDescInputClick(int a, object b)
    {
        Tp<UIInputField>.Get(m_Cmp["DescInputField"]).GetComponent<UIInputField>().ActivateInputField();
    }

    void OnConfirmCreateButtonClick(int a, object b)
    {
        // All request fields come from the state the click handlers last set; cost uses the first
        // cost entry of the selected build type.
        var buildId = _typeId;
        int cid = TW_RoomMod.Inst.Cid;
        string roomName = Tp<UIInputField>.Get(m_Cmp["DescInputField"]).text;
        int roomTypeId = _gameId;
        int roomBg = _bgId;
        int money = _buildTypeInfo.costInfo[0].costNum;
        int costType = _buildTypeInfo.costInfo[0].costType;
        // pushTeacher defaults to false when there is no existing room info.
        bool pushTeacher = _wkRoomInfo.roomInfo != null && _wkRoomInfo.roomInfo.pushTeacher;
        Debugger.Log(" buildTyp:" + buildId + " cid:" + cid + " roomName:" + roomName + " roomType:" + roomTypeId +
                     " roomBg" + roomBg + " money:" + money + " costType:" + costType + "  pushTeacher:" + pushTeacher);
        TW_RoomMod.Inst.CreateWkRoom(buildId, cid, roomName, roomTypeId, roomBg, money, costType, pushTeacher);
    }


    void OnCloseTeameCreate(object b)
    {
        OnCloseButtonClick(0, null);
    }

    void OnGetWKRoomInfo(object b)
    {
        // A null payload is ignored and the current data and UI stay as they are.
        if (b == null)
        {
            return;
        }

        _wkRoomInfo = (GetWkRoomInfo)b;
        InitUI();
    }
}
