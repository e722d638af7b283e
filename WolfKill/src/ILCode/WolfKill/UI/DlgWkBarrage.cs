/*
 * Runs the barrage dialog. OnInit wires up the input field and event subscriptions. After that,
 * each new-barrage notification clones the template item, tracks the clone and starts it moving at
 * a random height. A clone is removed through FinishAction when its lifetime ends, and OnDestroy
 * clears any that remain. Text typed into the input field is sent through WkBarrageMod when
 * editing ends, unless it is empty.
 */
using System;
using System.Collections.Generic;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.Serialization;
using WolfKill;

namespace ILCode.WolfKill.UI
{
public class DlgWkBarrage : DlgBase
{
    public static DlgWkBarrage _ins = new DlgWkBarrage();
    private Transform _arean;
    private UIInputField _inputField;
    private BarrageItem _templateItem;
    private LinkedList<GameObject> _allBarrage = new LinkedList<GameObject>();
    private bool IfopenField = false;

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgWkBarrage", closeF, trs, "");
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }


    public override void OnInit(GameObject Go)
    {
        // The prefab's related objects are read by position: index 0 is the area, 1 the input
        // field and 2 the template bubble.
        GameObject[] goArr = m_Dlg.relatedGameObject;
        _arean = goArr[0].transform;
        _inputField = goArr[1].GetComponent<UIInputField>();
        _templateItem = goArr[2].GetComponent<BarrageItem>();
        _inputField.gameObject.SetActive(true);
        IfopenField = false;
        Events.Barrage.OnGetNewBarrage += OnGetNewBarrage;
        Events.Barrage.OpenCloseBarrage += OpenBarrage;
        SetEvent((int)UEEvent.EndEditInputField, (int)DlgId.DlgWkBarrage, EndEditInputFieldEvent);
    }
    
    public override void OnDestroy()
    {
        base.OnDestroy();
        ClearAllBarrage();
        Events.Barrage.OnGetNewBarrage -= OnGetNewBarrage;
        Events.Barrage.OpenCloseBarrage -= OpenBarrage;
    }

    void OnGetNewBarrage(SCNtfNewBarrage barrage)
    {
        // Clones go under the template's own parent. The template itself is never added to the
        // list, so ClearAllBarrage never destroys it.
        var item = GameObject.Instantiate(_templateItem.gameObject, _templateItem.transform.parent).GetComponent<BarrageItem>();
        _allBarrage.AddLast(item.gameObject);
            
        item.InitItem(barrage, FinishAction);
        item.StartMove();
    }

    void FinishAction(GameObject gameObject)
    {
        _allBarrage.Remove(gameObject);
        GameObject.Destroy(gameObject);
    }

    void ClearAllBarrage()
    {
        // Destroy takes effect at the end of the frame, so destroying while iterating leaves the
        // list intact until it is cleared below.
        foreach (var barrage in _allBarrage)
        {
            GameObject.Destroy(barrage);
        }
        _allBarrage.Clear();
    }

    private void EndEditInputFieldEvent(int nothing, object inputField)
    {
        if (!string.IsNullOrEmpty(inputField.ToString()))
        {
            Singleton<global::WolfKill.WkBarrageMod>.Inst.SendNewBarrageInfo(inputField.ToString());
        }
        CloseBarrage();
    }

    private void OpenBarrage()
    {   
        _inputField.text = string.Empty;
        _inputField.ActivateInputFieldNative();
    }

    private void CloseBarrage()
    {
    }
}
}
