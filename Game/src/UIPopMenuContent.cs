/*
 * Builds the rows of a pop-up option list one per frame from a pooled copy of the template Item.
 * ReSize queues indices 0 to N−1; Update then starts the OnUpdateIndex coroutine once, which gets
 * a row for each index, waits for layout, and raises event 151 with the index, defIndex and row.
 * During the build, parent is parked far to the right at x 10000, then restored to its saved
 * position. Rows below maxShowCnt push parent down by one row height; later rows turn off the
 * ContentSizeFitter so the list stops growing. Finally ResetPos scrolls so the default row is in
 * view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对应 UIPopMenuCont
/// </summary>
public class UIPopMenuContent : MonoBehaviour
{
    public int controlID = 0;
    public int maxShowCnt = 5;
    public Transform parent;
    public Transform viewItm;
    public Transform Item;
    private UIMod m_UIMod;
    private List<Transform> m_ShowList = new List<Transform>(); // 显示的
    private List<int> willShowLst = new List<int>();            // 将要显示的
    private bool isCreateItm = false;
    private int defIndex = 0;
    private UIScrollView _scrollRect;
    private float mX;
    private float mY;
    /// <summary>
    /// Height of one row, measured from the first row built and kept for all later offsets.
    /// </summary>
    private float itemSize = 0;
    

    void Awake()
    {
        if (Item != null) { Item.gameObject.SetActive(false); }

        m_UIMod = base.gameObject.GetComponentInParent<UISystem>();

        _scrollRect = transform.GetComponentInParent<UIScrollView>();
        _scrollRect.content.pivot = new Vector2(0, 1);
        _scrollRect.dragEventOn = true;
        var rt = (parent as RectTransform);
        mX = rt.anchoredPosition.x;
        mY = rt.anchoredPosition.y;
        // The saved position is restored at the end of each build; until then the list sits
        // off-screen.
        rt.anchoredPosition = new Vector2(10000,rt.anchoredPosition.y);
    }

    public void Init()
    {
        isCreateItm = false;
        var rt = (parent as RectTransform);
        rt.anchoredPosition = new Vector2(10000,rt.anchoredPosition.y);
        // Raised so listeners can respond, typically by calling ReSize; Init itself queues no
        // rows.
        m_UIMod.OnEvent(150, controlID, this); //去注册;
    }

    void OnEnable()
    {
        // A build coroutine stopped by deactivation is queued again from the start.
        if (isCreateItm)
        {
            ReSize(m_ShowList.Count + willShowLst.Count, maxShowCnt, defIndex);
        }
    }

    void Update()
    {
        // isCreateItm keeps a second coroutine from starting while one is running.
        if(!isCreateItm && willShowLst.Count > 0)
        {
            isCreateItm = true;
            StartCoroutine(OnUpdateIndex());
        }
    }

    private IEnumerator OnUpdateIndex()
    {
        yield return new WaitForEndOfFrame();

        while (willShowLst.Count > 0)
        {
            int showIndex = willShowLst[0];
            willShowLst.RemoveAt(0);
            Transform trs = GetIdleTrs();
            // 强制初始化一次模块
            trs.gameObject.SetActive(false);
            // Turning the row off and on again makes its components re-run their enable logic
            // before it is filled.
            trs.gameObject.SetActive(true);
            yield return new WaitForEndOfFrame();
            // 当没有对象再进入
            if(willShowLst.Count < 1) {
                yield return new WaitForEndOfFrame();
                // Disabling and re-enabling the layout group forces it to lay out the new rows
                // once the last one is added.
                viewItm.transform.GetComponent<LayoutGroup>().enabled = false;
                viewItm.transform.GetComponent<LayoutGroup>().enabled = true;
            }

            if (itemSize < 1) {
                itemSize = (trs as RectTransform).rect.height;
            }

            // Indices at or past maxShowCnt stop the content from growing, so further rows scroll
            // instead of lengthening the pop-up.
            if (showIndex >= maxShowCnt)
            {
                viewItm.transform.GetComponent<ContentSizeFitter>().enabled = false;
            }
            else
            {
                var pos = (parent as RectTransform).anchoredPosition;
                (parent as RectTransform).anchoredPosition = new Vector2(pos.x,(pos.y-(itemSize)));
            }
            yield return new WaitForEndOfFrame();
            m_UIMod.OnEvent(151, controlID, showIndex, defIndex,trs); //去注册	
        } 
        var lay = GetComponent<LayoutGroup>() as HorizontalOrVerticalLayoutGroup;
        lay.enabled = false;
        lay.enabled = true;
        yield return new WaitForEndOfFrame();
        ResetPos();
        yield return new WaitForEndOfFrame();
        RectTransform rt = (parent as RectTransform);
        var lay_parent = rt.GetComponent<LayoutGroup>() as HorizontalOrVerticalLayoutGroup;
        lay_parent.enabled = false;
        lay_parent.enabled = true;
        rt.anchoredPosition = new Vector2(mX, mY);
    }

    private void ResetPos()
    {
        if (_scrollRect.vertical)
        {
            // Example: defIndex 6, maxShowCnt 5, itemSize 40, spacing 4 gives (7−5)·40 + (7−5)·4 =
            // 88, so the content moves up by 88 and row 6 ends at the bottom of the view. When
            // defIndex + 1 < maxShowCnt, the list is scrolled to the top instead.
            int cnt = m_ShowList.Count;
            HorizontalOrVerticalLayoutGroup lay = GetComponent<LayoutGroup>() as HorizontalOrVerticalLayoutGroup;
            float maxMove = lay.spacing;
            if (defIndex + 1 >= maxShowCnt)
            {
                RectTransform rt = (transform as RectTransform);
                rt.anchoredPosition = new Vector2(rt.anchoredPosition.x,((defIndex + 1) - maxShowCnt) * itemSize + ((defIndex + 1 ) - maxShowCnt) * (maxMove));
            }
            else
            {
                _scrollRect.verticalNormalizedPosition = 1;
            }
        }
    }

    private List<Transform> m_PoolList = new List<Transform>(); // 回收的预制体集合

    /// <summary>
    /// Takes the oldest pooled row, or instantiates the template, then appends it to m_ShowList and
    /// parents it under this object at unit scale.
    /// </summary>
    private Transform GetIdleTrs()
    {
        Transform trs = null;
        if (m_PoolList.Count > 0)
        {
            trs = m_PoolList[0].transform;
            m_PoolList.RemoveAt(0);
        }
        else
        {
            //没有就实例化一个
            trs = Object.Instantiate(Item).transform;
            trs.gameObject.SetActive(false);
        }

        m_ShowList.Add(trs);
        trs.parent = null;
        trs.SetParent(transform);
        trs.localScale = new Vector3(1, 1, 1);
        trs.gameObject.SetActive(true);
        return trs;
    }

    /// <summary>
    /// Clear pools any current rows first, and its reset of maxShowCnt to 0 is then replaced by
    /// maxShowSize.
    /// </summary>
    public void ReSize(int N, int maxShowSize,int deffIndex = 0)
    {
        Clear();
        this.maxShowCnt = maxShowSize;
        isCreateItm = false;
        defIndex = deffIndex;
        if (m_ShowList.Count > 0) {
            for (int i = 0; i < m_ShowList.Count; i++) {
               m_ShowList[i].gameObject.SetActive(((bool)m_ShowList[i]));
            }
        }
        m_ShowList.Clear();
        willShowLst.Clear();
        for (int i = 0; i < N; i++) {
            willShowLst.Add(i);
        }
    }

    void OnDestroy()
    {
        Clear();
    }

    /// <summary>
    /// Shown rows go back to the pool deactivated. Emptying willShowLst also ends a running build
    /// loop at its next check.
    /// </summary>
    public void Clear() {
        this.maxShowCnt = 0;
        isCreateItm = false;
        defIndex = 0;
        for (int i = 0; i < m_ShowList.Count; i++)
        {
            m_PoolList.Add(m_ShowList[i]);
            m_ShowList[i].gameObject.SetActive(false);
        }
        m_ShowList.Clear();
        willShowLst.Clear();
    }
}
