/*
 * Shows the record list for one gift id. OnInit requests the records and tells the wrap list how
 * many rows exist. The list recycles row transforms and raises update events carrying an index and
 * a transform. OnItemUpdate looks up a cached widget dictionary for that transform, creating one
 * with MagicRecordItem.Make when none exists. It then fills the row from the matching record
 * through MagicRecordItem.SetItem.
 */
using System;
using System.Collections.Generic;
using IxsaRa;
using Selrevio.Proto;
using UnityEngine;
using GameCode.Scripts.Manager;
public class MagicRecordItem
{
    /// <summary>
    /// Keys map to the row's UIItem related objects 0 to 4 in a fixed order, so the prefab must
    /// list them in that order.
    /// </summary>
    public static Dictionary<string, object> Make(Transform tr)
    {
        return new Dictionary<string, object>
    {
        { "trs", tr},
        { "Time",tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>()},
        { "BoxImage",tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>()},
        { "BoxNum",tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>()},
        { "GiftImage",tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIImage>()},
        { "ItemNum",tr.GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIText>()},
    };
    }

    public static void SetItem(Dictionary<string, object> aItem, MagicRecordResponse character)
    {
        // The record's dates string, followed by a fixed suffix.
        Tp<UIText>.Get(aItem["Time"]).SetText(character.dates + "开启");
        HttpLoad.inst.LoadImage(character.icon, Tp<UIImage>.Get(aItem["BoxImage"]));
        // For example, an icon_num of 3 gives "x3,获得".
        Tp<UIText>.Get(aItem["BoxNum"]).SetText(string.Format("x{0},获得", character.icon_num));
        HttpLoad.inst.LoadImage(character.gift, Tp<UIImage>.Get(aItem["GiftImage"]));
        Tp<UIText>.Get(aItem["ItemNum"]).SetText(string.Format("x{0}", character.gift_num));
    }
}
/// <summary>
/// 开出超大奖记录
/// </summary>
public class DlgMagicRecord : DlgBase
{
    public static DlgMagicRecord _ins = new DlgMagicRecord();
    int m_GiftId;
    List<MagicRecordResponse> m_RecordList;
    public override void Open(Action closeF, Transform trs, object param)
    {
        // The parameter here is the gift id itself, not an array.
        m_GiftId = Convert.ToInt32(param);
        LoadPrefab("DlgMagicRecord", closeF, trs);
    }
    public override void Clear()
    {
        base.Clear();
    }
    public override void OnInit(GameObject Go)
    {
        GameObject[] u_Info = m_Dlg.relatedGameObject;
        m_Cmp["List_Content"] = u_Info[0].GetComponent<UIWrapContent>();

        SetEvent(10, (int)ButtonEvent.CLOSE, OnCloseButtonClick);
        SetEvent(53, (int)ListEvent.UPDATE, OnItemUpdate);
        TW_RoomMod.Inst.GetMagicRecord(m_GiftId, list =>
        {
            // An empty result leaves m_RecordList and the list's row count unchanged.
            if (list.Count > 0)
            {
                m_RecordList = list;
                Tp<UIWrapContent>.Get(m_Cmp["List_Content"]).SetDataNum(m_RecordList.Count, 0);
            }
        });
    }
    public void OnItemUpdate(int a, object b)
    {
        // b carries [row index, row transform].
        object[] data = b as object[];
        int index = (int)data[0];
        Transform tr = (Transform)data[1];
        // The widget cache is created lazily on the first update. Keying it by transform lets
        // recycled rows reuse their widget dictionary.
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        var item = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], tr);
        if (item == null)
        {
            item = MagicRecordItem.Make(tr);
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], item);
        }
        MagicRecordResponse info = null;
        var list = m_RecordList;
        // Updates that arrive before the records, or with an index past the end, leave the row
        // showing whatever it had.
        if (list != null && index < list.Count)
            info = list[index];
        if (info != null)
            MagicRecordItem.SetItem(item, info);
    }
    void OnCloseButtonClick(int a, object b)
    {
        Close();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void OnShow()
    {
    }

    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }
}
