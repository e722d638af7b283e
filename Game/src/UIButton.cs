/*
 * Extends the UI Button so that pointer activity is reported to the nearest parent UIMod as
 * numbered events tagged with controlID. A click arriving within 0.1 seconds of the previous one
 * is dropped. An accepted click can open url, requests soundPath playback through a message handed
 * to ILCodeHelper, then sends UI_PUSH and UI_BTNCLICK. OnPointerDown starts a GTime stopwatch and
 * a repeating timer whose ticks call OnPressHold; once the hold passes a threshold it raises
 * UI_LONG_PUSH and flags the press so that the click which follows is skipped. With isScale the
 * target shrinks while pressed and bounces on release. The button also registers a red-dot object
 * and can gray its images.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// UIButton
/// </summary>
/// 
public class UIButton : Button
{
    public delegate void ParamsAction(params object[] arguments);

    /// <summary>
    /// 控件ID
    /// </summary>
    public int controlID = 0;

    /// <summary>
    /// 值
    /// </summary>
    public long value = 0;

    public string url = "";

    public string soundPath = "";
    public UIMod uiMod;
    /// <summary>
    /// 红点事件绑定名
    /// </summary>
    public string redName;
    /// <summary>
    /// 红点物体
    /// </summary>
    public Transform red;

    /// <summary>
    /// 是技能按钮
    /// </summary>
    public bool IsSkillType;

    /// <summary>
    /// 是技能类型的长按
    /// </summary>
    public bool IsUILongPress;



    protected override void Start()
    {
        base.Start();

        // pressed and maxSize start as factors and become absolute scales once; for example, a
        // target at scale 2 gives pressed 1.88, maxSize 2.1 and normal 2.
        if (!mStarted)
        {
            mStarted = true;
            if (tweenTarget == null)
            {
                tweenTarget = transform;
            }

            mScale = tweenTarget.localScale;

            var x = mScale.x;
            var y = mScale.y;
            var z = mScale.z;
            pressed = new Vector3(x * pressed.x, y * pressed.y, z * pressed.z);
            maxSize = new Vector3(x * maxSize.x, y * maxSize.y, z * maxSize.z);
            normal = mScale;
        }

        // OnEnable runs the same lookup, so uiMod is usually set before the first press.
        if (uiMod == null) uiMod = gameObject.GetComponentInParent<UIMod>();
    }


    public bool isScale = false;
    private Vector3 mScale;
    private Vector3 maxSize = new Vector3(1.05f, 1.05f, 1.05f);

    private float PressedToMaxDuration = 0.05f;
    private float MaxToNormalDuration = 0.02f;

    private bool HavePressed = false;

    private Vector3 pressed = new Vector3(0.94f, 0.94f, 0.94f);
    private Vector3 normal = new Vector3(1f, 1f, 1f);
    private float duration = 0.05f;

    private Transform tweenTarget;

    /// <summary>
    /// The values are captured when the listener is added and passed unchanged to the action on
    /// every click.
    /// </summary>
    public void AddListener(ParamsAction _a, params object[] values)
    {
        onClick.AddListener(() =>
        {
            _a(values);
        });
    }

    public void RemoveListener()
    {
        // Removes every listener added at run time, including all of those added through
        // AddListener.
        onClick.RemoveAllListeners();
    }

    private bool m_IsLongPressed = false;

    public object btnParam;

    public override void OnPointerClick(PointerEventData eventData)
    {
        // Unscaled time keeps the 0.1-second gap valid when timeScale is changed; clicks at 5.00
        // and 5.08 keep only the first.
        if (Time.unscaledTime - clickInterval < .1f) return;
        clickInterval = Time.unscaledTime;
        base.OnPointerClick(eventData);

        // Click events need an interactable button, a UIMod, and no long press during this press.
        if (IsInteractable() && uiMod != null && !m_IsLongPressed)
        {
            if (!string.IsNullOrEmpty(url))
            {
                uiMod.OnEvent((int)UIEventName.UI_OPEN_WEB, controlID, url);
            }

            if (!string.IsNullOrEmpty(soundPath))
            {
                //播放点击音效
                string url = "https://audio-cdn.example/Audio/WFAudio/" + soundPath + ".mp3";
                // The sound URL goes in a message, and ILParams is cleared first so that DoMsg
                // finds only this message in the list.
                RecvMsg msg = new RecvMsg();
                msg.ID = -100001;
                msg.m_Data = new Selrevio.NetResponse();
                msg.m_Data.data = url;
                ILParams.Clear();
                ILParams.ms_SysParamList.Add(msg);
                ILCodeHelper.Get().DoFunc("DoMsg");
            }

            if (IsSkillType)
            {
                if (m_IsLongPressed)
                {
                    m_IsLongPressed = false;
                    return;
                }
            }

            // UI_PUSH carries value and UI_BTNCLICK carries the pointer event, in that order.
            uiMod.OnEvent((int)UIEventName.UI_PUSH, controlID, value);


            uiMod.OnEvent((int)UIEventName.UI_BTNCLICK, controlID, eventData);
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (!IsInteractable() || uiMod == null) return;


        if (m_Tm == null)
            m_Tm = new GTime();

        m_Tm.Start();

        // Reset on every press so that an earlier long press does not suppress this click.
        m_IsLongPressed = false;

        // The old timer is removed first, which keeps at most one hold timer per button.
        if (m_Timer != null)
        {
            TimerManager.Instance.RemoveTimer(m_Timer);
        }

        // Ticks every 0.1 seconds for IsUILongPress, otherwise every 0.01 seconds; the "this !=
        // null" check uses Unity's null comparison, which skips ticks after the component has been
        // destroyed.
        m_Timer = TimerManager.Instance.CreateTimer(TimerType.LOCAL, true, IsUILongPress ? 0.1f : 0.01f, () =>
        {
            if (this != null)
            {
                OnPressHold(eventData.position);
            }
        });


        uiMod.OnEvent((int)UIEventName.UI_PRESS, controlID, 0);


        if (!isScale) return;

        Scale(pressed);
        HavePressed = true;

    }

    void OnPressHold(Vector2 screenPos)
    {
        if (m_Tm == null) return;
        // The threshold is 0.2 seconds for IsUILongPress and 0.5 seconds otherwise, measured by
        // the stopwatch started on pointer down.
        if (m_Tm.PassOnce(IsUILongPress ? 0.2f : 0.5f))
        {
            m_IsLongPressed = true;
            if (IsUILongPress)
            {
                uiMod.OnEvent((int)UIEventName.UI_LONG_PUSH, controlID, value);

                // The extra string event is sent only when btnParam has been set.
                if (btnParam != null) uiMod.OnEvent((int)UIEventName.UI_LONG_STRING_PUSH, controlID, btnParam);
            }
            else
            {
                // A plain long press reports the screen position from the pointer-down event data.
                uiMod.OnEvent((int)UIEventName.UI_LONG_PUSH, controlID, screenPos);
            }
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (!IsInteractable() || uiMod == null) return;

        if (m_Tm != null) m_Tm.Stop();

        // UI_RELEASE is sent only when a hold timer has been created; UI_PRESSUP follows on every
        // accepted release.
        if (m_Timer != null)
        {
            TimerManager.Instance.RemoveTimer(m_Timer);
            uiMod.OnEvent((int)UIEventName.UI_RELEASE, controlID, 0);
        }

        uiMod.OnEvent((int)UIEventName.UI_PRESSUP, controlID, 1);


        if (!isScale) return;

        PlayOnPointUpEffect();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Plays the release bounce when the button is disabled mid-press, so the target does not
        // stay shrunk.
        if (HavePressed) PlayOnPointUpEffect();

        if (m_Timer != null)
        {
            TimerManager.Instance.RemoveTimer(m_Timer);
            m_Timer = null;
        }
    }

    private void PlayOnPointUpEffect()
    {
        HavePressed = false;
        if (tweenTarget == null) return;
        // Grows to maxSize in 0.05 seconds, then returns to normal in 0.02 seconds.
        tweenTarget.DOScale(maxSize, PressedToMaxDuration).OnComplete(() => tweenTarget.DOScale(normal, MaxToNormalDuration));
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (uiMod == null) uiMod = gameObject.GetComponentInParent<UIMod>();
        // Registers the red-dot object under redName with the UIMod when both are set.
        if (redName != "" && red!=null && uiMod != null)
        {
            uiMod.OnRedEvent(redName, red.gameObject);
        }

        if (m_Timer != null)
        {
            TimerManager.Instance.RemoveTimer(m_Timer);
            m_Timer = null;
        }
    }

    /// <summary>
    /// 刷新红点事件
    /// </summary>
    public void RefreshRed()
    {
        if (redName != "" && red != null)
        {
            uiMod.OnRedEvent(redName, red.gameObject);
        }
    }

    private void Scale(Vector3 to)
    {
        if (tweenTarget == null) return;
        // A non-interactable button tweens back to normal instead of shrinking.
        if (!interactable)
        {
            to = normal;
        }
        tweenTarget.DOScale(to, duration);
    }

    private float clickInterval = 0;


    private bool mStarted = false;

    private bool _isGray = false;

    public bool IsGray
    {
        set
        {
            _isGray = value;
            SetGray(_isGray);
        }
        get { return _isGray; }
    }


    private void SetGray(bool isG)
    {

        // Covers the active UIImage components on this object and its children.
        UIImage[] images = transform.GetComponentsInChildren<UIImage>();

        if (images != null)
        {
            for (int i = 0; i < images.Length; i++)
            {
                images[i].isGray = isG;
            }
        }
    }


    protected virtual void OnDestroy()
    {
        if (m_Timer != null)
        {
            TimerManager.Instance.RemoveTimer(m_Timer);
            m_Timer = null;
        }

        if (m_Tm != null)
        {
            m_Tm.Stop();
            m_Tm = null;
        }

    }

    private GmTimer m_Timer = null;  // 界面连续按键
    /// <summary>
    /// Stopwatch started on each press and read by OnPressHold.
    /// </summary>
    private GTime m_Tm = null;
}
