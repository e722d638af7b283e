/*
 * Turns a list of item records into a vertical list inside the parent ScrollRect that keeps live
 * prefabs only for rows in view. Records given to AddItem go into mInfoLst. Each frame, Update
 * runs one step of OnAdd, which builds the next record's prefab, and one step of OnChange, which
 * rebuilds an index queued by ResetOneItem. Each build waits over frames for LstItemMono.IsOK,
 * stores the measured height, and swaps the row to a pooled empty RectTransform of the same size
 * if it is out of view. Scrolling runs UpdateInsight, which swaps rows between live prefab and
 * empty placeholder as they enter or leave the view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SRF;

/// <summary>
/// 对应 UIListView
/// </summary>
public class UIListViewUN : MonoBehaviour
{
    /// <summary>
    /// Passed as the control id in every event this list raises through m_UIMod.
    /// </summary>
    public int controlID = 0;
    private UIMod m_UIMod;
    //  保存ListView 所有的Item的基本数据
    private List<LstItem> mInfoLst = new List<LstItem>();

    /// <summary>
    /// The ScrollRect above this object; its content receives every row, and its own rect height is
    /// the visible window used by IsInSight.
    /// </summary>
    private ScrollRect _scrollRect;

    // 所有可能显示的预制体
    public Transform[] mModelLst;

    // 对象池，把不可见的对象保留Transform并移除挂在下面的预制体，以便后期重用
    private List<RectTransform> mEmptyTrsPool = new List<RectTransform>();

    // 需要更新数据的List Index
    private List<int> mNeedUpdateLst = new List<int>();

    // 要处理的下一个Index
    private int mDealIndex = 0;

    private float _lastDelta;

    /// <summary>
    /// Row that OnAdd is building and waiting on; while set, OnAdd starts no other row and
    /// UpdateInsight will not swap it out.
    /// </summary>
    LstItemMono mCurMono;
    /// <summary>
    /// Row that OnChange is rebuilding and waiting on; UpdateInsight leaves it alone for the same
    /// reason.
    /// </summary>
    LstItemMono mCurUpdateMono;

    void Awake()
    {
        m_UIMod = base.gameObject.GetComponentInParent<UISystem>();

        _scrollRect = transform.GetComponentInParent<ScrollRect>();
        // A top-left pivot makes row positions count downward from 0, which is the frame IsInSight
        // compares against.
        _scrollRect.content.pivot = new Vector2(0, 1);
        _scrollRect.onValueChanged.AddListener(OnScroll);
    }

    /// <summary>
    /// 基础数据编辑
    /// </summary>
    /// <param name="I"></param>
    public void AddItem(LstItem I)
    {
        if (I != null) mInfoLst.Add(I);
    }

    /// <summary>
    /// Reuses the oldest pooled placeholder, reactivating it, or makes a new GameObject with a
    /// RectTransform when the pool is empty.
    /// </summary>
    private RectTransform PopTrs()
    {
        if (mEmptyTrsPool.Count < 1)
        {
            GameObject go = new GameObject();
            RectTransform rt = go.AddComponent<RectTransform>();
            return rt;
        }
        else
        {
            RectTransform rt = mEmptyTrsPool[0];
            mEmptyTrsPool.RemoveAt(0);
            rt.gameObject.SetActive(true);
            return rt;
        }
    }

    /// <summary>
    /// Hidden placeholders stay in the pool until PopTrs hands them out again.
    /// </summary>
    private void PushTrs(RectTransform Trs)
    {
        Trs.gameObject.SetActive(false);	//放回 mEmptyTrsPool
        mEmptyTrsPool.Add(Trs);
    }

    /// <summary>
    /// At most one add step and one update step run per frame, so large lists fill in over several
    /// frames.
    /// </summary>
    void Update()
    {
        OnAdd();
        OnChange();
    }

    /// <summary>
    /// 新增
    /// </summary>
    private void OnAdd()
    {
        // The first branch starts a row; the second finishes it on a later frame once its
        // LstItemMono reports IsOK. A null record yields a null mono, so the next frame moves on
        // to the following index.
        if (mCurMono == null && mDealIndex < mInfoLst.Count)
        {
            mCurMono = OnUpdateIndex();	//创建预制体返回 没有返回空
        }
        else if (mCurMono != null && mCurMono.IsOK())
        {
            // mCurMono.Index is used to index mInfoLst here, so each record's Index must equal its
            // position in the list. Width is fixed at 100; height comes from the row's layout
            // group.
            mInfoLst[mCurMono.Index].Size = new Vector2(100,mCurMono.mGroup.preferredHeight);
            mInfoLst[mCurMono.Index].Trs.parent = _scrollRect.content.transform;
            mInfoLst[mCurMono.Index].Trs.transform.localScale = new Vector3(1, 1, 1);
            mInfoLst[mCurMono.Index].Trs.transform.localPosition = new Vector3(0, 0, 0);
            // Forces the layout now so the row's anchoredPosition is current before IsInSight
            // reads it.
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);
            //如果进入显示区
            if (IsInSight(mInfoLst[mCurMono.Index]))
            {
                Debug.Log("可见=" + mCurMono.Index.ToString());
            }
            else
            {
                //不可见
                RectTransform DemoRectTrans = PopTrs();             //产生一个新RectTransform	
                // Puts an empty RectTransform of the measured size where the row was. This keeps
                // the scroll length correct while the row's prefab is destroyed.
                RectTransform prefabRtbgTrans = (RectTransform)mInfoLst[mCurMono.Index].Trs;
                DemoRectTrans.parent = (prefabRtbgTrans).parent;
                (prefabRtbgTrans).parent = null;
                DemoRectTrans.anchoredPosition3D = new Vector3((prefabRtbgTrans).anchoredPosition3D.x, (prefabRtbgTrans).anchoredPosition3D.y, 0);
                DemoRectTrans.localScale = new Vector3(1, 1, 1);
                DemoRectTrans.sizeDelta = new Vector2(mInfoLst[mCurMono.Index].Size.x, mInfoLst[mCurMono.Index].Size.y);
                mInfoLst[mCurMono.Index].Trs = DemoRectTrans.transform;
                Destroy(prefabRtbgTrans.gameObject);
                Debug.Log("不可见=" + mCurMono.Index.ToString());
            }
            // Releasing the slot lets the next frame start the following index.
            mCurMono = null;
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void OnChange()
    {
        if (mCurUpdateMono == null && mNeedUpdateLst.Count > 0)
        {
            // Indices are taken in the order they were queued, one at a time.
            int Index = mNeedUpdateLst[0];
            mNeedUpdateLst.RemoveAt(0);             //移除一个RT
            if (mInfoLst[Index].Trs == null) return;    // not created yet; OnAdd builds it with current data
            mCurUpdateMono = mInfoLst[Index].Trs.GetComponent<LstItemMono>();

            // A row without LstItemMono is a placeholder, so a new prefab is put in its place
            // before the update event is raised.
            if (mCurUpdateMono == null)         //新生成的
            {
                GameObject go = ShowPrefab(mInfoLst[Index]);
                mCurUpdateMono = go.GetComponent<LstItemMono>();
                if (mCurUpdateMono == null)
                {
                    mCurUpdateMono = go.AddComponent<LstItemMono>();
                }
                m_UIMod?.OnEvent(201, controlID, Index, mCurUpdateMono.transform);
            }
            else
            {
                m_UIMod?.OnEvent(201, controlID, Index, mCurUpdateMono.transform);
                mCurUpdateMono.UpdateRebuild();	//已经存在的重构
            }
            // Recorded so the finishing branch below knows which record to update.
            mCurUpdateMono.Index = Index;
        }
        else if (mCurUpdateMono != null && mCurUpdateMono.IsOK())
        {
            // The rebuilt row may have a new height, so the size is stored again and the layout
            // forced before the visibility check.
            mInfoLst[mCurUpdateMono.Index].Size = new Vector2(100,mCurUpdateMono.mGroup.preferredHeight);
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);
            if (!IsInSight(mInfoLst[mCurUpdateMono.Index]))
            {
                Debug.Log("更新不可见=" + mCurUpdateMono.Index.ToString());
                // A row that is now off-screen goes back to a placeholder of the new size, and its
                // prefab is destroyed.
                ShowPlaceholder(mInfoLst[mCurUpdateMono.Index]);
                Destroy(mCurUpdateMono.gameObject);
            }
            mCurUpdateMono = null;
        }
    }

    /// <summary>
    /// Removing before adding keeps each index queued only once; asking again moves it to the back.
    /// Example: queue [3,5], ResetOneItem(3) gives [5,3].
    /// </summary>
    public void ResetOneItem(int Index)
    {
        mNeedUpdateLst.Remove(Index);
        mNeedUpdateLst.Add(Index);
    }

    /// <summary>
    /// 创建下一个要处理的Index的预制体
    /// </summary>
    /// <returns></returns>
    private LstItemMono OnUpdateIndex()
    {
        Debug.Log("OnUpdateIndex=" + mDealIndex.ToString());
        // mDealIndex advances even for a null record, so a null entry is skipped rather than
        // retried.
        LstItem Info = mInfoLst[mDealIndex++];		//数据实体
        if (Info != null)
        {
            // ModelIndex picks which template in mModelLst to copy.
            GameObject go = Instantiate(mModelLst[Info.ModelIndex].gameObject);
            go.SetActive(true);
            Info.Trs = go.transform;
            // Raised as soon as the instance exists, so listeners can fill it before its
            // LstItemMono reports IsOK.
            m_UIMod?.OnEvent(200,controlID, Info.Index, go.transform);

            LstItemMono Mono = go.GetComponent<LstItemMono>();
            if (Mono == null)
            {
                Mono = go.AddComponent<LstItemMono>();
            }

            Mono.Index = Info.Index;
            return Mono;
        }
        else
        {
            return null;
        }
    }

    private void OnScroll(Vector2 delta)
    {
        UpdateInsight();
    }

    /// <summary>
    /// Walks every record on each scroll change. A visible row that is still a placeholder gets a
    /// prefab and an update event. A hidden live row gets a placeholder, unless it is mid-build in
    /// OnAdd or OnChange. Records not yet built have no Trs: IsInSight returns false for them, and
    /// the null check below skips them.
    /// </summary>
    private void UpdateInsight()
    {
        for (int i = 0; i < mInfoLst.Count; i++)
        {
            LstItem I = mInfoLst[i];
            if (IsInSight(I))
            {
                if (I.Trs.GetComponent<LstItemMono>() == null)
                {
                    GameObject go = ShowPrefab(I);

                    LstItemMono Mono = go.GetComponent<LstItemMono>();
                    if (Mono == null)
                    {
                        Mono = go.AddComponent<LstItemMono>();
                    }
                    Mono.Index = I.Index;
                    m_UIMod?.OnEvent(201,controlID, I.Index, go.transform);
                }
            }
            else
            {
                LstItemMono M = I.Trs != null ? I.Trs.GetComponent<LstItemMono>() : null;
                if (M != null && M != mCurMono && M != mCurUpdateMono)
                {
                    Destroy(ShowPlaceholder(I).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Puts a new instance of the item's prefab where its placeholder stands; the placeholder,
    /// once detached, goes back to the pool.
    /// </summary>
    private GameObject ShowPrefab(LstItem I)
    {
        // The placeholder's position is copied, and SetSiblingIndex keeps the row at its Index
        // within the content.
        GameObject go = Instantiate(mModelLst[I.ModelIndex].gameObject);
        go.SetActive(true);
        RectTransform PrefabRt = (RectTransform)I.Trs;                      //被回收RetS
        RectTransform CurPrefabRect = (RectTransform)go.transform;          //currRetS
        CurPrefabRect.parent = PrefabRt.parent;
        PrefabRt.parent = null;
        CurPrefabRect.anchoredPosition3D = new Vector3(PrefabRt.anchoredPosition3D.x, PrefabRt.anchoredPosition3D.y, 0);
        CurPrefabRect.localScale = new Vector3(1, 1, 1);
        CurPrefabRect.SetSiblingIndex(I.Index);
        I.Trs = CurPrefabRect.transform;
        // The placeholder is pooled rather than destroyed.
        PushTrs(PrefabRt);
        return go;
    }

    /// <summary>
    /// Puts a pooled placeholder of the item's size where its live object stands, and returns
    /// that object's transform, detached.
    /// </summary>
    private RectTransform ShowPlaceholder(LstItem I)
    {
        RectTransform DemoRectTrans = PopTrs();             //产生一个新RectTransform	
        RectTransform prefabRtbgTrans = (RectTransform)I.Trs;
        DemoRectTrans.parent = (prefabRtbgTrans).parent;
        (prefabRtbgTrans).parent = null;
        DemoRectTrans.anchoredPosition3D = new Vector3((prefabRtbgTrans).anchoredPosition3D.x, (prefabRtbgTrans).anchoredPosition3D.y, 0);
        DemoRectTrans.localScale = new Vector3(1, 1, 1);
        // The placeholder takes the stored size, so the content keeps the same length after the
        // swap.
        DemoRectTrans.sizeDelta = new Vector2(I.Size.x, I.Size.y);
        DemoRectTrans.SetSiblingIndex(I.Index);

        I.Trs = DemoRectTrans.transform;
        // The caller decides what to do with the detached live object; both callers destroy it.
        return prefabRtbgTrans;
    }

    /// <summary>
    /// 是否在可见滚动范围之内
    /// </summary>
    /// <param name="I"></param>
    /// <returns></returns>
    private bool IsInSight(LstItem I)
    {
        // Records without a built transform count as hidden.
        if (I.Trs == null) return false;
        Vector2 scrollPos = ((RectTransform)transform).anchoredPosition;
        // Row edges are the centre y plus or minus half the stored height, shifted by this
        // object's scroll offset. Example: window height 500, row y −600, height 100: at offset 0
        // the top is −550, below −500, so hidden; at offset 200 the row spans −450 to −350, so
        // visible.
        float iPosY = ((RectTransform)I.Trs).anchoredPosition.y;
        //第index个Btn的顶点y坐标，
        float topPosY = iPosY + I.Size.y / 2 + scrollPos.y;
        //第index个Btn的底点Y坐标
        float bottomPosY = iPosY - I.Size.y / 2 + scrollPos.y;
        //数据
        float topUIY = 0.0f;
        //数据
        float bottomUIY = -((RectTransform)_scrollRect.transform).rect.height;
        //任意一点不符合条件，即认为在视野之外
        if (topPosY < bottomUIY || bottomPosY > topUIY)
        {
            // Hidden only when the row lies wholly above or wholly below the window; partial
            // overlap counts as visible.
            return false;
        }
        return true;
    }

    private int sss = 0;

    /// <summary>
    /// ListView销毁
    /// </summary>
    private void Clear()
    {

    }

    void OnDestroy()
    {
        Clear();
        // Unhooks the scroll listener added in Awake.
        _scrollRect.onValueChanged.RemoveListener(OnScroll);
    }
}
