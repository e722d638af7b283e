/*
 * Dialog listing halls the player can switch to, driven by a ChangeHallRepsonse passed to Open and
 * later replaced by search results. OnShow subscribes to three events, resolves the current hall
 * from WolfKillGame.msCid, and sizes a UIWrapContent whose scroll events call OnItemUpdate to fill
 * recycled ChangeHall_Item rows. Search and clear ask DeluxeRoomMod for a new list. Picking a hall
 * requests a price, and the ChangeHall_price event then opens DlgChangeHallConfirm with a callback
 * that performs the switch. OnHide removes all three subscriptions.
 */
using UnityEngine;
using System;
using WolfKill;
using IxsaRa;
using TMPro;

public class DlgChangeHall : DlgBase
{

    public static DlgChangeHall _ins = new DlgChangeHall();
    Transform contentRoot;
    GameObject changeHallItem;
    UIInputField _inputField;
    GameObject clearBtn;
    GameObject emptyInfo;
    UIWrapContent uIWrapContent;

    /// <summary>
    /// Every lookup and row reads from this response, so Open must be given a non-null
    /// ChangeHallRepsonse.
    /// </summary>
    ChangeHallRepsonse changeHallRepsonse;
    HallRoomInfo targetHallRoomInfo;
    /// <summary>
    /// Hall that matches msCid in the response held at OnShow, or null when the player is in none
    /// of the listed halls. It decides which confirm text ChangeHall_price builds.
    /// </summary>
    HallRoomInfo curHallRoomInfo;

