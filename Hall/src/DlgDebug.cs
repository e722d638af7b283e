/*
 * Debug dialog that lets a tester log in as one of a fixed set of accounts by picking a stored
 * session cookie. OnInit wires three UI events and builds one toggle per entry of cookieList from
 * a template prefab. Choosing a toggle copies that entry's cookie into m_Cookie. The login button
 * then broadcasts it as the "RefrenshCoookie" event, which DlgLogin.OnCookieChange handles by
 * entering the game with it, and the dialog closes; cookieNameList only supplies display labels.
 */
using System;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using System.Collections.Generic;

public class DlgDebug : DlgBase
{
    private GameObject _selectLayout;
    /// <summary>
    /// Cookie of the currently selected account; it stays null until a toggle fires, which makes
    /// the login button do nothing.
    /// </summary>
    private string m_Cookie;
    /// <summary>
    /// Display labels keyed by user id; ids absent here are shown with the fallback label set in
    /// InitUserIdList.
    /// </summary>
    private Dictionary<int, string> cookieNameList;
    /// <summary>
    /// Session cookie strings keyed by user id; its keys decide which toggles exist, and they are
    /// the only keys OnToggleSelectUserId looks up.
    /// </summary>
    private Dictionary<int, string> cookieList;
    public DlgDebug()
    {
        cookieNameList = new Dictionary<int, string>()
        {
            { 21837085,"测试账号01" },
            { 2423206,"测试账号02" },
            { 123123,"测试账号03" },
            { 18713535,"测试账号04" },
            { 18609763,"测试账号05" },
            { 15349242,"测试账号06大号" },
            { 20684160,"测试账号07大号" },
            { 20931452,"测试账号07" },
            { 107833,"测试账号08" },
            { 2666954,"测试账号09" },
            { 23054861,"测试账号10" },
            { 27105856,"测试账号11" },
            { 27363573,"测试账号12" },
        };
        cookieList = new Dictionary<int, string>()
        {
            { 21837085,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_01" },
            { 2423206,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_02" },
            { 11111,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_03" },
            { 18713535,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_04" },
            { 18609763,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_05" },
            { 15349242,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_06" },
            { 18252013,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_07" },
            { 3486368,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_08" },
            { 107833,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_09" },
            { 2666954,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_10" },
            { 821771420,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_11" },
            { 3439114,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_12" },
            { 228564,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_13" },
            { 123123,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_14" },
            { 20931452,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_15" },
            { 20684160,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_16" },
            { 222222222,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_17" },
            { 23054861,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_18" },
            { 15086798,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_19" },
            { 11111111,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_20" },
            { 27105856,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_21" },
            { 27363573,@"Selrevio_Passport=PASSPORT_TOKEN_PLACEHOLDER_22" },
        };
    }

    /// <summary>
    /// Shared instance through which other dialogs open this one, as DlgLogin.OnGuestButtonClick
    /// does.
    /// </summary>
    public static DlgDebug _ins = new DlgDebug();
    
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgDebug", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] objs = m_Dlg.relatedGameObject;
        // relatedGameObject is expected to hold the toggle template at index 0 and the layout
        // carrying the ToggleGroup at index 1.
        m_Cmp["Prefab_UserId"] = objs[0];
        _selectLayout = objs[1];

        SetEvent((int)UIEvent.BUTTON_CLICK, -1, OnCloseButtonClick);
        SetEvent((int)UIEvent.BUTTON_CLICK, 500, OnLoginButtonClick);
        // 4000 matches the controlID given to every generated toggle, so all of them route to
        // OnToggleSelectUserId.
        SetEvent((int)UIEvent.TOGGLE_CHANGE, 4000, OnToggleSelectUserId);

        InitUserIdList();
    }

    void InitUserIdList()
    {
        ToggleGroup toggleGroup = _selectLayout.GetComponent<ToggleGroup>();
        foreach (var item in cookieList)
        {
            var userIdItem = GameObject.Instantiate(m_Cmp["Prefab_UserId"] as GameObject);
            var toggle = userIdItem.GetComponent<UIToggle>();
            toggle.controlID = 4000;
            // The user id is stored on the toggle so the change event can carry it back as the
            // cookieList key.
            toggle.value = item.Key;
            string name = "通用";
            if (cookieNameList.ContainsKey(item.Key))
            {
                name = cookieNameList[item.Key];
            }
            // Label is the id, an underscore and the name; an id with no entry in cookieNameList
            // shows as that id followed by "_" and the fallback label.
            userIdItem.GetComponentInChildren<UIText>().text = item.Key + "_" + name;
            // Putting every toggle in one ToggleGroup keeps the selection to a single account.
            toggle.group = toggleGroup;
            userIdItem.transform.parent = _selectLayout.transform;
            // Setting transform.parent keeps the world scale, so the local scale is reset to one
            // to size the item by the layout.
            userIdItem.transform.localScale = Vector3.one;
        }
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void OnShow()
    {
    }

    void OnLoginButtonClick(int a, object b)
    {
        // Nothing is sent until a toggle has been chosen.
        if (string.IsNullOrEmpty(m_Cookie))
            return;
        // The event name must match the one DlgLogin.OnShow subscribes to; DlgLogin then saves the
        // cookie and enters the game.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefrenshCoookie", m_Cookie);
        Close();
    }

    void OnCloseButtonClick(int a, object b)
    {
        Close();
    }
    void OnToggleSelectUserId(int a, object b)
    {
        // b is converted to an int and used as the key; it matches because the toggles' values are
        // the keys of cookieList.
        m_Cookie = cookieList[Convert.ToInt32(b)];
    }
}
