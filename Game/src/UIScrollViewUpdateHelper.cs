/*
 * Adds pull-to-refresh and load-more to a scroll view by watching this content's anchored position
 * each frame while the view is dragged. Pulling down further than the refresh indicator's height
 * shows that indicator, and releasing while it is shown calls OnUpdate. Pushing up past the end of
 * the content by the load-more indicator's height calls OnLoadMore once per drag. Callers hide the
 * indicators with OnUpdateFinish and OnLoadMoreFinish when their work is done.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIScrollViewUpdateHelper : MonoBehaviour
{
    bool updateable = false;
    bool loadMoreable = false;

    bool dragging = false;
    bool release = false;
    bool updateExcute = false;
    bool loadmoreExcute = false;

    public UIScrollView _scrollView;

    private RectTransform tranRect;

    private RectTransform parentTranRect;

    public UIUpdateEffectItem UpdateEffect;
    public UIUpdateEffectItem LoadMoreEffect;

    public Action OnUpdate;
    public Action OnLoadMore;

    /// <summary>
    /// Passing false clears the flag and unsubscribes only the given delegate; handlers added
    /// earlier stay subscribed.
    /// </summary>
    public void SetUpdateable(bool state, Action update)
    {
        updateable = state;

        if (updateable)
        {
            OnUpdate += update;
        }
        else
        {
            OnUpdate -= update;
        }
    }

    public void SetLoadMoreable(bool state, Action loadMore)
    {
        loadMoreable = state;

        if (loadMoreable)
        {
            OnLoadMore += loadMore;
        }
        else
        {
            OnLoadMore -= loadMore;
        }
    }

    void Start()
    {
        // This object is the scrolled content and its parent is the viewport; their heights give
        // how far the content can scroll.
        tranRect = transform.rectTransform();
        parentTranRect = transform.parent.rectTransform();

        if (_scrollView == null)
        {
            _scrollView = GetComponentInParent<UIScrollView>();
        }
        _scrollView.OnDragBegin.AddListener((v) => { dragging = true; });
        _scrollView.OnDragEnd.AddListener((v) => { dragging = false; });
    }

    void Update()
    {
        if (_scrollView == null) { return; }
        if (!(updateable ||loadMoreable)) { return; }

        if (dragging)
        {
            //UpDateDragging
            if (updateable)
            {
                // An anchored y below minus the indicator height means the content has been pulled
                // down further than the indicator is tall. State 2 is shown while pulling.
                if (tranRect.anchoredPosition.y < -UpdateEffect.rectTransform().rect.height)
                {
                    UpdateEffect.RefreshState(2);
                    UpdateEffect.gameObject.SetActive(true);
                }
                else if (tranRect.anchoredPosition.y >= 0)
                {
                    UpdateEffect.gameObject.SetActive(false);
                }
            }

            //LoadMoreDragging
            if (loadMoreable)
            {
                // When the content is taller than the viewport, the trigger lies beyond the
                // overflow. Example: content 1000, viewport 600 and indicator 80 trigger above y
                // 480 and hide the indicator below 400. Shorter content triggers once y exceeds
                // the indicator height.
                if (tranRect.rect.height - parentTranRect.rect.height > 0)
                {
                    if (tranRect.anchoredPosition.y > tranRect.rect.height - parentTranRect.rect.height + LoadMoreEffect.rectTransform().rect.height)
                    {
                        // loadmoreExcute limits OnLoadMore to one call per drag; it is cleared on
                        // release.
                        if (!loadmoreExcute)
                        {
                            LoadMoreEffect.gameObject.SetActive(true);
                            loadmoreExcute = true;
                            LoadMoreEffect.RefreshState(3);
                            OnLoadMore?.Invoke();
                        }
                    }
                    else if (tranRect.anchoredPosition.y < tranRect.rect.height - parentTranRect.rect.height)
                    {
                        LoadMoreEffect.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (tranRect.anchoredPosition.y > LoadMoreEffect.rectTransform().rect.height)
                    {
                        if (!loadmoreExcute)
                        {
                            LoadMoreEffect.gameObject.SetActive(true);
                            loadmoreExcute = true;
                            LoadMoreEffect.RefreshState(3);
                            OnLoadMore?.Invoke();
                        }
                    }
                    else if (tranRect.anchoredPosition.y < LoadMoreEffect.rectTransform().rect.height)
                    {
                        LoadMoreEffect.gameObject.SetActive(false);
                    }
                }
            }

            release = false;
        }
        else
        {
            // The release flag makes this block run once per release, on the first frame after
            // dragging stops. The refresh indicator stays active until OnUpdateFinish hides it, so
            // a later release before then calls OnUpdate again.
            if (!release)
            {
                release = true;
                if (UpdateEffect.gameObject.activeSelf)
                {
                    OnUpdate?.Invoke();
                    UpdateEffect.RefreshState(3);
                }
                loadmoreExcute = false;
            }
        }
    }


    public void OnUpdateFinish()
    {
        UpdateEffect.gameObject.SetActive(false);
    }

    public void OnLoadMoreFinish()
    {
        LoadMoreEffect.gameObject.SetActive(false);
    }
}
