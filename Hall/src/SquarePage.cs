/*
 * Shows a paged, pull-to-refresh feed of square posts in a recycled list view. Awake wires the
 * list's item callback and pull-state event, Init stores the nav id, and Open starts the first
 * Reload when no cursor is held. LoadMore requests the next page by cursor, using the recommend
 * call for nav ids -1 and -2 and the per-nav call otherwise. OnLoadCompleted either replaces or
 * appends pageData and resizes the list to match. When label details exist, row 0 is a label strip
 * and post rows shift down by one, while pull gestures past refreshDis trigger a reload or a
 * load-more and drive the top or bottom effect item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;
using DG.Tweening;
using DG.Tweening.Core;

public class SquarePage : MonoBehaviour
{
    [SerializeField]
    private LoopListView3 _loopList;

    [SerializeField]
    private UIUpdateEffectItem topEffect;

    [SerializeField]
    private UIUpdateEffectItem bottomEffect;

    [SerializeField]
    private GameObject loading;

    /// <summary>
    /// Pull distance threshold: past it a release triggers a refresh, and the in-drag effect state
    /// switches from 0 to 1.
    /// </summary>
    [SerializeField]
    private float refreshDis = 50f;

    public LoopListView3 loopList => _loopList;

    public int navId { get; private set; }

    public string pageCursor => pageData?.PageCursor;
    /// <summary>
    /// True while no page data exists, so the first LoadMore is never blocked.
    /// </summary>
    public bool isMore => pageData == null || pageData.IsMore == 1;

    // 标签数量
    protected int labelCount => pageData == null || pageData.LabelDetail == null ? 0 : pageData.LabelDetail.Count;

    protected int beanCount => pageData == null || pageData.PostInfoBeans == null ? 0 : pageData.PostInfoBeans.Count;

    /// <summary>
    /// One extra row is reserved for the label strip, e.g. 3 labels and 10 posts give 11 rows,
    /// while 0 labels and 10 posts give 10.
    /// </summary>
    protected int totalCount => labelCount > 0 ? beanCount + 1 : beanCount;

    protected SquarePostList pageData;

    private UIUpdateEffectItem currentEffect;

    private GameObject labelItemPrefab;
    private bool isLoading;

    /// <summary>
    /// Incremented per request; each callback compares its captured version, so only the newest
    /// request's response is applied, e.g. a Reload while request 5 is pending makes it 6 and the
    /// late reply for 5 is dropped.
    /// </summary>
    private int loadVersion;

    private int waitUpdateCount;

    private void Awake()
    {
        // The callback and event are registered before the list is created with zero items; rows
        // appear only after data arrives.
        loopList.AutoUpdateSize = true;
        loopList.OnRefreshStateChanged += OnRefreshStateChanged;
        loopList.InitListView(0, OnUpdateItem);
        currentEffect = null;
        // The page needs a direct child named SquareLabelItem; it is the template cloned for label
        // entries.
        labelItemPrefab = transform.Find("SquareLabelItem").gameObject;
        Utils.SafeActive(loading, false);
    }

    public SquarePage Init(int navId)
    {
        this.navId = navId;
        // Returns this so creation and Init can be chained.
        isLoading = false;
        return this;
    }

    public void Open()
    {
        // A page already holding a cursor keeps its data instead of reloading.
        if (string.IsNullOrEmpty(pageCursor))
        {
            Utils.SafeActive(loading, true);
            Reload();
        }
    }

    protected void Reload()
    {
        // Clearing pageData makes isMore true and pageCursor null, so LoadMore fetches the first
        // page and OnLoadCompleted takes the replace branch.
        pageData = null;
        isLoading = false;
        LoadMore();
    }

    protected void LoadMore()
    {
        if (!isMore || isLoading)
        {
            // 数据没更多了 或者 正在加载更多
            return;
        }

        isLoading = true;
        int version = ++loadVersion;
        switch (navId)
        {
            case -2:
            case -1:
                // Both -1 and -2 go through the recommend request with a fixed first argument of
                // 1.
                Singleton<TW_SquareMod>.Inst.SquarePostListRecom(1, pageCursor, (s, d) => { if (version == loadVersion) OnLoadCompleted(s, d); });
                break;
            default:
                Singleton<TW_SquareMod>.Inst.SquarePostList(navId, pageCursor, (s, d) => { if (version == loadVersion) OnLoadCompleted(s, d); });
                break;
        }
    }

    protected virtual void OnLoadCompleted(bool success, SquarePostList data)
    {
        Utils.SafeActive(loading, false);
        Utils.SafeActive(currentEffect, false);
        // First page replaces everything and resets the row count; if data is null, pageData stays
        // null and the list shows 0 rows.
        if (pageData == null)
        {
            pageData = data;
            loopList.ResetItemCount(totalCount);
        }
        else
        {
            // Later pages append posts, and AddItem grows the row count by the same amount so rows
            // keep matching totalCount.
            if (data != null)
            {
                // PageCursor可能等于nil
                pageData.PageCursor = data.PageCursor;
                pageData.IsMore = data.IsMore;
                if (data.PostInfoBeans != null)
                {
                    pageData.PostInfoBeans.AddRange(data.PostInfoBeans);
                    loopList.AddItem(data.PostInfoBeans.Count, false);
                }
            }
        }

        // Cleared only after the data is merged, so a new LoadMore cannot start in between.
        isLoading = false;
    }

    private void Update()
    {
        // The space key forces every visible row to rebind.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            loopList.RefreshAllShownItem();
        }
    }

    protected virtual LoopListViewItem3 OnUpdateItem(LoopListView3 loopList, int index)
    {
        // Guards against an empty feed and negative indices from the list.
        if (index < 0 || totalCount == 0)
        {
            return null;
        }

        LoopListViewItem3 item = null;
        if (labelCount > 0)
        {
            // Row 0 is the label strip; post rows are offset by one, so row 3 shows post 2.
            if (index == 0)
            {
                item = loopList.NewListViewItem("SquareLabelContainer");
                UpdateLabelItem(item, pageData.LabelDetail);
            }
            else
            {
                item = loopList.NewListViewItem("ItemActivity");
                var info = pageData.PostInfoBeans[index - 1];
                UpdateBeanItem(item, info);
            }
        }
        else
        {
            item = loopList.NewListViewItem("ItemActivity");
            var info = pageData.PostInfoBeans[index];
            UpdateBeanItem(item, info);
        }

        return item;
    }

    protected virtual void UpdateBeanItem(LoopListViewItem2 item, SquarePostInfo info)
    {
        SquarePostItemNew postItem = null;
        // On a row's first bind the post component is fetched or added, initialised once and
        // cached in UserObjectData; recycled rows reuse that cached component.
        if (item.UserObjectData == null)
        {
            postItem = item.gameObject.GetComponent<SquarePostItemNew>();
            if (postItem == null)
            {
                postItem = item.gameObject.AddComponent<SquarePostItemNew>();
            }

            postItem.Init();
            item.UserObjectData = postItem;
        }
        else
        {
            postItem = item.UserObjectData as SquarePostItemNew;
        }

        postItem.SetItem(item.ItemIndex, info);
        postItem.SetBelongPanel(SourceDlgType.DlgSquarePage);
    }

    protected virtual void UpdateLabelItem(LoopListViewItem2 item, List<LabelDetailInfo> labelInfos)
    {
        int count = labelInfos == null ? 0 : labelInfos.Count;
        // At most 4 labels are shown.
        if (count > 4)
        {
            count = 4;
        }

        int curCount = item.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform labelItem = null;
            // Existing children are reused and only missing ones are instantiated; surplus
            // children are hidden below, e.g. 6 children and 2 labels hide children 2 to 5.
            if (i < curCount)
            {
                labelItem = item.transform.GetChild(i);
            }
            else
            {
                labelItem = Instantiate(labelItemPrefab, item.transform).transform;
            }

            Utils.SafeActive(labelItem, true);
            LabelDetailInfo info = labelInfos[i];
            HttpLoad.inst.LoadGif(info.LabelPic, labelItem.Find("UIImage").GetComponent<UIImage>());
            labelItem.Find("UITextTitle").GetComponent<UIText>().text = $"#{info.LabelName}";
            labelItem.Find("UITextDesc").GetComponent<UIText>().text =
                Utils.FormateConstLengthContent(info.LabelDesc, 11);
            UIButton btn = labelItem.GetComponent<UIButton>();
            // Old listeners are removed first so recycled rows do not pile up click handlers.
            btn.RemoveListener();
            // Copied to a local so each click handler captures this label's id.
            int tempLabelId = info.LabelId;
            btn.AddListener(delegate(object[] args) { DlgSquareLabelPage._ins.Open(null, null, tempLabelId); });
        }

        if (curCount > count)
        {
            for (int i = count; i < curCount; i++)
            {
                Utils.SafeActive(item.transform.GetChild(i), false);
            }
        }
    }

    protected virtual void OnRefreshStateChanged(TouchRefreshState state, float dis)
    {
        switch (state)
        {
            // A pull-down released past the threshold shows the top effect in state 2 and reloads;
            // a shorter pull just hides the effect.
            case TouchRefreshState.PULL_DOWN_TOP_RELEASE:
                if (dis > refreshDis)
                {
                    RefreshState(topEffect, 2);
                    Reload();
                }
                else
                {
                    Utils.SafeActive(currentEffect, false);
                }

                break;
            case TouchRefreshState.PULL_UP_BOTTOM_RELEASE:
                if (dis > refreshDis)
                {
                    RefreshState(bottomEffect, 2);
                    LoadMore();
                }
                else
                {
                    Utils.SafeActive(currentEffect, false);
                }

                break;
            case TouchRefreshState.NONE:
                Utils.SafeActive(currentEffect, false);
                break;
            // While dragging, the effect shows state 0 below the threshold and state 1 past it.
            case TouchRefreshState.PULL_DOWN_BOTTOM:
                RefreshState(bottomEffect, dis < refreshDis ? 0 : 1);
                break;
            case TouchRefreshState.PULL_UP_TOP:
                RefreshState(topEffect, dis < refreshDis ? 0 : 1);
                break;
        }
    }

    protected void RefreshState(UIUpdateEffectItem effect, int state)
    {
        // Remembered so later touch states and OnLoadCompleted can hide whichever effect is
        // showing.
        currentEffect = effect;
        Utils.SafeActive(currentEffect, true);
        currentEffect.RefreshState(state);
    }

    public string GetNavName()
    {
        // Maps nav ids to short string keys; any id not listed returns null.
        string navName = null;
        switch (navId)
        {
            case -2:
                navName = "follow";
            break;

        case -1:
            navName = "recommend";
            break;

        case 20:
            navName = "wangzhe";
            break;

        case 6:
            navName = "lol";
            break;

        case 141:
            navName = "lolm";
            break;

        case 27:
            navName = "hpjy";
            break;

        case 174:
            navName = "lrs";
            break;

        case 163:
            navName = "jcc";
            break;

        case 210:
            navName = "cj";
            break;

        case 265:
            navName = "lys";
            break;
        }

        return navName;
    }
}
