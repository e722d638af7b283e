/*
 * Lets the user type a new pet name and submit it, showing the rename price from the
 * GetPetInfoResponse passed to Open. Confirming checks that a name was typed, asks TW_PetMod for a
 * free rename when nameEdited is 0 or a paid one otherwise, then closes. Besides the button and
 * end-edit handlers, a pointer-click entry is attached to the input field through an EventTrigger.
 */
using System;
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;
using UnityEngine.EventSystems;

public class DlgPetRename : DlgBase
{
    public static DlgPetRename _ins = new DlgPetRename();
    
    private GetPetInfoResponse _getPetInfoData;
    private UIText _renameDesc;
    private UIInputField _inputField;

    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            // A null param keeps pet info from an earlier opening.
            _getPetInfoData = param as GetPetInfoResponse;
        }
        LoadPrefab("DlgPetRename", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        var panelTrf = go.transform.rectTransform();
        // Zero offsets fit the panel's edges to its anchors.
        panelTrf.offsetMin = new Vector2(0, 0);
        panelTrf.offsetMax = new Vector2(0, 0);
        // Slots: 0 price text, 1 name input; ids 100 close, 200 end edit, 300 confirm.
        var list = m_Dlg.relatedGameObject;
        _renameDesc = list[0].GetComponent<UIText>();
        _inputField = list[1].GetComponent<UIInputField>();
        SetEvent((int)UguiMaker.EventType.UIButton, 100, OnCloseBtnClick);
        SetEvent((int)UguiMaker.EventType.InputField, 200, OnInputFieldEndEdit);
        SetEvent((int)UguiMaker.EventType.UIButton, 300, OnConfirmBtnClick);
        AddInputNameClickEvent();
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetView");
        // Without pet info there is no price to show and no nameEdited flag for confirm, so the
        // dialog closes.
        if (_getPetInfoData==null)
        {
            Close();
            return;
        }

        _renameDesc.SetText($"本次修改需花费{_getPetInfoData.renamePrice}钻");
    }
    
    private void OnInputFieldEndEdit(int a, object b)
    {
        Debugger.Log("OnInputFieldEndEdit");
        var text = _inputField.text;//宠物昵称
    }

    private void OnCloseBtnClick(int a, object b)
    {
        Close();
        if (UINameStack.Count > 0)
        {
            if (UINameStack.Peek() == mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                {
                    TopUIName = UINameStack.Peek();
                }
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName == mz_Name)
        {
            OnCloseBtnClick(0, null);
        }
    }

    private void OnConfirmBtnClick(int a, object b)
    {
        var petName = _inputField.text;//宠物昵称
        var nameEdited = _getPetInfoData.nameEdited;//是否可以免费改名
        // An empty name shows a toast and keeps the dialog open for another try.
        if (string.IsNullOrEmpty(petName))
        {
            UIHallUtils.ShowToast("请输入宠物名称");
            return;
        }
        //PetFreeRename(string name, int nameEdited) 首次免费重命名name, nameEdited传0
        if (nameEdited==0)
        {
            Singleton<TW_PetMod>.Inst.PetFreeRename(petName,nameEdited);
        }
        else
        {
            //付费改名
            Singleton<TW_PetMod>.Inst.RenameByPaid(petName,nameEdited);
        }
        // Closes as soon as the request is sent, without waiting for its result.
        OnCloseBtnClick(0, null);
    }
    
    private void AddInputNameClickEvent()
    {
        // GetOrAddComponent reuses an existing trigger, but each call still appends one more
        // PointerClick entry.
        EventTrigger trigger = _inputField.gameObject.GetOrAddComponent<EventTrigger>();
        UnityEngine.Events.UnityAction<BaseEventData> onClick = OnInputFieldClicked;
        var entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
        entry.callback.AddListener(onClick);
        trigger.triggers.Add(entry);
    }

    private void OnInputFieldClicked(BaseEventData data)
    {
    }
}
