/*
 * Turns a horizontal ScrollRect into a pager over pageLst, with page i at normalized position i /
 * (count - 1). AddChild registers children carrying a PageChild and gives each its index.
 * Page2Index and release snaps start On2Pos, a coroutine that moves at a fixed rate and, on
 * arrival, calls OnEvent on a UIMod found in the parents. PageChild drives this through Page2Index
 * and isDirty, which Update turns into a snap to the nearest page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PageMgr : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public float speedMax = 5.0f;
    float speed;

    /// <summary>
    /// Page the last snap targeted; drags on this object step from it, and it is reported on
    /// arrival.
    /// </summary>
    int curIndex;

    Coroutine moveCo;

    public bool isDirty = false;

    //如果为true adjust会直接调整到目标位置
    bool isFast = false;

    void Update()
    {
        if (isDirty)
        {
            isDirty = false;
            AutpPage2Index();
        }
    }

    public void Clear()
    {
        curIndex = 0;
        pageLst.Clear();
        Utils.ClearChild(base.gameObject.GetComponent<UIScrollView>().content);
    }

    void AutpPage2Index()
    {
        isFast = false;
        // Distance between neighbouring pages in normalized units; 0 with one page or none.
        float offset = pageLst.Count > 1 ? 1.0f / (pageLst.Count - 1.0f) : 0.0f;
        ScrollRect ret = GetComponent<ScrollRect>();

        if (ret != null)
        {
            float t = ret.horizontalNormalizedPosition / offset;
            // Example: 5 pages give offset 0.25. Position 0.6 gives t 2.4, index 2 and remainder
            // 0.4, which is below 0.5, so the snap goes to 0.5.
            int index = (int)(t - (t % 1.0f));
            float last_t = t % 1.0f;
            if (last_t > 0.5f)
            {
                index++;
            }

            if (index < 0)
            {
                index = 0;
            }
            if (index > pageLst.Count - 1)
            {
                index = pageLst.Count - 1;
            }

            curIndex = index;

            // Only one move runs at a time; a new target stops the previous coroutine.
            if (moveCo != null) StopCoroutine(moveCo);
            moveCo = StartCoroutine(On2Pos(index * offset));
        }
    }

    /// <summary>
    /// 添加一个子项，如果发现子节点上挂了PageChild，则加入可滑动lst
    /// </summary>
    /// <param name="index"></param>
    /// <param name="chlid"></param>
    public void AddChild(int index, Transform chlid)
    {
        PageChild pagechild = chlid.GetComponent<PageChild>();
        if (pagechild == null)
        {
            pagechild = chlid.GetComponentInChildren<PageChild>();
        }
        if (pagechild != null)
        {
            // The page index follows the order of accepted children in pageLst.
            pageLst.Add(chlid);
            pagechild.mIndex = pageLst.Count - 1;
            pagechild.fScrollRect = base.gameObject.GetComponent<ScrollRect>();
        }

        ResetSpeed();
    }

    void ResetSpeed()
    {
        // More pages give a lower rate, keeping each page step similar in time: speedMax 5 with 5
        // pages moves 1.0 per second, 0.25 s per page.
        speed = speedMax / pageLst.Count;
    }


    public List<Transform> pageLst = new List<Transform>();

    //一页一页滑动
    public void Page2Index(int index, bool Fast = false)
    {
        if (index < 0) index = 0;
        if (index > pageLst.Count - 1) index = pageLst.Count - 1;

        curIndex = index;
        isFast = Fast;

        float offset = pageLst.Count > 1 ? 1.0f / (pageLst.Count - 1.0f) : 0.0f;
        ResetSpeed();

        ScrollRect ret = GetComponent<ScrollRect>();
        if (ret != null)
        {
            if (moveCo != null) StopCoroutine(moveCo);
            moveCo = StartCoroutine(On2Pos(index * offset));
        }
    }


    IEnumerator On2Pos(float pos)
    {
        ScrollRect ret = GetComponent<ScrollRect>();

        while (true)
        {
            // isFast is consumed on the first step; at 100 per second the whole 0 to 1 range takes
            // a hundredth of a second.
            if (isFast) speed = 100;
            isFast = false;

            // Steps toward pos each frame and exits only after passing it, clamping to pos;
            // ResetSpeed then undoes any fast rate.
            if (ret.horizontalNormalizedPosition > pos)
            {
                ret.horizontalNormalizedPosition -= Time.deltaTime * speed;
                if (ret.horizontalNormalizedPosition < pos)
                {
                    ret.horizontalNormalizedPosition = pos;

                    UIMod mod = this.transform.GetComponentInParent<UIMod>();
                    UIScrollView uiscroll = this.transform.GetComponent<UIScrollView>();
                    if (mod != null && uiscroll != null)
                    {
                        // Sent only when both a parent UIMod and a UIScrollView on this object
                        // exist.
                        mod.OnEvent(160, uiscroll.controlID, curIndex, pageLst[curIndex]);
                    }

                    ResetSpeed();
                    break;
                }
            }
            else
            {
                ret.horizontalNormalizedPosition += Time.deltaTime * speed;
                if (ret.horizontalNormalizedPosition > pos)
                {
                    ret.horizontalNormalizedPosition = pos;

                    UIMod mod = this.transform.GetComponentInParent<UIMod>();
                    UIScrollView uiscroll = this.transform.GetComponent<UIScrollView>();
                    if (mod != null && uiscroll != null)
                    {
                        mod.OnEvent(160, uiscroll.controlID, curIndex, pageLst[curIndex]);
                    }
                    ResetSpeed();
                    break;
                }
            }

            yield return new WaitForEndOfFrame();
        }
    }

    Vector2 pos = new Vector2();

    public void OnBeginDrag(PointerEventData eventData)
    {
        pos.x = eventData.position.x;
        pos.y = eventData.position.y;
    }
    public void OnDrag(PointerEventData eventData)
    {
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // A release left of the press advances one page; anything else, including no horizontal
        // movement, goes back one.
        int add = -1;
        if (eventData.position.x < pos.x)
        {
            add = 1;
        }

        Page2Index(curIndex + add);
    }
}
