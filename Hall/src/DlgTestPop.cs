/*
 * Test dialog that fills a pop menu with items labelled by their index, colouring the current item
 * red and the rest grey. OnShow sizes the menu with ReSize(10, 4, 2). Item updates (event 151,
 * control 100) pass an object array of index, current index and item Transform, and the handler
 * writes to the item's first child text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DlgTestPop : DlgBase
{
    public static DlgTestPop _ins = new DlgTestPop();

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgTestPop", closeF, trs, "");
    }

    public override void Clear()
    {
        base.Clear();

    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        popMn = relatedGameObject[0].GetComponent<UIPopMenuContent>();
        SetEvent(151, 100, OnItemUpdate);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    public override void OnShow()
    {
        popMn.ReSize(10, 4, 2);
    }

    UIPopMenuContent popMn;

    void OnItemUpdate(int a, object b)
    {
        object[] objParams = (object[])b;
        int index = (int)objParams[0];
        int currentIndex = (int)objParams[1];
        Transform item = (Transform)objParams[2];
        item.GetChild(0).GetComponent<UIText>().text = index.ToString();
        if (currentIndex == index)
            item.GetChild(0).GetComponent<UIText>().color = new Color(1, 0, 0);
        else
            item.GetChild(0).GetComponent<UIText>().color = new Color(0.5f, 0.5f, 0.5f);
    }
}
