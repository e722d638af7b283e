/*
 * Cycles a UIImage through a sprite array on the physics tick, either looping or stopping on the
 * last sprite. Awake turns the frame rate into a per-frame interval and caches the image.
 * FixedUpdate adds up fixed time and moves to the next sprite each time the interval is reached.
 * SetFps changes the rate or pauses playback, and Replay restarts from index zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageFrames: MonoBehaviour
{
    public Sprite[] m_Sps;//贴图数组
    public bool isOnce = false;//是否一次性
    public int m_Fps = 16;//每秒播放帧数
    
    private float m_TimeInter = 0f;//播放时间间隔
    private float m_Dtime = 0f;//已播放时间累积
    private int m_Index = 0;//当前帧数
    private bool m_isPause = false;//是否暂停
    private UIImage m_Sprite;

    private void Awake()
    {
        // Seconds per frame: the default 16 fps gives 0.0625 s.
        m_TimeInter = 1.0f/(float)m_Fps;
        m_Sprite = gameObject.GetComponent<UIImage>();
    }
                            

    void FixedUpdate()
    {
        if (m_isPause)
            return;
        m_Dtime += Time.fixedDeltaTime;
        if (m_Dtime >= m_TimeInter)
        {
            // The total is reset to zero rather than reduced by the interval, so the overshoot is
            // lost. With a 0.02 s fixed step and a 0.0625 s interval, the sprite changes every
            // fourth tick (0.08 s).
            m_Dtime = 0f;
            m_Index++;
            //播放循环
            if (m_Index>=m_Sps.Length)
            {
                if (!isOnce)
                    m_Index = 0;
                else
                {
                    // In one-shot mode the index stays clamped to the last sprite, and that sprite
                    // is assigned again at each interval.
                    if(m_Index>=m_Sps.Length)
                        m_Index = m_Sps.Length-1;
                }
            }
          
            m_Sprite.sprite = m_Sps[m_Index];
        }
    }

    public int fps
    {
        get { return m_Fps; }
        set { SetFps(value); }
    }
    
    public void SetFps(int Fps)
    {
        // A zero or negative value only pauses playback. m_Fps keeps its old value, so the fps
        // getter still reports the previous rate.
        if (Fps>0)
        {
            m_Fps = Fps;
            m_isPause = false;
            m_TimeInter = 1.0f/(float)m_Fps;
        }
        else
        {
            m_isPause = true;
        }
    }

    /// <summary>
    /// 重新播放
    /// </summary>
    public void Replay()
    {
        m_isPause = false;
        m_Index = 0;
        m_Dtime = 0f;
    }
}