    public override void Open(Action closeF, Transform trs, object param)
    {
        changeHallRepsonse = (ChangeHallRepsonse)param;
        LoadPrefab("DlgChangeHall", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        base.OnInit(go);

        //这样写只是避免大改1.0的prafab 
        GameObject[] objs = m_Dlg.relatedGameObject;
        contentRoot = objs[0].transform;
        _inputField = objs[1].GetComponent<UIInputField>();
        clearBtn = objs[2];
        emptyInfo = objs[3];
        uIWrapContent = objs[4].GetComponent<UIWrapContent>();

        SetEvent(UIWidgetType.BtnClick, UIBtnName.Clear, OnClickClear);
        SetEvent(UIWidgetType.BtnClick, UIBtnName.Return, OnClickReturn);
        SetEvent(UIWidgetType.BtnClick, UIBtnName.Close, OnClickChangeHall);
        SetEvent(UIWidgetType.InputField_EndEdit, UIBtnName.BindInputField, OnInputFieldEndEdit);

        // Scroll events arrive under the TopClose name, each carrying the data index, row
        // transform and clone index.
        SetEvent(UIWidgetType.ScrollRect_Events, UIBtnName.TopClose, OnItemUpdate);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("ChangeHall_search", ChangeHall_search);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("NotifyChangeHall", NotifyChangeHall);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("ChangeHall_price", ChangeHall_price);

        // Resolved once here, and later searches do not recompute it. If the current hall is
        // missing from the first list, it stays null for this showing.
        curHallRoomInfo = GetyHallRoomInfo(WolfKillGame.msCid);
        uIWrapContent.SetDataNum(changeHallRepsonse.data.roomInfos.Count);
    }

    public override void OnHide(int Code)
    {
        LE_Single<LE_Event_Mgr>.Get().DelEvent("ChangeHall_search", ChangeHall_search);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("NotifyChangeHall", NotifyChangeHall);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("ChangeHall_price", ChangeHall_price);
    }

    void ChangeHall_search(object b = null)
    {
        // The payload must be a ChangeHallRepsonse: another type fails the cast, and null fails on
        // the next line.
        this.changeHallRepsonse = (ChangeHallRepsonse)b;
        uIWrapContent.SetDataNum(changeHallRepsonse.data.roomInfos.Count);
    }

    void OnItemUpdate(int index, object b)
    {
        // The payload is object[] {data index, row transform, clone index}. The data index picks
        // which HallRoomInfo the recycled row shows.
        object[] infos = b as object[];
        int itemIndex = (int)infos[0];
        Transform rect = (Transform)infos[1];
        int cloneIndex = (int)infos[2];

        rect.GetComponent<ChangeHall_Item>().SetData(changeHallRepsonse.data.roomInfos[itemIndex]);

    }
    void RefreshItemList(ChangeHallRepsonse dataInfo)
    {
        emptyInfo.SetActive(dataInfo.data.roomInfos.Count <= 0);
        CommonUIUtils.DestroyChild(contentRoot);
        uIWrapContent.SetDataNum(dataInfo.data.roomInfos.Count);
        for (int i = 0; i < dataInfo.data.roomInfos.Count; i++)
        {
            GameObject item = GameObject.Instantiate(changeHallItem, contentRoot);
            item.GetComponent<ChangeHall_Item>().SetData(dataInfo.data.roomInfos[i]);
        }
        CommonUIUtils.ForceRebuildLayoutImmediate(contentRoot);
    }

    void OnInputFieldEndEdit(int a, object b)
    {
        var curInputStr = _inputField.text;
        Debugger.Log("OnInputFieldEndEdit   :" + curInputStr);
        // Empty input does nothing here. An empty query is sent only by OnClickClear.
        if (string.IsNullOrEmpty(curInputStr))
        {
            return;
        }

        clearBtn.SetActive(true);

        Singleton<WolfKill.DeluxeRoomMod>.Inst.GetChangeHallList_search(curInputStr);
    }

    void OnClickClear(int i, object o)
    {
        clearBtn.SetActive(false);

        _inputField.text = "";

        Singleton<WolfKill.DeluxeRoomMod>.Inst.GetChangeHallList_search("");
    }

    void OnClickChangeHall(int ii, object o)
    {
        // The click value is converted to the chosen hall's cid and resolved against the current
        // response.
        int cid = Convert.ToInt32(o);
         // Kept in a field because ChangeHall_price and the confirm callback read it later.
         targetHallRoomInfo = GetyHallRoomInfo(cid);
        if (targetHallRoomInfo == null)
        {
            Debugger.LogError(string.Format("目标厅 数据 为空 cid：{0}：", cid));
            return;
        }

        // A null current hall is only logged. ChangeHall_price then uses the first-join text.
        if (curHallRoomInfo == null)
        {
            // 没加入任何厅
            Debugger.LogError(string.Format("当前厅 数据 为空 cid：{0}：", WolfKillGame.msCid.ToString()));
          
        }

        // No cid is passed here, and the flow continues only when the ChangeHall_price event
        // arrives.
        Singleton<WolfKill.DeluxeRoomMod>.Inst.ChangeHall_changeRoom_getPrice();

    }


    void NotifyChangeHall(object b = null)
    {
        this.Close();
    }

    void ChangeHall_price(object b = null)
    {
        // b must be a CHPriceData; null or another type fails when price is read.
        var ChangeHallPriceData = b as CHPriceData;
        int price = ChangeHallPriceData.price;

        string showStr = "";
        // Both branches pick text 10190102 (current and target names) when a current hall exists,
        // and 10190107 (target name only) otherwise. For example, price 0 with no current hall
        // gives the 10190107 text followed by "(" + the 10190103 text + ")".
        if (price > 0)
        {
            //有价格
            if (curHallRoomInfo != null)
            {
                //不是首次
                showStr = string.Format(WolfKill.Config.ConfStrDictionary.Get(10190102).str, this.curHallRoomInfo.titleSimple, this.targetHallRoomInfo.titleSimple);
            }
            else
            {
                //首次
                showStr = string.Format(WolfKill.Config.ConfStrDictionary.Get(10190107).str, this.targetHallRoomInfo.titleSimple);
            }
        }
        else
        {
            if (curHallRoomInfo != null)
            {
                //不是首次
                showStr = string.Format(WolfKill.Config.ConfStrDictionary.Get(10190102).str, this.curHallRoomInfo.titleSimple, this.targetHallRoomInfo.titleSimple);
            }
            else
            {
                //首次
                showStr = string.Format(WolfKill.Config.ConfStrDictionary.Get(10190107).str, this.targetHallRoomInfo.titleSimple);
            }

            showStr += "(" + string.Format(WolfKill.Config.ConfStrDictionary.Get(10190103).str) + ")";
        }


        DlgChangeHallConfirmData dlgChangeHallConfirmData = new DlgChangeHallConfirmData();
        dlgChangeHallConfirmData.price = price;
        dlgChangeHallConfirmData.des = showStr;
        dlgChangeHallConfirmData.time = ChangeHallPriceData.refreshTime;
        // The lambda reads targetHallRoomInfo and RoomMod.RoomID when the player confirms, not
        // when the popup opens.
        dlgChangeHallConfirmData.action = new Action(() =>
        {
            Singleton<WolfKill.DeluxeRoomMod>.Inst.ChangeHall(Singleton<WolfKill.RoomMod>.Inst.RoomID, this.targetHallRoomInfo.cid);
        });
        DlgChangeHallConfirm._ins.Open(null, null, dlgChangeHallConfirmData);
    }


    /// <summary>
    /// Linear scan of the current response that returns the first hall with this cid, or null if
    /// none matches.
    /// </summary>
    HallRoomInfo GetyHallRoomInfo(int cid)
    {
        for (int i = 0; i < this.changeHallRepsonse.data.roomInfos.Count; i++)
        {
            if (this.changeHallRepsonse.data.roomInfos[i].cid == cid)
            {
                return this.changeHallRepsonse.data.roomInfos[i];
            }
        }
        return null;
    }

    private void OnClickReturn(int i, object o)
    {
        this.Close();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // Clears held data so the reused static instance does not show stale halls next time.
        changeHallRepsonse = null;
        curHallRoomInfo = null;
        targetHallRoomInfo = null;

    }

    public override void Close()
    {
        base.Close();
    }
}
