/*
 * Builds and runs a team-creation dialog where the player picks a team type, area, level, tag,
 * room background and optionally a paid welcome-fleet mode, then sends a creation request. Open
 * loads the prefab and pushes the dialog name onto UINameStack, OnInit binds prefab objects into
 * m_Cmp and maps event ids to handlers, and OnShow requests the creatable team list, whose
 * callback runs InitUI. InitUI builds one toggle per type and calls InitTeamData, which rebuilds
 * the dropdown lists and selected indices for that type before RefreshUI redraws every section
 * from them. Clicks update the selected fields, and OnConfirmCreateButtonClick reads them back to
 * build the request. The trailing classes are message bodies for creating a voice room and a
 * helper that wraps a dropdown row's button, label and selection marker in a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using GameCode.Scripts;
using GameCode.Scripts.Manager;
using LitJson;
using Newtonsoft.Json;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class DlgCreateTeam : DlgBase
{
    /// <summary>
    /// Shared static instance, so field values outlive one opening; Clear and Open reset the
    /// per-opening ones.
    /// </summary>
    public static DlgCreateTeam _ins = new DlgCreateTeam();
    /// <summary>
    /// Assigned with `as`, so a param of any other type leaves it null.
    /// </summary>
    private UserInfoResponsedData _userInfo;
    /// <summary>
    /// Filled only by the OnShow response callback; InitUI, InitTeamData and RefreshUI all read it
    /// and cannot run before that response arrives.
    /// </summary>
    private List<CreatableTeameDatum> _creatableTeamInfoList;
    /// <summary>
    /// Rows for the area, level and tag pop menus; each row's value equals its list index, and
    /// _areaId, _levelId and _tagId index into these three lists.
    /// </summary>
    private List<DropdpwnData> m_AreaDropDown = new List<DropdpwnData>();
    private List<DropdpwnData> m_LevelDropDown = new List<DropdpwnData>();
    private List<DropdpwnData> m_FlagDropDown = new List<DropdpwnData>();

    private List<UIToggle> _typeToggleList;
    private List<UIToggle> _roomBgToggleList;
    /// <summary>
    /// Type id of the chosen team type, matched against typeid in _creatableTeamInfoList.
    /// </summary>
    private int _typeId;
    private int _areaId;
    private int _levelId;
    private int _tagId;
    /// <summary>
    /// Background id sent with the request; starts from the type's default bgid and changes on
    /// background toggle clicks.
    /// </summary>
    private int _bgId;
    private int _fleetnum;
    /// <summary>
    /// Default description of the current type, written into the input field on refresh and on
    /// input click.
    /// </summary>
    private string _defaultDesc;
    private Dictionary<int, string> _bgDict;
    private const string GameTextHolder = "请输入队伍要求";
    private const string SongTextHolder = "请输入歌房说明";
    /// <summary>
    /// Welcome-fleet section; RefreshUI uses its relatedGameObject entries 0 to 5 for the on/off
    /// parts, the mode toggle template and the price label.
    /// </summary>
    private UIItem WelcomeArea;
    private bool _isWelcomeFleet = false;
    /// <summary>
    /// Selected price mode; InitTeamData defaults it to the first Price entry's Mode, and it is
    /// sent only when a welcome fleet is created.
    /// </summary>
    private int _welcomeMode = 0;
    /// <summary>
    /// Mode toggle clones built by RefreshUI, destroyed and rebuilt on each refresh while the
    /// welcome fleet is on.
    /// </summary>
    private List<GameObject> modeObjects = new List<GameObject>();

    /// <summary>
    /// White at 20% alpha, used for option text that is not the current selection.
    /// </summary>
    private Color unSelected = new Color(1f, 1f, 1f, 0.2f);
    private GameObject _bgLayout;


    /// <summary>
    /// Three parents above _bgLayout; RefreshUI shows it only for type 0.
    /// </summary>
    private GameObject _TeamBgRootObj;

    /// <summary>
    /// Lists are created again here because Clear sets them to null. The pushed name lets close and
    /// back handling act only while this dialog is on top.
    /// </summary>
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        _typeToggleList = new List<UIToggle>();
        _roomBgToggleList = new List<UIToggle>();
        if (param != null)
        {
            _userInfo = param as UserInfoResponsedData;
        }

        LoadPrefab("DlgCreateTeam", closeF, trs, "");
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// Resets the state of one opening; the dropdown lists and _bgDict are not cleared here, since
    /// InitTeamData and RefreshUI clear them before refilling.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        _userInfo = null;
        _creatableTeamInfoList?.Clear();
        _creatableTeamInfoList = null;
        _welcomeMode = 0;
        _isWelcomeFleet = false;
        _typeToggleList?.Clear();
        _typeToggleList = null;
        _roomBgToggleList?.Clear();
        _roomBgToggleList = null;
    }

    public override void OnInit(GameObject Go)
    {
        _typeToggleList?.Clear();
        GameObject[] relatedGameObjects = m_Dlg.relatedGameObject;
        //类型模板按钮
        m_Cmp["itemTemplate"] = relatedGameObjects[0];
        // 背景图选择区域
        _bgLayout = relatedGameObjects[1];
        //区域模板参数设置
        m_Cmp["txt-area"] = relatedGameObjects[2].GetComponent<UIText>();

        //队伍类型模板参数设置
        m_Cmp["txt-create-title"] = relatedGameObjects[3].GetComponent<UIText>();

        // Guards against lists left null by Clear when OnInit runs without a fresh Open.
        if (_typeToggleList == null)
        {
            _typeToggleList = new List<UIToggle>();
        }
        if (_roomBgToggleList == null)
        {
            _roomBgToggleList = new List<UIToggle>();
        }
        //若有下拉选项参数设置
        m_Cmp["UIPopMenu"] = relatedGameObjects[4].GetComponent<UIPopMenu>();
        m_Cmp["UIPopMenuLevel"] = relatedGameObjects[5].GetComponent<UIPopMenu>();
        m_Cmp["UIPopMenuTag"] = relatedGameObjects[6].GetComponent<UIPopMenu>();
        m_Cmp["CreateTeamBgItem"] = relatedGameObjects[7];
        //描述输入框
        m_Cmp["DescInputField"] = relatedGameObjects[8].GetComponent<UIInputField>();
        //创建按钮
        m_Cmp["ConfirmBtn"] = relatedGameObjects[10].GetComponent<UIButton>();

        WelcomeArea = relatedGameObjects[11].GetComponent<UIItem>();
        // Goes three levels up from the background layout to the whole background section, so
        // RefreshUI can hide it for types other than 0.
        _TeamBgRootObj = _bgLayout.transform.parent.parent.parent.gameObject;

        // The second argument is the id the handler receives as `a`; click ids 8000 to 8002 and
        // pop ids 10000 to 10002 select the area, level and tag dropdowns in that order.
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(22, 100, OnTeamTypeButtonClick);
        SetEvent(22, 200, OnTeamRoomBgButtonClick);
        SetEvent(10, 300, OnConfirmCreateButtonClick);
        SetEvent(10, 300, OnConfirmCreateButtonClick);
        SetEvent(10, 500, OnTeamDescInputClick);
        SetEvent(10, 600, OnSetWelcomeButtonClick);
        SetEvent(22, 610, OnWelcomeModeButtonClick);
        SetEvent(10, 620, OnWelcomeDescButtonClick);
        //创建车队的下拉初始化
        SetEvent(150, 10000, OnPopPlayerInit);
        SetEvent(151, 10000, OnPopPlayerItemUpdate);
        // Each dropdown k in 0..2 uses pop id 10000+k to build its rows and click id 8000+k when a
        // row is chosen.
        SetEvent(10, 8000, OnClickAreaDropDown);
        SetEvent(150, 10001, OnPopPlayerInit);
        SetEvent(151, 10001, OnPopPlayerItemUpdate);
        SetEvent(10, 8001, OnClickAreaDropDown);
        SetEvent(150, 10002, OnPopPlayerInit);
        SetEvent(151, 10002, OnPopPlayerItemUpdate);
        SetEvent(10, 8002, OnClickAreaDropDown);
    }

    /// <summary>
    /// Serves all three dropdowns. `b` is the clicked row's value, which equals its index: for
    /// a=8001 and b=2, _levelId becomes 2, the header shows m_LevelDropDown[2].title and rows
    /// cached under "bagTrs1" are recoloured.
    /// </summary>
    private void OnClickAreaDropDown(int a, object b)
    {
        int index = Convert.ToInt32(b);
        int idx = a - 8000;
        string content = "";
        UIPopMenu PM = null;
        if (a == 8000)
        {
            _areaId = index;
            content = m_AreaDropDown[_areaId].title;
            PM = Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]);
        }
        else if (a == 8001)
        {
            _levelId = index;
            content = m_LevelDropDown[_levelId].title;
            PM = Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuLevel"]);
        }
        else if (a == 8002)
        {
            _tagId = index;
            content = m_FlagDropDown[_tagId].title;
            PM = Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuTag"]);
        }

        // Only rows already cached by OnPopPlayerItemUpdate exist here; the row whose button value
        // matches goes fully white and the rest fade to 20% alpha.
        if (m_Cmp.ContainsKey("bagTrs" + idx))
        {
            foreach (Dictionary<string, object> dic in m_Cmp["bagTrs" + idx] as List<object>)
            {
                bool state = Tp<UIButton>.Get(dic["btn"]).value == index;
                Tp<Text>.Get(dic["Name"]).color = state ? new Color(1f, 1f, 1f, 1f) : new Color(1f, 1f, 1f, 0.2f);
            }
        }

        // Writes the chosen title into the menu header, then closes the menu.
        PM.SetText(content);
        PM.OnCloseClick();
    }

    /// <summary>
    /// `b` is an array whose first element is the menu content; it is resized to the list's row
    /// count with the current selection index, so the chosen row can be marked.
    /// </summary>
    private void OnPopPlayerInit(int a, object b)
    {
        UIPopMenuContent Content = (UIPopMenuContent)((object[])b)[0];
        int count = 0;
        int index = 0;
        if (a == 10000)
        {
            index = _areaId;
            count = m_AreaDropDown.Count;
        }
        else if (a == 10001)
        {
            index = _levelId;
            count = m_LevelDropDown.Count;
        }
        else if (a == 10002)
        {
            index = _tagId;
            count = m_FlagDropDown.Count;
        }
        Content.ReSize(count, 100, index);
    }

    /// <summary>
    /// Runs for each row the menu shows: element 0 is the row index, 1 the current selection and 2
    /// the row transform. Row dictionaries are cached per dropdown under "bagTrs"+idx, so a
    /// transform seen before is found and only rebound.
    /// </summary>
    private void OnPopPlayerItemUpdate(int a, object b)
    {
        object[] _ = (object[])b;
        int idx = a - 10000;
        int i = (int)_[0];
        int c = (int)_[1];
        Transform trs = (Transform)_[2];

        if (!m_Cmp.ContainsKey("bagTrs" + idx))
        {
            m_Cmp["bagTrs" + idx] = MakeWrapContent.CreateList();
        }

        Dictionary<string, object> dic = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs" + idx], trs);
        if (dic == null)
        {
            dic = DropDownTeamTypeItem.Make(trs);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs" + idx], dic);
        }

        DropdpwnData data = null;
        List<DropdpwnData> ds = null;
        if (a == 10000)
        {
            ds = m_AreaDropDown;
        }
        else if (a == 10001)
        {
            ds = m_LevelDropDown;
        }
        else if (a == 10002)
        {
            ds = m_FlagDropDown;
        }

        // Rows whose index is past the list length keep their previous content.
        if (ds != null && i < ds.Count)
        {
            data = ds[i];
        }

        if (data != null)
        { 
            DropDownTeamTypeItem.SetItem(dic, data);
            DropDownTeamTypeItem.SetCurrent(dic, c == i);
        }
    }

    /// <summary>
    /// Removes the handler that OnShow adds, so the close broadcast only reaches the dialog while
    /// it is shown.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_CLOSE_TEAM_CREATE", OnCloseTeameCreate);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_CLOSE_TEAM_CREATE", OnCloseTeameCreate);
        // The type list is fetched on every show, and the UI is only built once the response
        // arrives.
        IxsaRa.Singleton<TW_RoomMod>.Inst.RequestCreatableTeamInfo1((resp) =>
        {
            _creatableTeamInfoList = resp.data;
            InitUI();
        });
    }

    /// <summary>
    /// Skips entries with typeid 2 or the given title. The code then indexes _typeToggleList[0], so
    /// at least one entry must remain.
    /// </summary>
    private void InitUI()
    {
        GameObject go = m_Cmp["itemTemplate"] as GameObject;
        for (int i = 0; i < _creatableTeamInfoList.Count; i++)
        {
            if (_creatableTeamInfoList[i].typeid == 2 || _creatableTeamInfoList[i].title == "小游戏")
            {
                continue;
            }
            GameObject itemGo;
            // The first shown entry reuses the template object itself, and later entries are
            // cloned beside it. The first shown entry also sets the initial _typeId.
            if (_typeToggleList.Count == 0)
            {
                itemGo = go;
                _typeId = _creatableTeamInfoList[i].typeid;
            }
            else
            {
                itemGo = GameObject.Instantiate(go, go.transform.parent);
            }

            itemGo.SetActive(true);

            UIToggle typeToggle = itemGo.GetComponent<UIToggle>();
            // The toggle value is the typeid, which OnTeamTypeButtonClick later receives as `b`.
            typeToggle.value = _creatableTeamInfoList[i].typeid;
            UIItem text = itemGo.GetComponent<UIItem>();
            Text ts = text.relatedGameObject[0].GetComponent<UIText>();
            ts.text = _creatableTeamInfoList[i].title;
            Debugger.Log($"[dev] init create team button {_creatableTeamInfoList[i].typeid},{_creatableTeamInfoList[i].title}");
            _typeToggleList.Add(typeToggle);
        }

        _typeToggleList[0].isOn = true;
        InitTeamData(_typeId);
    }


    /// <summary>
    /// Option i maps to child i+1 under the fixed child path, because child 0 is skipped; the text
    /// of the matching option turns white and the others fade.
    /// </summary>
    private void ChangeDropDownSelectedOpColor(UIDropdown dropdown, int index)
    {
        for (int i = 0; i < dropdown.options.Count; i++)
        {
            var op = dropdown.options[i];
            var txt = dropdown.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(i + 1).GetComponentInChildren<Text>();
            if (txt != null)
            {
                txt.color = i == index ? Color.white : unSelected;
            }
        }
    }

    private void UpdateDropDown(UIDropdown dropdown, List<DropdpwnData> itemKeyDict, int selectedId = -1)
    {

    }

    /// <summary>
    /// If several entries share the typeid, the last one wins; if none matches, the method returns
    /// and the lists and UI stay as they were.
    /// </summary>
    private void InitTeamData(int typeid)
    {
        _typeId = typeid;
        _creatableTeameData = null;
        foreach (var item in _creatableTeamInfoList)
        {
            if (item.typeid == typeid)
            {
                _creatableTeameData = item;
            }
        }
        if (_creatableTeameData == null)
        {
            return;
        }
        _bgId = _creatableTeameData.infos.bgid;
        _defaultDesc = _creatableTeameData.infos.desc;
        if (_creatableTeameData.infos.WelcomeFleet != null && _creatableTeameData.infos.WelcomeFleet.CanCreate)
        {
            _welcomeMode = _creatableTeameData.infos.WelcomeFleet.Price[0].Mode;
        }   

        // The area index is the position of infos.areaid in areas, or 0 if no id matches; for area
        // ids [5,7,9] and areaid 7, _areaId becomes 1.
        m_AreaDropDown.Clear();
        int i = 0;
        _areaId = 0;
        foreach (var item in _creatableTeameData.infos.areas)
        {
            DropdpwnData dd = new DropdpwnData();
            dd.title = item.value;
            dd.value = i;
            m_AreaDropDown.Add(dd);

            if (item.id == _creatableTeameData.infos.areaid)
            {
                _areaId = i;
            }
            i++;
        }      
        
        _levelId = 0;
        // The level list is rebuilt only for type 0 with more than one level. Otherwise it keeps
        // its old rows, but RefreshUI hides the level menu and _levelId stays 0.
        if(typeid==0 && _creatableTeameData.infos.levels.Count>1)
        {
            int j = 0;
            m_LevelDropDown.Clear();
            foreach (var item in _creatableTeameData.infos.levels)
            {
                DropdpwnData dd = new DropdpwnData();
                dd.title = item.value;
                dd.value = j;
                m_LevelDropDown.Add(dd);
                if (item.id == _creatableTeameData.infos.levelid)
                {
                    _levelId = j;
                }
                j++;
            }
        }

        _tagId = 0;
        m_FlagDropDown.Clear();
        for (int k = 0; k < _creatableTeameData.infos.tags.Count; k++)
        {
            var item = _creatableTeameData.infos.tags[k];
            DropdpwnData dd = new DropdpwnData();
            dd.title = item.value;
            dd.value = k;
            m_FlagDropDown.Add(dd);
            if (item.id == _creatableTeameData.infos.tagid)
            {
                _tagId = k;
            }
        }

        RefreshUI(typeid);
    }

    /// <summary>
    /// Redraws every section from _creatableTeameData and the selected fields, and each toggle
    /// handler calls it again after changing a field.
    /// </summary>
    private async void RefreshUI(int typeid)
    {
        //根据请求的不同类型，显示设置队伍创建的标题参数，
        Tp<UIText>.Get(m_Cmp["txt-create-title"]).SetText(_creatableTeameData.infos.create_title);
        //根据请求的不同类型，显示不同的区域
        Tp<UIText>.Get(m_Cmp["txt-area"]).SetText(_creatableTeameData.infos.area_title);
        // The welcome section appears only when the type offers a creatable welcome fleet. It is
        // 210 high when the fleet is on, with rebuilt mode toggles, and 66 high when off.
        if (_creatableTeameData.infos.WelcomeFleet != null && _creatableTeameData.infos.WelcomeFleet.CanCreate)
        {
            Utils.SafeActive(WelcomeArea, true);
            if (_isWelcomeFleet)
            {
                WelcomeArea.GetComponent<LayoutElement>().preferredHeight = 210;
                if (modeObjects.Count > 0)
                {
                    for (var index = 0; index < modeObjects.Count; index++)
                    {
                        GameObject.Destroy(modeObjects[index]);
                    }

                    modeObjects.Clear();
                }

                var buymodeItem = WelcomeArea.relatedGameObject[4];
                var modegroup = WelcomeArea.GetComponent<ToggleGroup>();
                for (int modeIndex = 0; modeIndex < _creatableTeameData.infos.WelcomeFleet.Price.Count; modeIndex++)
                {
                    GameObject itemGo = GameObject.Instantiate(buymodeItem, buymodeItem.transform.parent);
                    itemGo.SetActive(true);
                    UIToggle buyModeToggle = itemGo.GetComponent<UIToggle>();
                    buyModeToggle.value = _creatableTeameData.infos.WelcomeFleet.Price[modeIndex].Mode;
                    UIText text = itemGo.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
                    text.text = _creatableTeameData.infos.WelcomeFleet.Price[modeIndex].Name;
                    // The toggle whose Mode equals _welcomeMode is switched on and its price Value
                    // is shown in the price label.
                    if (_creatableTeameData.infos.WelcomeFleet.Price[modeIndex].Mode == _welcomeMode)
                    {
                        WelcomeArea.relatedGameObject[5].GetComponent<UIText>().text = _creatableTeameData.infos.WelcomeFleet.Price[modeIndex].Value + "";
                        buyModeToggle.isOn = true;
                    }
                    else
                    {
                        buyModeToggle.isOn = false;
                    }

                    buyModeToggle.group = modegroup;
                    modeObjects.Add(itemGo);
                }

                // Forces layout now so the price label and its parent take the new text size in
                // this frame.
                LayoutRebuilder.ForceRebuildLayoutImmediate(WelcomeArea.relatedGameObject[5].transform.rectTransform());
                LayoutRebuilder.ForceRebuildLayoutImmediate(WelcomeArea.relatedGameObject[5].transform.parent.rectTransform());
            }
            else
            {
                WelcomeArea.GetComponent<LayoutElement>().preferredHeight = 66;
            }

            // Entries 0 and 1 are shown while the welcome fleet is on, entry 2 while it is off.
            Utils.SafeActive(WelcomeArea.relatedGameObject[0],_isWelcomeFleet);
            Utils.SafeActive(WelcomeArea.relatedGameObject[1],_isWelcomeFleet);
            Utils.SafeActive(WelcomeArea.relatedGameObject[2],!_isWelcomeFleet);
        }
        else
        {
            Utils.SafeActive(WelcomeArea,false);
        }

        // Area and tag are indexed without a count check, so both lists need at least one row;
        // level is guarded because its list may be empty or stale.
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).SetText(m_AreaDropDown[_areaId].title);
        if (m_LevelDropDown.Count > _levelId)
        {
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuLevel"]).SetText(m_LevelDropDown[_levelId].title);        
        }
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuTag"]).SetText(m_FlagDropDown[_tagId].title);
        if (typeid == 0 && _creatableTeameData.infos.levels.Count > 1)
        {
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuLevel"]).transform.parent.gameObject.SetActive(true);
        }
        else
        {
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuLevel"]).transform.parent.gameObject.SetActive(false);
        }
        Tp<UIInputField>.Get(m_Cmp["DescInputField"]).text = _defaultDesc;
        // Type 0 gets the team-requirement placeholder; every other type gets the room-description
        // one.
        Tp<UIInputField>.Get(m_Cmp["DescInputField"]).placeholder.GetComponent<UIText>().text = (_typeId == 0 ? GameTextHolder : SongTextHolder);
        // Background toggles are cleared and rebuilt on every refresh. Dictionary.Add throws if
        // two backgrounds share an id.
        Utils.ClearChild(_bgLayout.transform);
        if (_bgDict == null)
        {
            _bgDict = new Dictionary<int, string>();
        }
        _bgDict.Clear();
        _roomBgToggleList.Clear();
        ToggleGroup roomBgToggleGroup = _bgLayout.GetComponent<ToggleGroup>();
        for (int i = 0; i < _creatableTeameData.infos.bgs.Count; i++)
        {
            var item = _creatableTeameData.infos.bgs[i];
            _bgDict.Add(item.id, item.icon);
            GameObject itemGo = GameObject.Instantiate(m_Cmp["CreateTeamBgItem"] as GameObject);
            UIToggle bgToggle = itemGo.transform.GetChild(0).GetComponent<UIToggle>();
            bgToggle.value = item.id;
            bgToggle.group = roomBgToggleGroup;
            // Setting parent keeps world scale, so local scale is reset to one afterwards.
            itemGo.transform.parent = _bgLayout.transform;
            itemGo.transform.localScale = Vector3.one;
            // Turns on the entry matching _bgId, and also the first entry, so one entry is on even
            // when no id matches.
            if (item.id == _bgId || i == 0)
            {
                bgToggle.isOn = true;
            }
            else
            {
                bgToggle.isOn = false;
            }
            _roomBgToggleList.Add(bgToggle);
            UIImage image = bgToggle.transform.GetComponent<UIImage>();
            HttpLoad.inst.LoadImage(item.icon, image);
        }

        _TeamBgRootObj.SetActive(typeid == 0);
    }

    private void OnAreaDropDownValueChange(int index)
    {

    }

    private void OnFlagDropDownValueChange(int index)
    {

    }

    private void OnLevelDropDownValueChange(int index)
    {

    }

    /// <summary>
    /// Pops the name stack only when this dialog is on top, then points TopUIName at the new top if
    /// one remains.
    /// </summary>
    private void OnCloseButtonClick(int a, object b)
    {
        Close();
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }


    /// <summary>
    /// Closes only while this dialog is on top of UINameStack, so the back button does not close it
    /// from under another dialog.
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }

    /// <summary>
    /// `b` is the typeid set as the toggle value in InitUI; area and tag options are cleared before
    /// InitTeamData rebuilds them for the new type.
    /// </summary>
    private void OnTeamTypeButtonClick(int a, object b)
    {
        int i = Convert.ToInt32(b);
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenu"]).ClearOptions();
        Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuTag"]).ClearOptions();

        InitTeamData(i);
    }

    /// <summary>
    /// `b` is the background id set as the toggle value in RefreshUI.
    /// </summary>
    private void OnTeamRoomBgButtonClick(int a, object b)
    {
        int i = Convert.ToInt32(b);
        _bgId = i;
    }

    /// <summary>
    /// Focuses the input and, when a default description exists, replaces whatever was typed with
    /// it.
    /// </summary>
    private void OnTeamDescInputClick(int a, object b)
    {
        UIInputField uiInput = Tp<UIInputField>.Get(m_Cmp["DescInputField"]).GetComponent<UIInputField>();
        uiInput.ActivateInputField();
        Debugger.Log($"[dev] OnTeamDescInputClick  =====>>>>>>>>>>>>>>>>>>");
        if (string.IsNullOrEmpty(_defaultDesc)==false)
        {
            uiInput.text = _defaultDesc;
        }
    }

    /// <summary>
    /// A value of 1 turns the welcome fleet on and any other value turns it off; the redraw then
    /// rebuilds or hides the mode toggles.
    /// </summary>
    private void OnSetWelcomeButtonClick(int a,object b)
    {
        int mode = Convert.ToInt32(b);
        _isWelcomeFleet = mode == 1;
        RefreshUI(_typeId);
    }

    /// <summary>
    /// `b` is a Price entry's Mode, set as the toggle value in RefreshUI.
    /// </summary>
    private void OnWelcomeModeButtonClick(int a, object b)
    {
        int i = Convert.ToInt32(b);
        _welcomeMode = i;
        RefreshUI(_typeId);
    }

    /// <summary>
    /// Shows the welcome fleet's Desc, converted to rich text with 24 passed as the size argument,
    /// in DlgIntroduce2 together with a title string.
    /// </summary>
    private void OnWelcomeDescButtonClick(int a, object b)
    {
        string desc = _creatableTeameData.infos.WelcomeFleet.Desc;
        desc = Utils.ConvertToRichText(desc, 24);
        DlgIntroduce2._ins.Open(null, null,new List<string>() {"迎新车队说明",desc});
    }

    private CreatableTeameDatum _creatableTeameData;

    /// <summary>
    /// The description must be 5 to 15 characters inclusive, or a toast is shown and nothing is
    /// sent.
    /// </summary>
    private void OnConfirmCreateButtonClick(int a, object b)
    {
        string areaName = m_AreaDropDown[_areaId].title;
        string flagName = m_FlagDropDown[_tagId].title;
        string descStr = Tp<UIInputField>.Get(m_Cmp["DescInputField"]).text;
        if (descStr.Length < 5 || descStr.Length > 15)
        {
            UIHallUtils.ShowToast("请填写车队说明，限5-15字");
            return;
        }
        
        // The fleet size defaults to 8 and the level id to -1 unless levels has an entry at
        // _levelId. For a type with levels and _levelId 0, both come from levels[0].
        int fleetNum = 8;
        int? gameType = _creatableTeameData.infos.gameType;
        int id_area = _creatableTeameData.infos.areas[_areaId].id;
        int id_level = -1;
        int id_tag = _creatableTeameData.infos.tags[_tagId].id;
        if (_creatableTeameData.infos.levels != null && _levelId < _creatableTeameData.infos.levels.Count)
        {
            id_level = _creatableTeameData.infos.levels[_levelId].id;
            fleetNum = _creatableTeameData.infos.levels[_levelId].fleetnum;
        }


        // A welcome fleet applies only to type 0. After the pay info for the mode is fetched, the
        // request is sent only when the player confirms the price box. Null info sends nothing.
        if (_typeId == 0 &&_isWelcomeFleet)
        {
            IxsaRa.Singleton<TW_RoomMod>.Inst.GetWelcomeFleetPayInfo(_welcomeMode, (info) =>
            {
                if (info != null)
                {
                    UIHallUtils.ShowMessageBox("提示", $"创建迎新车队需要支付{info.Price}{info.PayTypeStr}，是否确认支付创建", () =>
                    {
                        IxsaRa.Singleton<TW_RoomMod>.Inst.RecordCreateInfo(areaName, flagName, descStr, flagName, fleetNum);
                        IxsaRa.Singleton<TW_RoomMod>.Inst.SendCreateTeamRequest(_typeId, id_area, id_tag, _bgId, descStr, id_level, fleetNum, gameType, _welcomeMode);
                    }, "确认", null, "取消");
                }
            });
        }
        else
        {
            // A plain creation sends mode 0.
            IxsaRa.Singleton<TW_RoomMod>.Inst.RecordCreateInfo(areaName, flagName, descStr, flagName, fleetNum);
            IxsaRa.Singleton<TW_RoomMod>.Inst.SendCreateTeamRequest(_typeId, id_area, id_tag, _bgId, descStr, id_level, fleetNum, gameType, 0);
        }
    }
    
    /// <summary>
    /// Handler for the "UI_CHAT_CLOSE_TEAM_CREATE" event, registered only while the dialog is
    /// shown.
    /// </summary>
    private void OnCloseTeameCreate(object b)
    {
        Close();
    }
    

}

/// <summary>
/// Reward settings of a room, carried in CreateWKRoomInfo.rewardInfo.
/// </summary>
public class CreateWKRoomRewardInfo
{
    public int money;
    public int costType; //1,魔豆  2,星钻
}

// 创建语音房间消息体
public class CreateWKRoomInfo
{
    public int cid; // 车队id
    public string roomName; // 房间名称
    public int roomType; // 房间类型 0:普通房间 1:擂主房
    public int roomBgImg; // 房间背景图
    public CreateWKRoomRewardInfo rewardInfo;//用于创建擂主房
    public bool pushTeacher; // 推送老师
    public int gameVersion = 3; // 用来判断是不是3.0车队创建的标记
}
public class CreateWKRoomParams
{
    public int buildTypeId = 0; // 1:创建房间 2:创建擂主房 0：其他
    public CreateWKRoomInfo roomInfo;
}

/// <summary>
/// Builds the same row dictionary shape that OnClickAreaDropDown reads: "btn" and "Name" from
/// relatedGameObject entries 0 and 1, and "Select" from entry 2.
/// </summary>
public class WKDropDownTeamTypeItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {       
        return new Dictionary<string, object>
        {
            ["trs"] = tr,
            ["btn"] = tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIButton>(),
            ["Name"] = tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UnityEngine.UI.Text>(),
            ["Select"] = tr.GetComponent<UIItem>().relatedGameObject[2],
        };
    }

    /// <summary>
    /// Writes the row title into the label and the row value into the button, and that value is
    /// what a click reports back.
    /// </summary>
    public static void SetItem(Dictionary<string, object> aItem, DropdpwnData data)
    {
        Tp<Text>.Get(aItem["Name"]).text = data.title;
        Tp<UIButton>.Get(aItem["btn"]).value = data.value;
    }

    /// <summary>
    /// Shows the selection marker only on the current row.
    /// </summary>
    public static void SetCurrent(Dictionary<string, object> aItem, bool isShow)
    {
        (aItem["Select"] as GameObject).SetActive(isShow);
    }
}
