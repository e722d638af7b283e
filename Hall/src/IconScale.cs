/*
 * Pinch-resizes a RectTransform with two fingers and closes DlgShowImage when a single finger
 * lifts outside a pinch. SetScaleData records the base size and the min and max multiples. During
 * a pinch the size changes by the finger-distance change times ratio, within a slack band. After
 * all fingers lift, the size snaps back to the min or max multiple if it passed one. Start calls
 * SetScaleData with defaults, so a later call resets the base to the size at that moment.
 */
using UnityEngine;

public class IconScale : MonoBehaviour
{
    private float ratio;
    
    private float multiple_min; 
    private float multiple_max;

    private RectTransform rectTransform;

    private Touch oldTouch1; //上次触摸点1(手指1)  
    private Touch oldTouch2; //上次触摸点2(手指2)  
    private Touch newTouch1; //当前触摸点1(手指1)  
    private Touch newTouch2; //当前触摸之点2(手指2)

    private Vector2 initV2; 
    
    /// <summary>
    /// Set once a two-finger frame passes the baseline step. It blocks the close-on-lift until all
    /// fingers are up.
    /// </summary>
    bool isScale = false;
    /// <summary>
    /// During a gesture the width may go 20% past the limits, from 0.8 × min to 1.2 × max; the snap
    /// on release pulls it back.
    /// </summary>
    private float scaleAdd = 1.2f;
    private float scaleSub = 0.8f;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();

        if (rectTransform == null)
        {
            Debugger.LogError("IconScale no find RectTransform");
            return;
        }

        SetScaleData();
    }

    public void SetScaleData(float _multiple_min = 1, float _multiple_max = 2.5f, float _ratio = 3f)
    {
        ratio = _ratio;
        multiple_min = _multiple_min;
        multiple_max = _multiple_max;

        // Base size for every limit, captured when this method runs, so calling it after a resize
        // shifts the limits.
        initV2 = rectTransform.sizeDelta;
    }

    void Update()
    {
        if (rectTransform == null)
        {
            Debugger.LogError("IconScale no find RectTransform");
            return;
        }
        //看看有木有关闭
        if (Input.touchCount == 1 && !isScale)
        {
            // A single-finger lift closes the dialog unless a pinch is still pending.
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                DlgShowImage._ins.Close();
            }
        }


        if (Input.touchCount == 2)
        {
            newTouch1 = Input.GetTouch(0);
            newTouch2 = Input.GetTouch(1);
            // A newly added second finger only sets the baseline, so the first frame of a pinch
            // causes no jump.
            if (newTouch2.phase == TouchPhase.Began)
            {
                oldTouch2 = newTouch2;
                oldTouch1 = newTouch1;
                return;
            }

            isScale = true;
            //计算老的两点距离和新的两点间距离，变大要放大图片，变小要缩放图片  
            float oldDistance = Vector2.Distance(oldTouch1.position, oldTouch2.position);
            float newDistance = Vector2.Distance(newTouch1.position, newTouch2.position);

            //两个距离之差，为正表示放大手势， 为负表示缩小手势  
            float offset = newDistance - oldDistance;


            // Changes under 3 units neither resize nor move the baseline, so a slow pinch builds
            // up until it passes 3.
            if (Mathf.Abs(offset) >= 3)
            {
                // Both axes grow by the same amount. For example, an offset of 10 with ratio 3
                // adds 30 to both width and height, which changes the aspect ratio.
                float scaleFactor = offset * ratio;
                Vector2 v2 = rectTransform.sizeDelta;
                Vector2 v2_New = new Vector2(v2.x + scaleFactor, v2.y + scaleFactor);

                if (v2_New.x > initV2.x * multiple_min * scaleSub && v2_New.x < initV2.x * multiple_max * scaleAdd)
                {
                    rectTransform.sizeDelta = new Vector2(v2_New.x, v2_New.y);
                }

                //备份上一次触摸点的位置，用于对比  
                oldTouch1 = newTouch1;
                oldTouch2 = newTouch2;
            }
        }
        else if (Input.touchCount == 0)
        {
            if (isScale)
            {
                //改变大小替换大小
                Vector2 v2 = rectTransform.sizeDelta;

                // Only width is compared. For example, with initV2 at 100 × 200 and min 1, a width
                // of 90 snaps back to 100 × 200.
                if (v2.x <= initV2.x * multiple_min)
                {
                    rectTransform.sizeDelta = initV2 * multiple_min;
                }

                if (v2.x >= initV2.x * multiple_max)
                {
                    rectTransform.sizeDelta = new Vector2(initV2.x * multiple_max, initV2.y * multiple_max);
                }

                //设置为从来不动
                isScale = false;
            }
        }
    }
}
