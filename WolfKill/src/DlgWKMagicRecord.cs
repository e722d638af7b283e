/*
 * Shows a scrolling history of openings for one gift. DlgWKMagicRecord requests the records during
 * OnInit and stores the list that arrives through the WK_GIFT_MagicRecord event. It then tells the
 * wrap list how many rows exist, and the wrap list calls OnItemUpdate to fill each recycled row.
 * MagicRecordItem builds a row's component map once per transform and fills it from a record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameCode.Scripts.Manager;

public class MagicRecordItem
{
    /// <summary>
    /// Caches the row's components under fixed keys; relatedGameObject indexes 0 to 4 must match
    /// the row prefab.
    /// </summary>
    public static Dictionary<string, object> Make(Transform tr)
    {
        Dictionary<string, object> aItem = new Dictionary<string, object>();
        aItem["trs"] = tr;
        aItem["Time"] = tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
        aItem["BoxImage"] = tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>();
        aItem["BoxNum"] = tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>();
        aItem["GiftImage"] = tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIImage>();
        aItem["ItemNum"] = tr.GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIText>();
        return aItem;
    }
    public static void SetItem(Dictionary<string, object> aItem, MagicRecordResponse character)
    {
        UIText Time = Tp<UIText>.Get(aItem["Time"]);
        Time.SetText(character.dates + "开启");
        // Both icons load through HttpLoad from the record's fields, and counts get an x prefix,
        // so an icon_num of 10 shows x10 followed by the fixed suffix.
        HttpLoad.inst.LoadImage(character.icon, Tp<UIImage>.Get(aItem["BoxImage"]));
        UIText BoxNum = Tp<UIText>.Get(aItem["BoxNum"]);
        BoxNum.SetText("x" + character.icon_num.ToString() + ",获得");

        HttpLoad.inst.LoadImage(character.gift, Tp<UIImage>.Get(aItem["GiftImage"]));
        UIText ItemNum = Tp<UIText>.Get(aItem["ItemNum"]);
        ItemNum.SetText("x"+character.gift_num);
    }
}
public class DlgWKMagicRecord : DlgBase
{
    public static DlgWKMagicRecord _ins = new DlgWKMagicRecord();
    int m_GiftId = 0;
    List<MagicRecordResponse> m_RecordList = null;
    public override void Open(Action closeF, Transform trs, object param)
    {
        // param here is the gift id alone, not an array as in the gift dialogs.
        m_GiftId = System.Convert.ToInt32(param);
        LoadPrefab("DlgWKMagicRecord", closeF, trs);
    }
    public override void Clear()
    {
        base.Clear();
    }
    public override void OnInit(GameObject Go)
    {
        var rets = m_Dlg.relatedGameObject;
        m_Cmp["List_Content"] = rets[0].GetComponent<UIWrapContent>();
        SetEvent((int)UI_Event_Type.Click, -1, OnCloseButtonClick);
        SetEvent((int)UI_Event_Type.WrapItemUpdate, 1000, OnItemUpdate);
        // The list is filled once RefreshRecordFunc, added in OnShow, receives the records.
        WolfKill.RoomMod.Inst.GetMagicRecord(m_GiftId);
    }
    public void OnItemUpdate(int a, object b)
    {
        // b is an object array holding the row index and the recycled row transform.
        var v = b as object[];
        var index = (int)v[0];
        var item = (Transform)v[1];

        // The row cache is created lazily and looked up by transform, so each pooled row is built
        // once and then reused.
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        var aItem = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], item);
        if (aItem == null)
        {
            aItem = MagicRecordItem.Make(item);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], aItem);
        }
        MagicRecordResponse char_data = null;
        List<MagicRecordResponse> tdlist = m_RecordList;
        // A row whose index is past the end of the list, or that appears before any list has
        // arrived, keeps whatever it showed before.
        if (tdlist != null && index < tdlist.Count)
        {
            char_data = tdlist[index];
        }
        if (char_data != null)
        {
            MagicRecordItem.SetItem(aItem, char_data);
        }

    }
    void OnCloseButtonClick(int a, object b)
    {
        Close();
    }
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Event_Mgr.Get().DelEvent("WK_GIFT_MagicRecord", RefreshRecordFunc);
    }
    public override void OnShow()
    {
        base.OnShow();
        LE_Event_Mgr.Get().AddEvent("WK_GIFT_MagicRecord", RefreshRecordFunc);
    }
    void RefreshRecordFunc(object obj)
    {
        if (obj == null) return;
        var dd = obj as List<MagicRecordResponse>;
        // An empty list is ignored, so m_RecordList and the row count keep their previous values.
        if(dd.Count > 0)
        {
            m_RecordList = dd;
            Tp<UIWrapContent>.Get(m_Cmp["List_Content"]).SetDataNum(m_RecordList.Count);
        }
    }
    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }
}
