/*
 * Modal dialog that takes a typed user id and asks DeluxeRoomMod to blacklist it for the room id
 * passed to Open. Open stores the room id and loads the prefab. OnInit reads widgets from the
 * prefab's relatedGameObject array, binds buttons and input events, and plays a scale-in. Typed
 * text is cached in _inputText on each value change and end edit, and the confirm handler
 * validates that cached text rather than reading the field.
 */
using Game.Common;
using System;
using DG.Tweening;
using IxsaRa;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WolfKill;

public class DlgAddToBlackList : DlgBase
{
    public static DlgAddToBlackList _ins = new DlgAddToBlackList();
    UIInputField _inputField;
    string _inputText;
    private int _roomId;
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // With a null param, _roomId keeps its earlier value. A param that cannot convert to
            // an int makes Convert.ToInt32 throw.
            _roomId = Convert.ToInt32(param);
        }

        LoadPrefab("DlgAddToBlackList", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        //这样写只是避免大改1.0的prafab 
        GameObject[] objs = m_Dlg.relatedGameObject;
        // Array slots are positional: 0 is the input field and 1 is the pop window to animate.
        _inputField = objs[0].GetComponent<UIInputField>();
        GameObject popWindow = objs[1];

        SetEvent(UIWidgetType.BtnClick, UIBtnName.Close, OnCancelBtnClick);
        SetEvent(UIWidgetType.BtnClick, UIBtnName.TopClose, OnCancelBtnClick);
        SetEvent(UIWidgetType.BtnClick, UIBtnName.ConfirmBn, OnAddToBlackBtnClick);
        SetEvent(UIWidgetType.InputField_EndEdit, UIBtnName.BindInputField, OnInputFieldEndEdit);
        SetEvent(UIWidgetType.ValueChange, UIBtnName.BindInputField, OnInputValueChange);
        SetEvent(UIWidgetType.EndEdit, UIBtnName.BindInputField, OnInputEndEdit);
        AddInputNameClickEvent();

        //弹窗动画
        popWindow.transform.localScale = Vector3.zero;
        // The pop window starts at scale zero and grows to full size over 0.3 seconds, with
        // OutBack overshooting slightly before settling.
        popWindow.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
    }

    void OnInputValueChange(int a, object b)
    {
        _inputText = _inputField.text;
        Debugger.Log("OnInputValueChange:" + _inputText);
    }

    void OnInputEndEdit(int a, object b)
    {
        _inputText = _inputField.text;
        Debugger.Log("OnInputEndEdit:" + _inputText);
    }

    void OnInputFieldEndEdit(int a, object b)
    {
    }

    private void AddInputNameClickEvent()
    {
        // Adds a PointerClick entry to an EventTrigger on the input field, creating the trigger
        // component if it is absent.
        var eventTrigger = DlgExtention.GetOrAddComponent<EventTrigger>(_inputField.gameObject);
        UnityEngine.Events.UnityAction<BaseEventData> upAction = new UnityEngine.Events.UnityAction<BaseEventData>(OnInputFieldClicked);
        EventTrigger.Entry entery = new EventTrigger.Entry() { eventID = EventTriggerType.PointerClick };
        entery.callback.AddListener(upAction);
        eventTrigger.triggers.Add(entery);
    }

    void OnInputFieldClicked(BaseEventData data)
    {
    }

    private void OnCancelBtnClick(int a, object b)
    {
        Close();
    }

    private void OnAddToBlackBtnClick(int a, object b)
    {
        // Null or empty cached text stops here with a message and sends no request.
        if (string.IsNullOrEmpty(_inputText))
        {
            DlgWkMessage._ins.Open(null, null, "输入为空");
            return;
        }

        //检验输入的是不是全是数字

        bool isNumeric = int.TryParse(_inputText, out int result);
        // int.TryParse rejects text such as "12a" and values beyond int range such as
        // "99999999999", and both of these show the number prompt. A signed value such as "-5"
        // still parses and is sent.
        if (isNumeric)
        {
            Singleton<WolfKill.DeluxeRoomMod>.Inst.AddBlackUid(result, _roomId);
        }
        else
        {
            DlgWkMessage._ins.Open(null, null, "请输入数字");
        }
    }

}
