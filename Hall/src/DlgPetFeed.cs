/*
 * Shows a pop-up list of pet feeding options, one row per entry of the GetPetFeedingPayList list
 * handed to Open, sliding the window up from below on init and back down before closing. Tapping a
 * row stores that entry and asks TW_PetMod to check the feeding currency. The PetFeeding call
 * itself happens later, when the UI_PetFeedConfirm event arrives, and uses the entry stored at tap
 * time. While the dialog is shown, UI_PetRefreshFeedList can replace the list and rebuild the
 * rows. The three event handlers are added in OnShow and removed in OnHide, and the dialog name is
 * pushed on UINameStack at open and popped once the close tween ends.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GameCode.Scripts.Manager;
using LitJson;
using IxsaRa;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class DlgPetFeed : DlgBase
{
    /// <summary>
    /// Single shared instance, so fields such as the feed list keep their values from one opening
    /// to the next.
    /// </summary>
    public static DlgPetFeed _ins = new DlgPetFeed();

    /// <summary>
    /// Rows to display, in order; each row's index in this list is stored on its button and used to
    /// find the entry again on tap.
    /// </summary>
    private List<GetPetFeedingPayList> _getPetFeedingPayLists;

    /// <summary>
    /// Resting local position of the pop-up, captured in OnInit; every slide offset is measured
    /// from it.
    /// </summary>
    private Vector2 _popWindowOriginalPos;
    private Transform _popWindowTransform;
    private Transform _foodContent;
    private GameObject _foodItem;
    private UIImage _title;
    private RectTransform _panelTrf;

    /// <summary>
    /// Entry of the row tapped last, read by RefreshConfirmFeed when the confirm event comes in.
    /// </summary>
    private GetPetFeedingPayList _currentChooseFeedItem;

    public override void Open(Action closeF, Transform trs, object param)
    {
        // A null param leaves the list from an earlier opening in place.
        if (param != null)
        {
            _getPetFeedingPayLists = param as List<GetPetFeedingPayList>;
        }
        LoadPrefab("DlgPetFeed", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject go)
    {
        // Zero offsets put the panel's edges exactly on its anchors.
        _panelTrf = go.transform.rectTransform();
        _panelTrf.offsetMin = new Vector2(0, 0);
        _panelTrf.offsetMax = new Vector2(0, 0);
        // relatedGameObject is read by position: 0 row container, 1 row template, 2 title image, 5
        // pop-up window.
        var list = m_Dlg.relatedGameObject;
        _foodContent = list[0].transform;
        _foodItem = list[1];
        _title = list[2].GetComponent<UIImage>();
        // Button id 100 closes and id 200 is the row tap, which receives the button value set when
        // rows are built.
        SetEvent((int)UguiMaker.EventType.UIButton, 100, OnCloseBtnClick);
        SetEvent((int)UguiMaker.EventType.UIButton, 200, OnFoodItemBtnClick);
        
        _popWindowTransform = list[5].transform;
        _popWindowOriginalPos = _popWindowTransform.localPosition;
        // Starts the window 1100 units below rest, then tweens it over 0.2 s to 35 units below
        // rest; with a rest y of 0 it moves from -1100 to -35.
        _popWindowTransform.rectTransform().localPosition = new Vector2(_popWindowOriginalPos.x,
            _popWindowOriginalPos.y - 1100f);
        _popWindowTransform.rectTransform().DOLocalMoveY(_popWindowOriginalPos.y-35f, 0.2f);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshPetView", RefreshPetView);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_PetRefreshFeedList", RefreshPetFeedList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_PetFeedConfirm", RefreshConfirmFeed);
        // Snaps the window back to the hidden spot 1100 units below rest.
        _popWindowTransform.localPosition = new Vector2(_popWindowOriginalPos.x, _popWindowOriginalPos.y - 1100f);
    }

    public override void OnShow()
    {
        base.OnShow();
        // This broadcast goes out before this dialog's own UI_RefreshPetView handler is added on
        // the next line.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPetView");
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshPetView", RefreshPetView);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_PetRefreshFeedList", RefreshPetFeedList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_PetFeedConfirm", RefreshConfirmFeed);
        // With no list there is nothing to show, so the dialog closes itself.
        if (_getPetFeedingPayLists == null)
        {
            Close();
            return;
        }
        if (_getPetFeedingPayLists.Count>0)
        {
            // The title image comes only from the first entry's titleIcon.
            HttpLoad.inst.LoadGif(_getPetFeedingPayLists[0].titleIcon, _title);
        }
        for (int i = 0; i < _getPetFeedingPayLists.Count; i++)
        {
            var itemData = _getPetFeedingPayLists[i];
            var foodItem = GameObject.Instantiate(_foodItem, _foodContent, false);
            foodItem.SetActive(true);
            var trfs = foodItem.GetComponent<UIItem>().relatedGameObject;
            HttpLoad.inst.LoadGif(itemData.foodIcon, trfs[0].GetComponent<UIImage>());
            // Row slots: 0 food icon, 1 vitality bonus, 2 amount and name, 3 price text, 4 shown
            // only when the price text isn't the first-time-free marker, 6 layout rebuilt so sizes
            // update at once.
            trfs[1].GetComponent<UIText>().SetText($"+{itemData.vitality}活力值");
            trfs[2].GetComponent<UIText>().SetText($"{itemData.num}{itemData.name}");
            trfs[4].SetActive(itemData.price.ToString()!="首次免费");
            trfs[3].GetComponent<UIText>().SetText(itemData.price.ToString());
            // Slot 5's button keeps the row index so OnFoodItemBtnClick can look the entry up.
            trfs[5].GetComponent<UIButton>().value = i;
            LayoutRebuilder.ForceRebuildLayoutImmediate(trfs[6].transform.rectTransform());
        }
    }

    private void RefreshView()
    {
        // Builds rows the same way as OnShow, but clears the old rows first so a new list replaces
        // them rather than adding to them.
        if (_getPetFeedingPayLists.Count>0)
        {
            HttpLoad.inst.LoadGif(_getPetFeedingPayLists[0].titleIcon, _title);
        }
        Utils.ClearChild(_foodContent);
        for (int i = 0; i < _getPetFeedingPayLists.Count; i++)
        {
            var itemData = _getPetFeedingPayLists[i];
            var foodItem = GameObject.Instantiate(_foodItem, _foodContent, false);
            foodItem.SetActive(true);
            var trfs = foodItem.GetComponent<UIItem>().relatedGameObject;
            HttpLoad.inst.LoadGif(itemData.foodIcon, trfs[0].GetComponent<UIImage>());
            trfs[1].GetComponent<UIText>().SetText($"+{itemData.vitality}活力值");
            trfs[2].GetComponent<UIText>().SetText($"{itemData.num}{itemData.name}");
            trfs[4].SetActive(itemData.price.ToString()!="首次免费");
            trfs[3].GetComponent<UIText>().SetText(itemData.price.ToString());
            trfs[5].GetComponent<UIButton>().value = i;
            LayoutRebuilder.ForceRebuildLayoutImmediate(trfs[6].transform.rectTransform());
        }
    }

    private void OnCloseBtnClick(int a, object b)
    {
        DoTweenOutAndClose();
    }

    private void OnFoodItemBtnClick(int a, object b)
    {
        // A null value means the tap carried no row index.
        if (b == null)
        {
            return;
        }
        // Turns the button value back into a list index; a value of 2 selects the third entry.
        var c = Convert.ToInt32(b);
        Debugger.Log("OnFoodItemBtnClick:"+c);
        var data = _getPetFeedingPayLists[c];
        _currentChooseFeedItem = data;
        // Passes the amount and whether this entry is the first-time-free one; feeding waits for
        // UI_PetFeedConfirm.
        Singleton<TW_PetMod>.Inst.PetCheckFeedingCurrency(data.num,data.price.ToString()=="首次免费");
    }

    private void DoTweenOutAndClose()
    {
        var transform = _popWindowTransform;
        // Slides the window to 1100 units below rest over 0.3 s and only then closes, so the exit
        // animation plays first.
        DG.Tweening.DOTween.Sequence().Append(transform.rectTransform().DOLocalMoveY(_popWindowOriginalPos.y - 1100f, 0.3f))
            .AppendCallback(() =>
            {
                Close();
                // Pops the name only when this dialog is on top, leaving other dialogs' entries
                // alone; TopUIName then follows the new top, or keeps its old value if the stack
                // is empty.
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
            }).Play();
    }

    public override void NativeBackBtnEvent(object b)
    {
        // The back button acts only when this dialog is topmost, and uses the same animated close
        // as the close button.
        if (TopUIName == mz_Name)
        {
            OnCloseBtnClick(0, null);
        }
    }

    private void RefreshPetView(object b)
    {
        // Re-zeroes the offsets on every UI_RefreshPetView broadcast, keeping the panel fitted to
        // its anchors.
        _panelTrf.offsetMin = new Vector2(0, 0);
        _panelTrf.offsetMax = new Vector2(0, 0);
    }

    private void RefreshPetFeedList(object b)
    {
        // A null payload is ignored and the current rows stay.
        if (b == null)
        {
            return;
        }

        _getPetFeedingPayLists = b as List<GetPetFeedingPayList>;
        RefreshView();
    }

    private void RefreshConfirmFeed(object b)
    {
        // Feeds with the amount of the row tapped last, passing false as the second argument.
        Singleton<TW_PetMod>.Inst.PetFeeding(_currentChooseFeedItem.num, false);
    }
}
