/*
 * Shows items of different heights in a ScrollRect, building them a few per frame and keeping live
 * objects only for items in view. Queued items are instantiated from mModelLst under the scroll
 * content and event 200 lets the parent UI module fill them; once an item reports IsOK, its
 * preferred height is stored and, if out of view, it is swapped for a pooled empty RectTransform
 * of that size. Scrolling swaps items between prefab instances (event 201) and placeholders by
 * visibility. ResetOneItem queues an item to be refilled and measured again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Common.Mono;

public class UIListViewIrregular : MonoBehaviour
{
    /// <summary>
    /// Item descriptions in list order; each Trs points either to a live prefab instance or to a
    /// placeholder.
    /// </summary>
    private List<ListViewIrregularItem> mInfoLst = new List<ListViewIrregularItem>();
    /// <summary>
    /// Placeholders that were detached and deactivated, ready to be reused by PopTrs.
    /// </summary>
    private List<RectTransform> mEmptyTrsPool = new List<RectTransform>();
    /// <summary>
    /// Indices of items to refill and measure again; OnChange handles one at a time, from the
    /// front.
    /// </summary>
    private List<int> mNeedUpdateLst = new List<int>();
    public int controlID;
    private UIMod m_UIMod = null;
    private ScrollRect _scrollRect = null;
    public Transform[] mModelLst;
    private float _lastDelta = 0f;//滚动值
    /// <summary>
    /// Index of the next item to instantiate; when it equals mInfoLst.Count, every item has been
    /// built once.
    /// </summary>
    private int mDealIndex = 0;

    //开始按上下左右移动
    private bool oriHorizontal = false;
    private bool oriVertial = false;



    /// <summary>
    /// 每帧更新创建个数
    /// </summary>
    private int eachUpdateAddCount = 10;
    /// <summary>
    /// Items already instantiated whose content has not yet reported IsOK.
    /// </summary>
    private List<ListViewItemMono> mCurMonoList = new List<ListViewItemMono>();
    private List<int> waitRemoveIndexs = new List<int>();


    // control to show or hide at beginning
    private Vector3 bkPos = Vector3.zero;
    private bool waitingOk = false;
    private bool hideOnWaiting = false;

    // use to reset position
    private bool isPosResting = false;
    private bool toBottom = false;

    private void Awake()
    {
        m_UIMod = gameObject.GetComponentInParent<UISystem>();

        _scrollRect = transform.GetComponentInParent<ScrollRect>();
        // The content pivot is set to its top-left corner.
        _scrollRect.content.pivot = new Vector2(0, 1);
        _scrollRect.onValueChanged.AddListener(OnScroll);

        // The starting scroll directions are kept so they can be restored once every item has been
        // built.
        oriHorizontal = _scrollRect.horizontal;
        oriVertial = _scrollRect.vertical;//开始按上下左右移动
    }
    public void AddItem(ListViewIrregularItem I)
    {
        if (I == null)
            return;

        mInfoLst.Add(I);
    }

    /// <summary>
    /// The waiting and scroll-to-bottom flags replace any earlier values, and are applied to the
    /// whole list.
    /// </summary>
    public void AddItemList(List<ListViewIrregularItem> ItemList, bool isWaitingOk = false, bool isHideOnWaiting = false, bool isToBottom = false)
    {
        if (ItemList == null)
            return;

        mInfoLst.AddRange(ItemList);
        waitingOk = isWaitingOk;
        hideOnWaiting = isHideOnWaiting;
        toBottom = isToBottom;
        BackUpPos();
    }




    private RectTransform PopTrs()
    {
        // An empty pool gets a new bare object with only a RectTransform; such objects never carry
        // ListViewItemMono, which is how placeholders are told apart from live items.
        if (mEmptyTrsPool.Count < 1)
        {
            return new GameObject().AddComponent<RectTransform>();
        }

        RectTransform Trs = mEmptyTrsPool[0];
        mEmptyTrsPool.RemoveAt(0);
        Trs.gameObject.SetActive(true);
        return Trs;
    }

    private void PushTrs(RectTransform Trs)
    {
        Trs.gameObject.SetActive(false);
        mEmptyTrsPool.Add(Trs);
    }

    void Update()
    {
        // With eachUpdateAddCount at 10 the batched path runs; OnAdd handles one item at a time
        // and runs only for values of 1 or less. OnChange runs every frame in both cases.
        if (eachUpdateAddCount <= 1)
        {
            OnAdd(); //原版本
        }
        else
        {
            OnAddMulti();
        }

        OnChange();
    }



    private void OnAddMulti()
    {
        //缓存
        if ((mCurMonoList.Count < eachUpdateAddCount) && (mDealIndex < mInfoLst.Count))
        {
            ListViewItemMono tempMono = null;
            for (int i = 0; i < eachUpdateAddCount; i++)
            {
                if (mCurMonoList.Count >= eachUpdateAddCount || mDealIndex >= mInfoLst.Count)
                {
                    break;
                }
                tempMono = OnUpdateIndex();
                if (tempMono != null)
                {
                    mCurMonoList.Add(tempMono);
                }

                if (mDealIndex == mInfoLst.Count)
                {
                    _scrollRect.horizontal = oriHorizontal;
                    _scrollRect.vertical = oriVertial;
                }
            }
        }

        //处理
        if (mCurMonoList.Count >= 0)
        {
            //处理排版
            ListViewItemMono Mono = null;
            waitRemoveIndexs.Clear();
            for (int i = 0; i < mCurMonoList.Count; i++)
            {
                Mono = mCurMonoList[i];
                if (Mono == null)
                {
                    // A pending entry swapped out while scrolling is dropped here and queued to be
                    // built again so its size gets measured.
                    ResetOneItem(Mono.Index);
                    waitRemoveIndexs.Add(i);
                    continue;
                }
                if (Mono != null && Mono.IsOK())
                {
                    //排版
                    mInfoLst[Mono.Index].Size = new Vector2(100, Mono.mGroup.preferredHeight);
                    mInfoLst[Mono.Index].Trs.transform.localScale = new Vector3(1, 1, 1);
                    mInfoLst[Mono.Index].Trs.transform.localPosition = new Vector3(0, 0, 0);

                    // The rebuild updates positions with the new height before IsInSight reads
                    // them.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);

                    //判断位置
                    if (mDealIndex == mInfoLst.Count && waitingOk == true && isPosResting == false)
                    {
                        isPosResting = true;
                        StartCoroutine(ResetPos());
                    }

                    if (IsInSight(mInfoLst[Mono.Index]) == true)
                    {
                        Debug.Log("可见=" + Mono.Index.ToString());
                    }
                    else
                    {
                        // ShowPlaceholder returns the detached live object, which is destroyed
                        // here.
                        GameObject.Destroy(ShowPlaceholder(mInfoLst[Mono.Index]).gameObject);

                        Debug.Log("不可见=" + Mono.Index.ToString());
                    }

                    //继续下一个
                    Mono = null;
                    waitRemoveIndexs.Add(i);
                }
            }

            if (waitRemoveIndexs.Count > 0)
            {
                //删除
                for (int i = waitRemoveIndexs.Count - 1; i >= 0; i--)
                {
                    mCurMonoList.RemoveAt(waitRemoveIndexs[i]);
                }
            }
        }
    }

    private void OnAdd()
    {
        //处理创建
        if (mCurMono == null)
        {
            if (mDealIndex < mInfoLst.Count)
            {
                mCurMono = OnUpdateIndex();

                //如果已经全部走完，就开启滚动
                if (mDealIndex == mInfoLst.Count)
                {
                    _scrollRect.horizontal = oriHorizontal;
                    _scrollRect.vertical = oriVertial;
                }
            }
        }
        else
        {
            if (mCurMono.IsOK())
            {
                //排版
                mInfoLst[mCurMono.Index].Size = new Vector2(100, mCurMono.mGroup.preferredHeight);
                mInfoLst[mCurMono.Index].Trs.transform.localScale = new Vector3(1, 1, 1);
                mInfoLst[mCurMono.Index].Trs.transform.localPosition = new Vector3(0, 0, 0);

                LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);

                //判断位置
                if (mDealIndex == mInfoLst.Count && waitingOk == true && isPosResting == false)
                {
                    isPosResting = true;
                    StartCoroutine(ResetPos());
                }

                if (IsInSight(mInfoLst[mCurMono.Index]) == true)
                {
                    Debug.Log("可见=" + mCurMono.Index.ToString());
                }
                else
                {
                    RectTransform Empty = PopTrs();
                    RectTransform Trs = (RectTransform)mInfoLst[mCurMono.Index].Trs;

                    Empty.parent = Trs.parent;
                    Trs.parent = null;

                    Empty.anchoredPosition3D = new Vector3(Trs.anchoredPosition3D.x, Trs.anchoredPosition3D.y, 0);
                    Empty.localScale = new Vector3(1, 1, 1);
                    Empty.sizeDelta = new Vector2(mInfoLst[mCurMono.Index].Size.x, mInfoLst[mCurMono.Index].Size.y);

                    mInfoLst[mCurMono.Index].Trs = Empty.transform;

                    GameObject.Destroy(Trs.gameObject);

                    Debug.Log("不可见=" + mCurMono.Index.ToString());
                }

                //继续下一个
                mCurMono = null;
            }
        }
    }

    private void OnChange()
    {
        //UI更新
        if (mCurUpdateMono == null)
        {
            if (mNeedUpdateLst.Count > 0)
            {
                // Re-queued items are processed in request order, one per frame, while the
                // previous one is still being measured.
                int Index = mNeedUpdateLst[0];
                mNeedUpdateLst.RemoveAt(0);
                if (mInfoLst[Index].Trs == null) return;    // not created yet; OnAdd builds it with current data

                // Without a ListViewItemMono the item is a placeholder, so a live instance is
                // built in its place before event 201 asks for it to be filled.
                mCurUpdateMono = mInfoLst[Index].Trs.GetComponent<ListViewItemMono>();
                if (mCurUpdateMono == null)
                {
                    GameObject go = ShowPrefab(mInfoLst[Index]);
                    mCurUpdateMono = go.GetComponent<ListViewItemMono>();
                    if (mCurUpdateMono == null)
                    {
                        mCurUpdateMono = go.AddComponent<ListViewItemMono>();
                    }
                    m_UIMod?.OnEvent(201, controlID, new object[] { Index, mCurUpdateMono.transform });
                }
                else
                {
                    m_UIMod?.OnEvent(201, controlID, new object[] { Index, mCurUpdateMono.transform });
                    mCurUpdateMono.UpdateRebuild();
                }
                mCurUpdateMono.Index = Index;
            }
        }
        else
        {
            if (mCurUpdateMono.IsOK())
            {
                //如果大小不一致，就重新排版
                mInfoLst[mCurUpdateMono.Index].Size = new Vector2(100, mCurUpdateMono.mGroup.preferredHeight);
                LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);

                if (IsInSight(mInfoLst[mCurUpdateMono.Index]) == false)
                {
                    Debug.Log("更新不可见=" + mCurUpdateMono.Index.ToString());
                    // If the item is now out of view it goes back to a placeholder; the returned
                    // transform belongs to the same object that is destroyed next.
                    ShowPlaceholder(mInfoLst[mCurUpdateMono.Index]);
                    GameObject.Destroy(mCurUpdateMono.gameObject);
                }

                mCurUpdateMono = null;
            }
        }
    }

    /// <summary>
    /// 如果控件大小变化，需要调用
    /// </summary>
    public void ResetOneItem(int Index)
    {
        // Removing before adding keeps each index in the queue once and moves a repeated request
        // to the back. Example: [3, 5] with 3 requested again becomes [5, 3].
        mNeedUpdateLst.Remove(Index);
        mNeedUpdateLst.Add(Index);
    }


    private ListViewItemMono OnUpdateIndex()
    {
        Debug.Log("OnUpdateIndex=" + mDealIndex.ToString());
        // The index advances even when the entry is null, so a null entry is skipped and returns
        // null.
        ListViewIrregularItem Item = mInfoLst[mDealIndex++];
        if (Item != null)
        {
            GameObject go = GameObject.Instantiate(mModelLst[Item.ModelIndex].gameObject);
            go.SetActive(true);
            Item.Trs = go.transform;
            Item.Trs.parent = _scrollRect.content.transform;
            Item.Trs.localScale = new Vector3(1, 1, 1);
            // Event 200 carries the item's own Index, not its position in mInfoLst.
            m_UIMod?.OnEvent(200, controlID, new object[] { Item.Index, go.transform });

            ListViewItemMono Mono = go.GetComponent<ListViewItemMono>();
            if (Mono == null)
            {
                Mono = go.AddComponent<ListViewItemMono>();
            }
            Mono.Index = Item.Index;
            return Mono;
        }
        return null;
    }

    private void OnScroll(Vector2 delta)
    {
        // While waiting, visibility is not checked on scroll; ResetPos calls UpdateInsight itself
        // once the list has been positioned.
        if (waitingOk == false)
            UpdateInsight();
    }

    /// <summary>
    /// 如果UI已经创建还在边上，不创建不处理,不在的不创建则删除
    /// </summary>
    private void UpdateInsight()
    {
        for (int i = 0; i < mInfoLst.Count; i++)
        {
            ListViewIrregularItem Item = mInfoLst[i];
            //检测
            //临界点内
            if (IsInSight(Item) == true)
            {
                //临界点前，检测创建
                if (Item.Trs.GetComponent<ListViewItemMono>() == null)
                {
                    //创建UI
                    GameObject go = ShowPrefab(Item);

                    ListViewItemMono Mono = go.GetComponent<ListViewItemMono>();
                    if (Mono == null)
                    {
                        Mono = go.AddComponent<ListViewItemMono>();
                    }
                    Mono.Index = Item.Index;


                    m_UIMod?.OnEvent(201, controlID, new object[] { Item.Index, go.transform });
                }
            }
            //临界点外
            else
            {
                //临界点后，检测删除
                if (Item.Trs != null && Item.Trs.GetComponent<ListViewItemMono>() != null)
                {
                    GameObject.Destroy(ShowPlaceholder(Item).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Puts a new instance of the item's prefab where its placeholder stands; the placeholder is
    /// detached and deactivated into the pool, not destroyed.
    /// </summary>
    private GameObject ShowPrefab(ListViewIrregularItem Item)
    {
        GameObject go = GameObject.Instantiate(mModelLst[Item.ModelIndex].gameObject);
        go.SetActive(true);

        RectTransform tempOldItemRect = (RectTransform)Item.Trs;

        RectTransform tempRect = (RectTransform)go.transform;
        // The new instance takes the parent before the old placeholder is detached, and gets the
        // old one's position and stored height.
        tempRect.parent = tempOldItemRect.parent;

        tempOldItemRect.parent = null;

        tempRect.anchoredPosition3D = new Vector3(tempOldItemRect.anchoredPosition3D.x, tempOldItemRect.anchoredPosition3D.y, 0);

        tempRect.localScale = new Vector3(1, 1, 1);
        tempRect.sizeDelta = new Vector2(tempRect.sizeDelta.x, Item.Size.y);

        // Item.Index is used as the child order under the parent.
        tempRect.SetSiblingIndex(Item.Index);


        Item.Trs = go.transform;
        PushTrs(tempOldItemRect);
        return go;
    }

    /// <summary>
    /// Puts a pooled placeholder of the item's size where its live object stands, and returns
    /// that object's transform, detached.
    /// </summary>
    private RectTransform ShowPlaceholder(ListViewIrregularItem Item)
    {
        RectTransform Empty = PopTrs();
        RectTransform Trs = (RectTransform)Item.Trs;

        Empty.parent = Trs.parent;
        Trs.parent = null;

        Empty.anchoredPosition3D = new Vector3(Trs.anchoredPosition3D.x, Trs.anchoredPosition3D.y, 0);

        Empty.localScale = new Vector3(1, 1, 1);
        Empty.sizeDelta = new Vector2(Item.Size.x, Item.Size.y);

        Empty.SetSiblingIndex(Item.Index);

        Item.Trs = Empty.transform;
        return Trs;
    }

    /// <summary>
    /// Treats each item's anchored y as its vertical center and the view as the band from 0 down to
    /// minus the ScrollRect's height, offset by this transform's anchored y. Example: offset 0,
    /// view height 800, an item at -850 that is 100 high spans -800 to -900 and counts as visible;
    /// at -900 it spans -850 to -950 and does not.
    /// </summary>
    private bool IsInSight(ListViewIrregularItem I)
    {
        if (I.Trs == null)
        {
            return false;
        }
        //ScrollRect包含的View的锚点
        Vector2 ResetPost = ((RectTransform)transform).anchoredPosition;
        //mItem的锚点
        float Poso = ((RectTransform)I.Trs).anchoredPosition.y;
        //加偏移
        float up = Poso + I.Size.y / 2 + ResetPost.y;
        float down = Poso - I.Size.y / 2 + ResetPost.y;
        //ScrollRect包含的View的锚点与碰撞器上下锚点距离的默认值
        float up2 = 0;
        float down2 = -((RectTransform)_scrollRect.transform).rect.height;

        if (up < down2 || down > up2)
        {
            return false;
        }
        return true;
    }

    public void StopMove()
    {
        _scrollRect.StopMovement();
    }

    /// <summary>
    /// Movement is stopped first so scroll inertia does not carry the list away from the bottom
    /// again.
    /// </summary>
    public void SetScrollRectToBottom()
    {
        StopMove();
        if (_scrollRect.vertical)
        {
            _scrollRect.verticalNormalizedPosition = 0f;
        }
    }

    private void BackUpPos()
    {
        if (waitingOk == true)
        {
            // A zero position is treated as not yet saved, so the first saved position is kept
            // across later calls.
            if (Vector3.zero == bkPos)
            {
                bkPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            }

            if (hideOnWaiting == true)
            {
                // Moving x far to the side hides the list while its items are still being built
                // and measured.
                transform.position = new Vector3(10000, transform.position.y, transform.position.z);
            }
        }
    }

    private void BackShowPos()
    {
        if (waitingOk == true)
        {
            waitingOk = false;
            // Only x is restored, since BackUpPos changed only x.
            transform.position = new Vector3(bkPos.x, transform.position.y, transform.position.z);
        }
    }

    private IEnumerator ResetPos()
    {
        // Waiting for the end of the frame lets the latest layout apply before the scroll position
        // is set.
        yield return new WaitForEndOfFrame();

        if (_scrollRect.vertical == true && toBottom == true)
        {
            // A vertical normalized position of 0 scrolls to the bottom.
            _scrollRect.verticalNormalizedPosition = 0f;
            toBottom = false;
        }

        BackShowPos();


        // Another frame passes so the new scroll position is applied before visibility is checked.
        yield return new WaitForEndOfFrame();

        UpdateInsight();
        isPosResting = false;
    }

    public int GetInfoListCount()
    {
        return mInfoLst.Count;
    }

    public void ResetList()
    {
        _scrollRect.StopMovement();
        Clear();
    }
    private void Clear()
    {
        foreach (ListViewIrregularItem Item in mInfoLst)
        {
            // Both live items and placeholders under the content are destroyed.
            if (Item.Trs && Item.Trs.gameObject)
            {
                GameObject.Destroy(Item.Trs.gameObject);
            }
        }
        mInfoLst.Clear();

        // Pooled placeholders have no parent, so they have to be destroyed here explicitly.
        foreach (RectTransform Trs in mEmptyTrsPool)
        {
            if (Trs.gameObject)
            {
                GameObject.Destroy(Trs.gameObject);
            }
        }
        mEmptyTrsPool.Clear();

        mDealIndex = 0;
        mNeedUpdateLst.Clear();
        mCurMono = null;
        mCurUpdateMono = null;

        mCurMonoList.Clear();

        waitingOk = false;
        isPosResting = false;
        toBottom = false;
    }
    private void OnDestroy()
    {
        Clear();
        // The scroll listener is removed so OnScroll is no longer called after this object is
        // destroyed.
        _scrollRect.onValueChanged.RemoveListener(OnScroll);
    }


    /// <summary>
    /// Item being measured by OnAdd; it is null while no item is waiting.
    /// </summary>
    private ListViewItemMono mCurMono = null;

    /// <summary>
    /// Item being refilled and measured by OnChange; it is null while nothing is being updated.
    /// </summary>
    private ListViewItemMono mCurUpdateMono = null;

    private int sss = 0;
}
