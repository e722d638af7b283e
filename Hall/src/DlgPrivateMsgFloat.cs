/*
 * Small popup that offers cancel and delete for a message identified by a uid. Open takes an
 * object array holding the uid and a vertical offset. Each button closes the popup and broadcasts
 * the uid through LE_Event_Mgr as either a delete or a cancel. OnShow moves the upper button by
 * the offset and picks which of the two buttons is visible.
 */
using EnhancedUI.EnhancedScroller;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DlgPrivateMsgFloat : DlgBase 
{
    public static DlgPrivateMsgFloat _ins = new DlgPrivateMsgFloat();
    private float _axisY;
    private int _uid;
    public override void Open(System.Action closeF, Transform trs, object param)
    {
        if(param != null)
        {
            object[] paramArray = (System.Object[])param;
            _uid = Convert.ToInt32(paramArray[0]);
            // paramArray[1] must be a boxed float, since an unboxing cast accepts no other type.
            _axisY = (float)paramArray[1];
        }
        LoadPrefab("DlgPrivateMsgFloat", closeF, trs, "");       
    }

    public override void OnInit(GameObject Go)
    {
        GameObject[] relateObjs = m_Dlg.relatedGameObject;
        m_Cmp["CancelBtnUp"] =  relateObjs[0].GetComponent<RectTransform>();
        m_Cmp["CancelBtnDown"] = relateObjs[1].GetComponent<RectTransform>();
        SetEvent((int)UIWidgets.Button, 0, OnClickBack);
        // Buttons 100 and 200 both lead to the same delete handler.
        SetEvent((int)UIWidgets.Button, 100, OnClickDelete);
        SetEvent((int)UIWidgets.Button, 200, OnClickDelete);
    }
    private void OnClickBack(int a, object b)
    {
        this.Close();
        LE_Event_Mgr.Get().DispatchEvent("UI_RefreshMessageDeleteCancel", _uid);
    }

    private void OnClickDelete(int a, object b)
    {
        this.Close();
        LE_Event_Mgr.Get().DispatchEvent("UI_RefreshMessageDelete", _uid);
    }

    public override void OnShow()
    {
        Vector3 point = Tp<RectTransform>.Get(m_Cmp["CancelBtnUp"]).transform.localPosition;
        Debugger.Log("DLg OnShow:" + _axisY);
        // The offset is added to the upper button's current local y.
        Tp<RectTransform>.Get(m_Cmp["CancelBtnUp"]).transform.localPosition = new Vector2(point.x, point.y + _axisY);
        // An offset from -1360 to -1260 inclusive, such as -1300, hides the upper button and shows
        // the lower one; any other offset shows the upper one.
        if (_axisY >= -1360 && _axisY <= -1260)
        {
            Tp<RectTransform>.Get(m_Cmp["CancelBtnUp"]).gameObject.SetActive(false);
            Tp<RectTransform>.Get(m_Cmp["CancelBtnDown"]).gameObject.SetActive(true);
        }
        else
        {
            Tp<RectTransform>.Get(m_Cmp["CancelBtnUp"]).gameObject.SetActive(true);
            Tp<RectTransform>.Get(m_Cmp["CancelBtnDown"]).gameObject.SetActive(false);
        }
    }
}
