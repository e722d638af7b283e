/*
 * Shows a list of pending applications and lets the user agree to or decline each one, taking its
 * list from DlgAuctionRoom._ins.applyListInfo in an auction room and from
 * TW_RoomMod.Inst.m_ApplyList otherwise. OnInit caches the prefab references, wires the buttons,
 * builds the list and slides the panel up into view. OnShow and OnHide add and remove the
 * listeners that rebuild the list whenever it changes. Each rebuild clears the container first and
 * closes the dialog once the list is empty. The close button slides the panel back down and closes
 * the dialog only when that tween ends.
 */
using DG.Tweening;
using IxsaRa;
using System;
using UnityEngine;
using UnityEngine.UI;
public class DlgManagetWheat : DlgBase
{
    /// <summary>
    /// Single shared instance, created when the class is first loaded.
    /// </summary>
    public static DlgManagetWheat _ins = new DlgManagetWheat();

    private GameObject _selectLayout;

    private UnityEngine.Transform Center;

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgManagetWheat", closeF, trs, "");
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        // The prefab must keep this order in relatedGameObject: index 0 is the row template, 1 is
        // the container that holds the rows, and 2 is the panel that gets animated.
        GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
        m_Cmp["Prefab_User"] = relatedGameObject[0];
        _selectLayout = relatedGameObject[1];
        Center = relatedGameObject[2].transform;

        // Handlers for ids 100 and 200 pass the event argument b through Convert.ToInt32, so the
        // value sent with those events must be numeric.
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 100, OnUnagreeClick);
        SetEvent(10, 200, OnAgreeClick);

        RefrenshList();

        // The panel starts at y -528 and moves to -42 over 0.25 seconds; OnCloseButtonClick runs
        // the same move in reverse.
        Center.localPosition = new UnityEngine.Vector3(0, -528, 0);
        Center.DOLocalMoveY(-42, 0.25f).SetEase(Ease.InBack);
    }

    private void RefrenshList()
    {
        // Both branches do the same work and differ only in which list they read.
        if (TW_RoomMod.Inst.IsAuctionRoom())
        {
            // An empty list closes the dialog, so a refresh that removes the last application also
            // dismisses the panel.
            if (DlgAuctionRoom._ins.applyListInfo.Count == 0)
            {
                Close();
            }
            else
            {
                // Every refresh rebuilds all rows from scratch; a list of 3 entries gives 3 new
                // rows, and each row gets its index 0, 1 or 2 through SetItem.
                Utils.ClearChild(_selectLayout.transform);
                for (int i = 0; i < DlgAuctionRoom._ins.applyListInfo.Count; i++)
                {
                    var prefab = UnityEngine.Object.Instantiate(m_Cmp["Prefab_User"] as GameObject);
                    var item = prefab.AddComponent<WheatApplyItem>();
                    item.SetItem(i, DlgAuctionRoom._ins.applyListInfo[i]);
                    // Setting transform.parent keeps the world scale, so localScale is reset to
                    // one afterwards to make the row match the container.
                    prefab.transform.parent = _selectLayout.transform;
                    prefab.transform.localScale = UnityEngine.Vector3.one;
                }
                // Rebuilds the layout right away so the container has its correct size in the same
                // frame.
                LayoutRebuilder.ForceRebuildLayoutImmediate(_selectLayout.GetComponent<RectTransform>());
            }
        }
        else
        {
            if (TW_RoomMod.Inst.m_ApplyList.Count == 0)
            {
                Close();
            }
            else
            {
                Utils.ClearChild(_selectLayout.transform);
                for (int i = 0; i < TW_RoomMod.Inst.m_ApplyList.Count; i++)
                {
                    var prefab = UnityEngine.Object.Instantiate(m_Cmp["Prefab_User"] as GameObject);
                    var item = prefab.AddComponent<WheatApplyItem>();
                    item.SetItem(i, TW_RoomMod.Inst.m_ApplyList[i]);
                    prefab.transform.parent = _selectLayout.transform;
                    prefab.transform.localScale = UnityEngine.Vector3.one;
                }
                LayoutRebuilder.ForceRebuildLayoutImmediate(_selectLayout.GetComponent<RectTransform>());
            }

        }
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Uses the same event name and handler that OnShow registers.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshWheatApplyList", new EventFunction(SetApplyWheatListInfo));

        if (TW_RoomMod.Inst.IsAuctionRoom())
        {
            // Removes the network listener for message 34, which OnShow adds only in an auction
            // room.
            AMessageProcess.DelMessageListenerNet(34, SetApplyWheatListInfo);
        }
    }

    public override void OnShow()
    {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshWheatApplyList", new EventFunction(SetApplyWheatListInfo));

        if (TW_RoomMod.Inst.IsAuctionRoom())
        {
            AMessageProcess.AddMessageListenerNet(34, SetApplyWheatListInfo);
        }
    }

    /// <summary>
    /// Takes an object parameter so it can serve both as the local event callback and as the
    /// network message callback; the payload is ignored and the whole list is rebuilt.
    /// </summary>
    void SetApplyWheatListInfo(object b = null)
    {
        RefrenshList();
    }

    void OnUnagreeClick(int a, object b)
    {
        if (TW_RoomMod.Inst.IsAuctionRoom())
        {
            TW_RoomMod.Inst.UnAgreeWheatInAuctionRoom(Convert.ToInt32(b));
        }
        else
        {
            TW_RoomMod.Inst.UnAgreeWheat(Convert.ToInt32(b));
        }
    }

    /// <summary>
    /// Agreeing calls AgreeWheat and then the matching decline call with the same id; the second
    /// argument to AgreeWheat is 0 in an auction room and 3 otherwise.
    /// </summary>
    void OnAgreeClick(int a, object b)
    {
        if (TW_RoomMod.Inst.IsAuctionRoom())
        {
            TW_RoomMod.Inst.AgreeWheat(Convert.ToInt32(b), 0);
            TW_RoomMod.Inst.UnAgreeWheatInAuctionRoom(Convert.ToInt32(b));
        }
        else
        {
            TW_RoomMod.Inst.AgreeWheat(Convert.ToInt32(b), 3);
            TW_RoomMod.Inst.UnAgreeWheat(Convert.ToInt32(b));
        }
    }

    private void OnCloseButtonClick(int a, object b)
    {
        // Close runs as a sequence callback after the slide-out tween, so the dialog is not closed
        // while the panel is still moving.
        DOTween.Sequence().Append(Center.DOLocalMoveY(-528, 0.25f).SetEase(Ease.OutBack)).AppendCallback(() => Close()).Play();
    }
}
