/*
 * Loops a UIImage through Frames at Fps from Update. When Duration is positive it plays until the
 * total elapsed time exceeds Duration, then shows the last frame and disables itself. When
 * Duration is zero or less it loops forever, and OnEnable rewinds it to the first frame. With
 * fewer than two frames nothing animates, and the timed mode then never ends.
 */
using UnityEngine;

public class UIImageFrame : MonoBehaviour
{
    //帧数
    public float Fps = 15f;
    public Sprite[] Frames;
    public float Duration;
    private UIImage img;
    
    
    //计时
    private float dtm = 0;
    /// <summary>
    /// Worked out from Fps only when it is still zero and never recomputed, so a change to Fps
    /// after the first Update has no effect.
    /// </summary>
    private float intertm = 0;
    //序号
    private int index = 0;
    private float _totalTime = 0;//总计时器
    void Awake()
    {
        img = this.gameObject.GetComponent<UIImage>();
        
    }
    
    void Update()
    {
        if (Duration>0)
        {
            // Before disabling, the total is cleared, so enabling the component again plays for
            // another full Duration. The index is not rewound.
            if (_totalTime > Duration)
            {
                this.enabled = false;
                _totalTime = 0;
                img.sprite = Frames[Frames.Length - 1];
            }
            else
            {
                //帧数执行
                if (Frames == null || Frames.Length < 2)
                {
                    return;
                }
                if (intertm <= 0)
                {
                    intertm = 1f / Fps;
                }
                dtm += Time.deltaTime;
                _totalTime += Time.deltaTime;
                if (dtm >= intertm)
                {
                    // Clearing rather than subtracting drops the overshoot. At 15 fps the interval
                    // is about 0.067 s, so with 0.02 s frames the sprite changes every fourth
                    // frame (0.08 s).
                    dtm = 0;
                    index++;
                    if (index >= Frames.Length)
                    {
                        index = 0;
                    }
                    img.sprite = Frames[index];
                }
            }
        }
        else
        {
            //帧数执行
            if (Frames == null || Frames.Length < 2)
            {
                return;
            }
            if (intertm <= 0)
            {
                intertm = 1f / Fps;
            }
            dtm += Time.deltaTime;
            _totalTime += Time.deltaTime;
            if (dtm >= intertm)
            {
                dtm = 0;
                index++;
                if (index >= Frames.Length)
                {
                    index = 0;
                }
                img.sprite = Frames[index];
            }
        }
        
    }

    private void OnEnable()
    {
        // Only looping mode rewinds on enable. A timed animation resumes from its current index.
        if (Duration<=0)
        {
            index = 0;
            img.sprite = Frames[index];
            dtm = 0;
        }
    }
}
