/*
 * Shows a pageable, pinch-zoomable gallery of the images in an ImageListData passed to Open.
 * OnShow makes one copy of the page template for each image. It fills each copy from a cached
 * sprite or a network load and sets its aspect ratio. It then moves the pager to the default index
 * and subscribes to the global touch events, and OnHide removes those subscriptions. Pinch events
 * scale only the current page's content, which is looked up in PageList by the pager's curIndex,
 * so PageList order must match ImageList order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

public class DlgShowImageNew : DlgBase
{
    public static DlgShowImageNew _ins = new DlgShowImageNew();
    private string _imgUrl;
    private Vector2 rootV2;

    private ImageListData _showImageData;

    /// <summary>
    /// Per-axis zoom bounds that OnScale clamps to: a scale of 2.5 times a pinch of 1.5 gives 3.75,
    /// which is stored as 3.
    /// </summary>
    private float minScale = 0.4f;
    private float maxScale = 3f;
    
    /// <summary>
    /// Holds one scroll view per image, in ImageList order, and is indexed by the pager's curIndex.
    /// The capacity of 6 only sizes the list at first; it grows as needed.
    /// </summary>
    private List<UIScrollView> PageList = new List<UIScrollView>(6);


    private UIText label;
    private RectTransform Content;
    private UIItem PageItem;
    private AutoScrollView scrollView;
    /// <summary>
    /// Used as t in Vector2.Lerp, which clamps t to 1, so ToNormalScale reaches scale one on its
    /// first pass.
    /// </summary>
    private readonly float springSpeed = 5f;
    
    /// <summary>
    /// The param must be an ImageListData; any other type leaves _showImageData null through the as
    /// cast. The name is pushed so that closing and the back button can tell whether this dialog is
    /// on top.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgShowImageNew", closeF, trs, "");
        if (param != null)
        {
            _showImageData = param as ImageListData;
        }

        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    /// <summary>
    /// Reads the label, content, page template and pager from the prefab's related objects by fixed
    /// position, so the prefab order must match. Both SetEvent bindings close the dialog.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        var baseGos = m_Dlg.relatedGameObject;
        this.label = baseGos[0].GetComponent<UIText>();
        this.Content = baseGos[1].transform.rectTransform();
        this.PageItem = baseGos[2].GetComponent<UIItem>();
        this.scrollView = baseGos[3].GetComponent<AutoScrollView>();
        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 100, OnCloseButtonClick);
        scrollView.onPageChangeBefore += OnPageChangeBefore;
        scrollView.onPageChangeEnd += OnPageChangedEnd;
    }

    /// <summary>
    /// Sets the counter as a page change starts, counting from 1: target index 0 out of 5 images
    /// shows 1/5.
    /// </summary>
    private void OnPageChangeBefore(int targetIndex)
    {
        label.text = $"{targetIndex + 1}/{_showImageData.ImageList.Count}";
    }

    /// <summary>
    /// Runs after a page change settles. lastIndex -1 means there was no earlier page, so nothing
    /// is reset. The page left behind returns to scale one with vertical scrolling off.
    /// </summary>
    private void OnPageChangedEnd(int lastIndex, int curIndex)
    {
        if (lastIndex != curIndex && lastIndex != -1)
        {
            // 复位对应的Content缩放
            PageList[lastIndex].content.localScale = Vector2.one;
            PageList[lastIndex].vertical = false;
            RefreshAspectRatio(PageList[lastIndex].content.GetComponent<AspectRatioFitter>());
        }
    }

    /// <summary>
    /// Toggling enabled makes the fitter apply its ratio to the content's size again.
    /// </summary>
    private void RefreshAspectRatio(AspectRatioFitter aspectRatioFitter)
    {
        aspectRatioFitter.enabled = false;
        aspectRatioFitter.enabled = true;
    }

    public override void OnShow()
    {
        base.OnShow();
        PageList.Clear();
        for (int i = 0; i < _showImageData.ImageList.Count; i++)
        {
            var info = _showImageData.ImageList[i];
            // Each image gets its own activated copy of the template, placed under the template's
            // parent.
            var gameObject = UnityEngine.Object.Instantiate(PageItem.gameObject, PageItem.transform.parent);
            gameObject.SetActive(true);
            var scrollView = gameObject.GetComponent<UIScrollView>();
            PageList.Add(scrollView);
            var showImage = scrollView.content.GetComponent<UIImage>();
            var aspectRatioFitter = scrollView.content.GetComponent<AspectRatioFitter>();
            //先显示自己已经有的占位符
            if (info.CurPic != null)
            {
                showImage.sprite = info.CurPic;
            }

            //网络大图处理
            if (info.NeedLoad)
            {
                // Network images are handed to HttpLoad together with the target UIImage, on top
                // of the placeholder set above.
                HttpLoad.inst.LoadGif(info.Url, showImage);
            }

            // A zero width or height would give a zero or undefined ratio, so in that case the
            // fitter keeps its prefab ratio. For example, 1080 by 1920 gives 0.5625.
            if (info.Width != 0 && info.Height != 0)
            {
                aspectRatioFitter.aspectRatio = 1f * info.Width / info.Height;
            }
        }
        // The pager is refreshed only after all pages exist, and then it moves to DefaultIndex.
        scrollView.Refresh();
        scrollView.ToIndex(_showImageData.DefaultIndex, true);

        // Touch events arrive through the shared event manager, keyed by the TouchBehaviour names;
        // OnHide removes each of the five.
        LE_Single<LE_Event_Mgr>.Get().AddEvent(TouchBehaviour.OnBeginScale.ToString(),
            new EventFunction(OnBeginScale));
        LE_Single<LE_Event_Mgr>.Get().AddEvent(TouchBehaviour.OnScale.ToString(), new EventFunction(OnScale));
        LE_Single<LE_Event_Mgr>.Get().AddEvent(TouchBehaviour.OnEndScale.ToString(),
            new EventFunction(OnEndScale));
        LE_Single<LE_Event_Mgr>.Get().AddEvent(TouchBehaviour.OnClick.ToString(), new EventFunction(OnClickItem));
        LE_Single<LE_Event_Mgr>.Get()
            .AddEvent(TouchBehaviour.OnDragEnd.ToString(), new EventFunction(OnTouchDragEnd));
    }   

    /// <summary>
    /// Removes the handlers added in OnShow so that a hidden dialog no longer reacts to touches.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent(TouchBehaviour.OnBeginScale.ToString(),
            new EventFunction(OnBeginScale));
        LE_Single<LE_Event_Mgr>.Get().DelEvent(TouchBehaviour.OnScale.ToString(), new EventFunction(OnScale));
        LE_Single<LE_Event_Mgr>.Get().DelEvent(TouchBehaviour.OnEndScale.ToString(),
            new EventFunction(OnEndScale));
        LE_Single<LE_Event_Mgr>.Get().DelEvent(TouchBehaviour.OnClick.ToString(), new EventFunction(OnClickItem));
        LE_Single<LE_Event_Mgr>.Get()
            .DelEvent(TouchBehaviour.OnDragEnd.ToString(), new EventFunction(OnTouchDragEnd));
    }
    
    /// <summary>
    /// Pops the name stack only when this dialog's name is on top, so another dialog's entry is
    /// never removed. If the stack becomes empty, TopUIName keeps its old value.
    /// </summary>
    private void OnCloseButtonClick(int a, object b)
    {
        Close();
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    /// <summary>
    /// The hardware back button closes the dialog only when it is the topmost UI.
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }

    /// <summary>
    /// Stops the pager and the current page from scrolling during a pinch, so the gesture only
    /// zooms.
    /// </summary>
    protected void OnBeginScale(object obj)
    {
        scrollView.enabled = false;
        PageList[scrollView.curIndex].enabled = false;
    }

    /// <summary>
    /// obj is the pinch factor as a float. It multiplies the current page's scale, and each axis is
    /// then clamped to the range minScale to maxScale.
    /// </summary>
    protected void OnScale(object obj)
    {
        var scale = (float)obj;
        var newScale = PageList[scrollView.curIndex].content.transform.localScale * scale;
        newScale.x = Math.Clamp(newScale.x, minScale, maxScale);
        newScale.y = Math.Clamp(newScale.y, minScale, maxScale);
        PageList[scrollView.curIndex].content.transform.localScale = newScale;
    }

    /// <summary>
    /// Restores scrolling after a pinch. Vertical scrolling is allowed only when the scaled content
    /// is taller than the viewport: content 800 high at scale 1.5 becomes 1200, which is above a
    /// 1000 viewport.
    /// </summary>
    protected void OnEndScale(object obj)
    {
        scrollView.enabled = true;
        var curPage = PageList[scrollView.curIndex];
        curPage.enabled = true;
        var contentHeight = curPage.content.rect.height * curPage.content.transform.localScale.y;
        var viewHeight = curPage.viewport.rect.height;
        curPage.vertical = contentHeight > viewHeight;
        RefreshAspectRatio(curPage.content.GetComponent<AspectRatioFitter>());
        var transform = PageList[scrollView.curIndex].content;
        // A page zoomed out below scale one springs back to full size.
        if (transform.transform.localScale.x < 1)
        {
            m_Dlg.StartCoroutine(ToNormalScale(transform));
        }

        scrollView.AutoToIndex();
    }

    protected void OnClickItem(object obj)
    {
        OnCloseButtonClick(0, null);
    }

    /// <summary>
    /// obj is an object array whose second item is an int direction; it is added to the current
    /// index to pick the next page.
    /// </summary>
    protected void OnTouchDragEnd(object obj)
    {
        var dir = (int)((object[])obj)[1];
        scrollView.ToIndex(scrollView.curIndex + dir, false);
    }
    
    /// <summary>
    /// Moves the scale toward one once per frame until it is within 0.1 of one.
    /// </summary>
    private IEnumerator ToNormalScale(Transform trans)
    {
        while (Vector2.Distance(trans.localScale, Vector2.one)>0.1f)
        {
            trans.localScale = Vector2.Lerp(trans.localScale, Vector2.one, springSpeed);
            yield return new WaitForEndOfFrame();
        }
    }
}
