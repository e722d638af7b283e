/*
 * Shows a pooled list whose rows are filled by the parent UIMod through ListItemOnUpdate events
 * carrying a row index and its transform. ReSize returns every shown row to the pool, builds the
 * first An rows at once and queues the rest. While the queue is non-empty, Update starts a
 * coroutine each frame. Each coroutine removes one entry before it yields, so one queued row is
 * built per frame. Once the queue drains, the list optionally scrolls to its start and, if ReSize
 * asked for it, moves back from an off-screen parking position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SRF;
using System;

/// <summary>
/// One queued row refresh, plus whether the scroll view should jump to its start after that row is
/// built.
/// </summary>
public class LstIndex
{
    public int index;
    public bool isRepos;

    public LstIndex(int i, bool b)
    {
        index = i;
        isRepos = b;
    }
}

public class UIListView : MonoBehaviour
{
    public int controlID = 0;
    /// <summary> 是否翻转顺序 </summary>
    public bool flip = false;

    /// <summary>
    /// Rows are appended to m_ShowList in the order they are handed out, so m_ShowList[i] is the
    /// row for index i.
    /// </summary>
    List<Transform> m_PoolList = new List<Transform>();
    List<Transform> m_ShowList = new List<Transform>();
    List<LstIndex> willShowLst = new List<LstIndex>();
    public Transform Item;
    private UIMod m_UIMod;
    private UIScrollView _scrollRect;

    private float _lastDelta = 0.0f;

    void Awake()
    {
        if (Item != null) Item.gameObject.SetActive(false);
        m_UIMod = gameObject.GetComponentInParent<UISystem>();
        _scrollRect = transform.GetComponentInParent<UIScrollView>();

        // A top-left pivot keeps the content anchored at its top edge as rows are added.
        _scrollRect.content.pivot = new Vector2(0, 1);

        _scrollRect.dragEventOn = true;
        _scrollRect.onValueChanged.AddListener(OnScroll);
    }

    private void Update()
    {
        if (willShowLst.Count > 0)
        {
            StartCoroutine(OnUpdateIndex());
        }
    }
    
    IEnumerator OnUpdateIndex()
    {
        if (willShowLst.Count > 0)
        {
            LstIndex si = willShowLst[0];
            willShowLst.RemoveAt(0);
            Transform trs;

            // An index at or beyond the shown count takes a fresh row appended at the end. For
            // example, with 3 rows shown, UpdateInfo(5) fills the row at position 3.
            if (si.index < m_ShowList.Count)
            {
                trs = m_ShowList[si.index];
            }
            else
            {
                trs = GetIdleTrs();
            }

            m_UIMod?.OnEvent(((int)MessageUGUI.ListItemOnUpdate), controlID, new object[] { si.index, trs });
            // Layout is rebuilt right away, so the row's size is correct before the scroll view
            // measures it at the end of the frame.
            if (trs.GetComponent<LayoutGroup>() != null)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(trs as RectTransform);
            }
            LayoutGroup[] clays = trs.GetComponentsInChildren<LayoutGroup>();
            if (clays != null && clays.Length != 0)
            {
                for (int i = 0; i < clays.Length; i++)
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(trs as RectTransform);
                }
            }
            // The scroll position is changed only after the frame's layout has been applied.
            yield return new WaitForEndOfFrame();
            if (si.isRepos)
            {
                StartCoroutine(ResetPos());
            }
            else if (willShowLst.Count < 1)
            {
                // The parked position is restored only by the coroutine that finds the queue
                // empty, that is, after the last queued row.
                RetrunPos();
            }
        }
    }

    /// <summary>
    /// bkPos is recorded only while it is still Vector3.zero, so the first saved position is kept
    /// across later ReSize calls. Parking moves the list to x 10000 until all rows are built.
    /// </summary>
    Vector3 bkPos = Vector3.zero;
    bool waitingOk = false;
    private void BackUpPos()
    {
        if (waitingOk)
        {
            if (Vector3.zero == bkPos)
            {
                bkPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            }
            transform.position = new Vector3(10000, transform.position.y, transform.position.z);
        }
    }

    private void RetrunPos()
    {
        if (waitingOk)
        {
            waitingOk = false;
            // Only x is restored; y and z keep their current values.
            transform.position = new Vector3(bkPos.x, transform.position.y, transform.position.z);
        }
    }

    IEnumerator ResetPos()
    {
        yield return new WaitForEndOfFrame();
        if (_scrollRect.vertical)
        {
            // Normalized vertical 1 is the top and horizontal 0 is the left edge, so unflipped
            // lists return to their first row.
            if (!flip) _scrollRect.verticalNormalizedPosition = 1f;
            else _scrollRect.verticalNormalizedPosition = 0f;
        }
        else
        {
            if (!flip) _scrollRect.horizontalNormalizedPosition = 0f;
            else _scrollRect.horizontalNormalizedPosition = 1f;
        }
        if (willShowLst.Count < 1)
        {
            RetrunPos();
        }
    }

    public float GetScrollPosNormalized()
    {
        if (_scrollRect.vertical)
        {
            return _scrollRect.verticalNormalizedPosition;
        }
        else return _scrollRect.horizontalNormalizedPosition;
    }

    Transform GetIdleTrs()
    {
        Transform trs = null;
        if (m_PoolList.Count > 0)
        {
            trs = m_PoolList[0];
            m_PoolList.RemoveAt(0);
        }
        else
        {
            // A new clone starts inactive and is activated below, like a pooled row.
            trs = Instantiate(Item).transform;
            trs.gameObject.SetActive(false);
        }
        m_ShowList.Add(trs);
        trs.SetParent(transform);
        // SetParent keeps world scale by default, so the local scale is reset to match the list's
        // own scale.
        trs.localScale = new Vector3(1, 1, 1);
        trs.gameObject.SetActive(true);
        return trs;
    }

    public void UpdateInfo(int index, bool isRepos = false)
    {
        // The refresh takes effect on a later frame, after any rows already queued.
        willShowLst.Add(new LstIndex(index, isRepos));
    }

    public void UpdateInfoList(int N, bool isRepos = false)
    {
        // Queues indexes 0 to N-1, which refreshes every row up to N.
        for (int i = 0; i < N; i++)
        {
            willShowLst.Add(new LstIndex(i, isRepos));
        }
    }

    /// <param name="An">直接生成数量 一般文件最大20条-30条 不超过 50条</param>
    public void ReSize(int N, int An = 0, bool Repos = false,bool isWaitOk = false)
    {
        waitingOk = isWaitOk;
        BackUpPos();
        // Resets the value OnScroll compares against.
        _lastDelta = 0.0f;
        // 循环池子
        if (m_ShowList.Count > 0)
        {
            for (int i = 0; i < m_ShowList.Count; i++)
            {
                m_ShowList[i].gameObject.SetActive(false);
                m_PoolList.Add(m_ShowList[i]);
            }
        }
        m_ShowList.Clear();
        willShowLst.Clear();
        if (An > 0)
        {
            if (An > N) An = N;
            for (int i = 0; i < An; i++)
            {
                Transform trs = GetIdleTrs();
                m_UIMod?.OnEvent(((int)MessageUGUI.ListItemOnUpdate), controlID, new object[] { i, trs });
                trs.gameObject.SetActive(true);
            }
            if (!(An < N))
            {
                RetrunPos();
            }
        }
        for (int i = An; i < N; i++)
        {
            willShowLst.Add(new LstIndex(i, Repos));
        }
    }

    private void OnScroll(Vector2 delta)
    {
        Vector2 aPos = (transform as RectTransform).anchoredPosition;
        if (_scrollRect.vertical)
        {
            // 向下滑动
            if (delta.y < _lastDelta)
            {
                if (delta.y < -0.5f)
                {
                }
            }
            else
            {
                if (delta.y > 1.5f)
                {
                }
            }
            // The last value is stored clamped to 0..1.
            _lastDelta = Mathf.Clamp01(delta.y);
        }
        else
        {
            if (delta.x > _lastDelta)
            {
            }
            else
            {
            }
            _lastDelta = Mathf.Clamp01(delta.x);
        }
    }

    /// <summary>
    /// Hidden rows stay children of the list in the pool, ready for reuse.
    /// </summary>
    void Clear()
    {
        if (m_ShowList.Count > 0)
        {
            for (int i = 0; i < m_ShowList.Count; i++)
            {
                m_ShowList[i].gameObject.SetActive(false);
                m_PoolList.Add(m_ShowList[i]);
            }
        }
        m_ShowList.Clear();
        willShowLst.Clear();
    }

    void OnDestroy()
    {
        Clear();
        m_PoolList.Clear();
        // Without this, the scroll view would still call OnScroll on a destroyed list.
        _scrollRect.onValueChanged.RemoveListener(OnScroll);
    }
}
