/*
 * Lays out the child UI elements evenly around an ellipse and turns them one slot per move,
 * triggered by the buttons, scroll input or a timer. DoLeft and DoRight set the direction through
 * the sign of rateSpeed and start a move. Update advances angle each frame until exactly one slot
 * has been covered, calling ResetPos to recompute each child's position, scale and draw order.
 * When a move ends, the front item's index is stored and sent to the parent UIMod.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIEllipseMove : MonoBehaviour
{
    public UIButton btnLeft;
    public UIButton btnRight;
    public UIImage scrollImg;       //可滚动的区域
    public Transform[] childs;
    public float Lr = 500;          //长半轴
    public float Sr = 300;          //短半轴
    public float rateSpeed = 100;   //旋转速度,可调正负来调节方向
    public float heightScallMax = 1;
    public float heightScallMin = 0.5f;
    /// <summary>
    /// At 270 degrees the first child sits at the bottom of the ellipse, at (0, -Sr).
    /// </summary>
    float angle = 270;              //起始角度
    [HideInInspector]
    public int curIndex;
    [HideInInspector]
    public UIMod uiMod;
    public bool isAutoMove = false;
    public float AutoTimeInter = 5;    //自动移动时间间隔

    private void Start()
    {
        if (uiMod == null)
        {
            uiMod = this.gameObject.GetComponentInParent<UIMod>();
        }
        aMtimer = 0;
        dAngle = 0;
        ResetPos();
        if (btnLeft != null)
        { 
            btnLeft.onClick.AddListener(() =>
            {
                DoLeft();
            });
        }
        if (btnRight != null)
        {
            btnRight.onClick.AddListener(() =>
            {
                DoRight();
            });
        }

        if (scrollImg != null)
        {
        }
    }

    private float _Dangle=0;        //每个物品转动到下一个物品的角度
    bool isMove = false;            //是否在转动
    float aMtimer = 0;
    private float dAngle = 0;
    private void Update()
    {
        // The auto timer only counts while no move is running.
        if (isAutoMove && !isMove )
        {
            aMtimer += Time.deltaTime;
            if(aMtimer > AutoTimeInter)
            {
                aMtimer = 0;
                isMove = true;
                // ResetPos adds a full 360 degrees to angle on every call (one _Dangle per child),
                // so the modulo keeps it bounded before each new move.
                angle %= 360;
            }
        }

        if (isMove)
        {
            var d = rateSpeed * Time.deltaTime;
            dAngle += d;
            // Overshoot is trimmed so a move covers exactly one slot. With 4 children, _Dangle is
            // 90: if dAngle reaches 92 on a step where d is 3, temp is 2 and d becomes 1, giving
            // exactly 90.
            if (Mathf.Abs(dAngle) >= _Dangle)
            {
                isMove = false;
                var temp = Mathf.Abs(dAngle) - _Dangle;
                dAngle = 0;
                if (d < 0)
                {
                    temp *= -1;
                }
                d -= temp;
            }

            angle += d;
            ResetPos(isMove);
        }
    }

    public void ResetPos(bool bMove = false)
    {
        if (childs != null)
        {
            m_List.Clear();
            _Dangle = 360f / childs.Length;

            for (int i = 0; i < childs.Length; i++)
            {
                var tr = childs[i];
                m_List.Add(tr);
                var deg = angle / 180 * Mathf.PI;

                float x = Lr * Mathf.Cos(deg);
                float y = Sr * Mathf.Sin(deg);

                childs[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);

                // y/Sr runs from -1 to 1, so rs runs from 1 at the bottom to 0 at the top. The
                // bottom child gets heightScallMax and the top child gets heightScallMin.
                var sh = childs[i].GetComponent<RectTransform>().anchoredPosition.y / Sr;
                sh--;
                var rs = Mathf.Abs(sh) / 2f;

                rs = Mathf.Lerp(this.heightScallMin, this.heightScallMax, rs);

                childs[i].GetComponent<RectTransform>().transform.localScale = new Vector3(rs, rs, 1);

                angle += _Dangle;
            }

            // Sorting by world y in descending order draws higher children first, so the lowest
            // child ends up last and rendered on top.
            m_List.Sort((Transform tr, Transform tr2) =>
            {
                var diff = -1;
                return diff * tr.position.y.CompareTo(tr2.position.y);
            });

            for (int i = 0; i < m_List.Count; i++)
            {
                var tr = m_List[i];
                tr.GetComponent<RectTransform>().SetSiblingIndex(i);
            }

            if (!bMove)
            {
                // The front child is the last one in the sorted list.
                curIndex = FindCurIndex(m_List[m_List.Count - 1]);

                if (uiMod != null)
                {
                    uiMod.OnEvent((int)EventID.UIEvent.MenuScroll2, curIndex, 0);
                }
            }
        }
    }

    private int FindCurIndex(Transform Tr)
    {
        for(int i=0;i< childs.Length; i++)
        {
            if(Tr == childs[i])
            {
                return i;
            }
        }
        // Falls back to 0 if the transform isn't one of the children.
        return 0;
    }

    private List<Transform> m_List = new List<Transform>();
    public void DoLeft()
    {

        isMove = true;
        angle %= 360;
        if (rateSpeed > 0)
            rateSpeed *= -1;
    }
    public void DoRight()
    {

        isMove = true;
        angle %= 360;
        if (rateSpeed < 0)
            rateSpeed *= -1;
    }

    public void OnScroll(Vector2 V)
    {
        // A zero x value counts as a move to the right.
        if (V.x < 0)
        { DoLeft(); }
        else
        { DoRight(); }
    }
}
