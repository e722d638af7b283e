/*
 * Full-screen image pager. The caller passes an ImageListData. OnShow clones a template page per
 * image into PageMgr, applies any preloaded sprite, starts HttpLoad.LoadGif for images marked
 * NeedLoad, and sets the aspect ratio from known sizes. It then jumps to DefaultIndex and shows a
 * "current/total" label, which page-change events keep updated. Closing pops the dialog name from
 * the shared UI stack.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CurPic is shown immediately if set. NeedLoad additionally loads Url into the same image. A Width
/// or Height of 0 leaves the aspect ratio unchanged.
/// </summary>
public class ImageData
{
    public string Url;
    public int Width;
    public int Height;
    public Sprite CurPic;
    public bool NeedLoad;
}

public class ImageListData
{
    public List<ImageData> ImageList;
    /// <summary>
    /// Zero-based index of the page shown first.
    /// </summary>
    public int DefaultIndex;

    public ImageListData()
    {
        ImageList = new List<ImageData>();
    }
}

public class DlgShowImageList : DlgBase
{
    public static DlgShowImageList _ins = new DlgShowImageList();

    private string _imgUrl;
    private Vector2 rootV2;
    private ImageListData _showImageData;

    private UIText label;
    private RectTransform PageContainer;
    private UIItem PageItem;
    private PageMgr PageManager;
    private List<UIItem> PageList;

    public override void Open(Action closeF, Transform trs, object param)
    {
        base.LoadPrefab("DlgShowImageList", closeF, trs);
        // A null param leaves the data from the previous Open in place.
        if (param != null)
        {
            _showImageData = param as ImageListData;
        }

        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        // relatedGameObject order: 0 label, 1 page container, 2 page template, 3 PageMgr.
        var relatedGo = m_Dlg.relatedGameObject;
        // 图片索引下标 已看/全部
        label = relatedGo[0].GetComponent<UIText>();
        PageContainer = relatedGo[1].transform.rectTransform();
        PageItem = relatedGo[2].GetComponent<UIItem>();
        PageManager = relatedGo[3].GetComponent<PageMgr>();
        PageList = new List<UIItem>();
        // The automatic back click and the close button both use the same close handler.
        SetEvent(EventTypeHall.CLICK_EVENT, UI_EVENT_ID.AUTO_BACK_CLICK, OnCloseButtonClick);
        SetEvent(EventTypeHall.CLICK_EVENT, UI_EVENT_ID.CLOSE_BUTTON_CLICK, OnCloseButtonClick);
        SetEvent((int)GM_Hall.EventID.PAGEMESSAGE, (int)GM_Hall.EventValue.PAGECHANGE, OnPageChange);
    }

    void OnPageChange(int a, object b)
    {
        object[] values = b as object[];
        // The first payload element is the zero-based page. Page 2 of 5 images shows "3/5".
        int valueInt = (int)values[0];
        label.text = string.Format("{0}/{1}", valueInt + 1, _showImageData.ImageList.Count);
    }

    public override void OnShow()
    {
        base.OnShow();
        for (int i = 0; i < _showImageData.ImageList.Count; i++)
        {
            // Each clone is placed beside the template and activated. The template itself stays as
            // it is.
            GameObject time = GameObject.Instantiate(PageItem.gameObject, PageItem.transform.parent);
            time.SetActive(true);
            UIItem item = time.GetComponent<UIItem>();
            PageList.Add(item);
            // The index stored on PageChild, the one passed to AddChild and the ImageList position
            // are the same value.
            time.GetComponent<PageChild>().mIndex = i;
            PageManager.AddChild(i, time.transform);

            UIImage uiPic = item.relatedGameObject[0].GetComponent<UIImage>();
            if (_showImageData.ImageList[i].CurPic != null)
            {
                uiPic.sprite = _showImageData.ImageList[i].CurPic;
            }

            if (_showImageData.ImageList[i].NeedLoad)
            {
                HttpLoad.inst.LoadGif(_showImageData.ImageList[i].Url, uiPic);
            }

            if (_showImageData.ImageList[i].Width != 0 && _showImageData.ImageList[i].Height != 0)
            {
                // A 1080×1920 image gives an aspect ratio of 0.5625.
                item.relatedGameObject[0].GetComponent<AspectRatioFitter>().aspectRatio =
                    (1.0f * _showImageData.ImageList[i].Width) / _showImageData.ImageList[i].Height;
            }
        }

        // Jumps to the starting page before the label is written, so both show the same index.
        PageManager.Page2Index(_showImageData.DefaultIndex, true);
        label.text = string.Format("{0}/{1}", _showImageData.DefaultIndex + 1, _showImageData.ImageList.Count);
    }

    private void OnCloseButtonClick(int a, object b)
    {
        Close();
        // Pops only when this dialog's name is on top, so a stack topped by another dialog is left
        // alone. TopUIName is refreshed only when entries remain.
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
        if (DlgBase.TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }
}
