/*
 * Runs a confession-wall dialog that pages confession entries into a scrolling list. Opening the
 * dialog pushes its name onto the shared UI name stack, and closing it pops that name. Showing the
 * dialog reloads page 1, and list events either reload page 1 or fetch the next page. Each
 * response replaces or extends the cached entries, then tells the list how many rows exist and
 * whether more pages remain. Row events fill each row from the cached entry with the same index. A
 * dropdown helper wraps a row's transform, button and text in a dictionary that its setters read
 * back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Selrevio;
using IxsaRa;
using GameCode.Scripts.Manager;

public class DlgConfessionWall : DlgBase
{
    UIImage bgImage;

    public override void Open(Action closeF, Transform trs, object param)
    {
        DlgChatRoom._ins.CloseGiftAni();

        this.LoadPrefab("DlgConfessionWall", closeF, trs);
        // TopUIName mirrors the stack top, and the back-button handler checks it before closing.
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }
    public static DlgConfessionWall _ins = new DlgConfessionWall();

    private List<ConfessionData> data = new();
    /// <summary>
    /// This index starts at 1. ReloadPage resets it to 1, and each load-more request increments it.
    /// </summary>
    private int pageIndex = 1;
    private UIUpdateableScrollingList _scrollingList;
    public override void OnInit(GameObject Go)
    {
        var arr = m_Dlg.relatedGameObject;
        bgImage = arr[0].GetComponent<UIImage>();
        _scrollingList = arr[1].GetComponent<UIUpdateableScrollingList>();

        SetEvent(UIButton2.ListenerEvent.OnClick, -1, OnCloseButtonClick);
        // Item load and pull-to-top both go to ReloadPage, so either one restarts from page 1.
        SetEvent(UIList.ListenerEvent.OnLoadItem, 301, ReloadPage);
        SetEvent(UIList.ListenerEvent.OnWillChangeItem, 301, OnItemInit);
        SetEvent(UIList.ListenerEvent.onLoadMore, 301, OnPageLoadMore);
        SetEvent(UIList.ListenerEvent.onTopReload, 301, ReloadPage);
        // This local shadows the data field and is used only for the room cover image.
        var data = TW_RoomMod.Inst.RoomInfo;
        HttpLoad.inst.LoadGif(data.ImgCoverApp, bgImage, () =>
        {
            bgImage.color = Color.white;
        },false);
    }

    private void OnCloseButtonClick(int arg1, object arg2)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnShowLoveTreeWebView");

        Close();
        // The stack is popped only when this dialog is on top, so a close that happens out of
        // order leaves the stack untouched.
        if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
        {
            DlgBase.UINameStack.Pop();
            if (DlgBase.UINameStack.Count > 0)
            {
                DlgBase.TopUIName = DlgBase.UINameStack.Peek();
            }
        }
    }

    public override void NativeBackBtnEvent(object b)
    {
        // The back button is ignored unless this dialog is the topmost UI.
        if (DlgBase.TopUIName == this.mz_Name)
        {
            this.OnCloseButtonClick(0, null);
        }
    }


    private void OnPageLoadMore(int arg1, object arg2)
    {
        pageIndex++;
        LoadPage();
    }

    private void OnItemInit(int a, object b)
    {
        // The payload is an object array holding the row index and then the row Transform. An
        // index past the cached entries leaves the row unchanged.
        var arr = b as object[];
        var index = (int)arr[0];
        var item = (Transform)arr[1];
        ConfessionData uData = null;
        if (index < data.Count)
        {
            uData = data[index];
        }
        if (uData == null)
        {
            return;
        }
        this.SetItem(index, item, uData);
    }

    private void SetItem(int a, Transform tr, ConfessionData item)
    {

        var uitem = tr.GetComponent<UIItem>();
        if (uitem == null)
        {
            return;
        }
        tr.gameObject.SetActive(true);

        var normalItems = new List<GameObject>()
        {
            uitem.relatedGameObject[0].GetComponent<UIItem>().relatedGameObject[0],
            uitem.relatedGameObject[0].GetComponent<UIItem>().relatedGameObject[1],
            uitem.relatedGameObject[0].GetComponent<UIItem>().relatedGameObject[2],
            uitem.relatedGameObject[0].GetComponent<UIItem>().relatedGameObject[3],
            uitem.relatedGameObject[0].GetComponent<UIItem>().relatedGameObject[4]
        };

        var hotItems = new List<GameObject>()
        {
            uitem.relatedGameObject[1].GetComponent<UIItem>().relatedGameObject[0],
            uitem.relatedGameObject[1].GetComponent<UIItem>().relatedGameObject[1],
            uitem.relatedGameObject[1].GetComponent<UIItem>().relatedGameObject[2],
            uitem.relatedGameObject[1].GetComponent<UIItem>().relatedGameObject[3],
            uitem.relatedGameObject[1].GetComponent<UIItem>().relatedGameObject[4]
        };

        // The row index modulo five picks one of five style variants, and both the normal and hot
        // groups show that same variant. For example, row 7 gives 7 % 5 = 2, which shows the third
        // object in each group.
        var index = a % normalItems.Count;
        for (var i = 0; i < normalItems.Count; i++)
        {
            normalItems[i].SetActive(index == i);
        }
        for (var i = 0; i < hotItems.Count; i++)
        {
            hotItems[i].SetActive(index == i);
        }
        
        // Nonzero Top and ConfessionGlobal flags each show their own marker object.
        uitem.relatedGameObject[2].SetActive(item.Top != 0);
        uitem.relatedGameObject[3].SetActive(item.ConfessionGlobal != 0);
        UIImage headLeft = uitem.relatedGameObject[4].GetComponent<UIImage>();
        HttpLoad.inst.LoadGif(item.ByAvatar, headLeft, () =>
        {
            // The avatar's parent frame image is enabled only after the avatar finishes loading.
            headLeft.rectTransform.parent.GetComponent<UIImage>().enabled = true;
        }, false);
        
        uitem.relatedGameObject[5].GetComponent<UIText>().text = item.ByName;

        UIImage headRight = uitem.relatedGameObject[6].GetComponent<UIImage>();
        HttpLoad.inst.LoadGif(item.ToAvatar, headRight, () =>
        {
            headRight.rectTransform.parent.GetComponent<UIImage>().enabled = true;
        }, false);
        uitem.relatedGameObject[7].GetComponent<UIText>().text = item.ToName;

        uitem.relatedGameObject[8].GetComponent<UIText>().text = item.StartTime + "-" + item.EndTime;
        uitem.relatedGameObject[9].GetComponent<UIText>().text = item.Content;
    }

    public override void OnShow()
    {
        base.OnShow();
        ReloadPage();
    }

    private void ReloadPage(int arg1, object arg2)
    {
        this.ReloadPage();
    }

    private void ReloadPage()
    {
        pageIndex = 1;
        LoadPage();
    }

    private void LoadPage()
    {
        _scrollingList.UpdateLoadingState(true);
        // The captured page number drops stale replies. For example, if load-more moves to page 3
        // and a reload then resets to page 1, the page-3 reply sees 3 != 1 and is ignored.
        var requestPage = pageIndex;
        TW_RoomMod.Inst.GetConfessionList(pageIndex, (res, dt) =>
        {
            if (requestPage != pageIndex)
            {
                return;
            }
            if (res)
            {
                if (pageIndex == 1)
                {
                    // Page 1 replaces the whole cache, and later pages append to it.
                    data = dt;
                }
                else
                {
                    data.AddRange(dt);
                }
            }
            // More pages are assumed only when exactly 10 entries return. A failed request reports
            // no next page and a count of 0.
            var haveNext = res ? dt.Count == 10 : false;
            if (pageIndex == 1)
            {
                // Page 1 resets the list contents, while later pages only extend them.
                _scrollingList.ResetContentInViewList(res, res ? data.Count : 0, haveNext);
            }
            else
            {
                _scrollingList.UpdatePage(res, res ? data.Count : 0, haveNext);
            }
        });
    }
}



/// <summary>
/// Make must build the dictionary first, because SetItem and SetCurrent look up its "Name" and
/// "btn" keys.
/// </summary>
public class DropDownTeamTypeItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        return new Dictionary<string, object>()
        {
            { "trs", tr },
            { "btn", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIButton>()},
            { "Name", tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<Text>() },
        };
    }
    public static void SetItem(Dictionary<string, object> aItem, DropdpwnData data)
    {
        Tp<Text>.Get(aItem["Name"]).text = data.title;
        Tp<UIButton>.Get(aItem["btn"]).value = data.value;
    }
    public static void SetCurrent(Dictionary<string, object> aItem, bool isShow)
    {
        // The current entry's text is fully opaque, and every other entry is drawn at 0.2 alpha.
        Tp<Text>.Get(aItem["Name"]).color = isShow ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 0.2f);
    }
}
