/*
 * An in-room drawer that slides in with one item per DrawerInfo entry and hides itself after 3
 * seconds. SetData rebuilds the items and starts the countdown. SetHide slides the drawer out and
 * then calls the stored callback. The single timer handle is removed before it is replaced, and
 * again when the drawer hides or is disabled.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using WolfKill;

public class Drawer_InRoom : MonoBehaviour
{
    public UIImage arraw;
    public Transform root_drawer;
    public Transform root_content;
    public Drawer_InRoomItem drawerItem;
    public Action hideCallback;
    private GmTimer mNetCheckTm;

    /// <summary>
    /// Keyed by item type, so UpdateDrawerItemPoint can reach a single item.
    /// </summary>
    private Dictionary<EDrawerItemType, Drawer_InRoomItem> items = new Dictionary<EDrawerItemType, Drawer_InRoomItem>();
    
    /// <summary>
    /// Local X positions: the drawer is shown at x_left and hidden at x_right.
    /// </summary>
    private float x_left  = 94;
    private float x_right = 1500;

    /// <summary>
    /// Keys come from a Dictionary, so items.Add cannot hit a duplicate. The slide-in runs only
    /// when InGameDrawShow is false. The 3-second auto-hide starts either way.
    /// </summary>
    public void SetData(Dictionary<EDrawerItemType, DrawerInfo> info, Action callback)
    {
        items.Clear();
        CommonUIUtils.DestroyChild(root_content);
        hideCallback = callback;
        foreach (KeyValuePair<EDrawerItemType, DrawerInfo> kv in info)
        {
            Drawer_InRoomItem item = Instantiate(drawerItem, root_content);
            item.gameObject.SetActive(true);
            item.SetData(kv.Value);
            items.Add(kv.Key, item);
        }
        CommonUIUtils.ForceRebuildLayoutImmediate(root_content);
        if (!IxsaRa.Singleton<DrawerAndGiftPackMod>.Inst.InGameDrawShow)
        {
            root_drawer.transform.GetComponent<RectTransform>().DOLocalMoveX(x_left, 0.4f).onComplete = () =>
            {
             
            };
        }
        SetTimerClose();
    }

    /// <summary>
    /// Any running countdown is removed first, so calling this again restarts the 3 seconds instead
    /// of adding a second timer.
    /// </summary>
    public void SetTimerClose()
    {
        if (mNetCheckTm != null)
        {
            TimerManager.Instance.RemoveTimer(mNetCheckTm);
            mNetCheckTm = null;
        }
        mNetCheckTm = TimerManager.Instance.CreateTimer(TimerType.CountDown, false, 3, SetHide);
    }

    /// <summary>
    /// Can be called by the timer or directly. The callback runs only after the 0.4s slide-out
    /// finishes.
    /// </summary>
    public void SetHide()
    {
        if (mNetCheckTm != null)
        {
            TimerManager.Instance.RemoveTimer(mNetCheckTm);
            mNetCheckTm = null;
        }
        root_drawer.transform.GetComponent<RectTransform>().DOLocalMoveX(x_right, 0.4f).onComplete = () =>
        {
            hideCallback?.Invoke();
        };
    }

    /// <summary>
    /// Does nothing if the type was not part of the last SetData.
    /// </summary>
    public void UpdateDrawerItemPoint(EDrawerItemType type, bool isShow)
    {
        foreach (KeyValuePair<EDrawerItemType, Drawer_InRoomItem> kv in items)
        {
            if (kv.Key == type)
            {
                kv.Value.UpdatePoint(isShow);
                break;
            }
        }
    }
    
    /// <summary>
    /// Removing the timer here stops SetHide from firing while the drawer is disabled.
    /// </summary>
    private void OnDisable()
    {
        if (mNetCheckTm != null)
        {
            TimerManager.Instance.RemoveTimer(mNetCheckTm);
            mNetCheckTm = null;
        }
    }
}
