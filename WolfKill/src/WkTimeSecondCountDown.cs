/*
 * SetTimer arms the countdown and shows the fill image and, when isShowText is set, the text.
 * Update then drains the remaining time every frame. Each frame it refreshes the fill amount,
 * rewrites the text in whole seconds, mm:ss or tenths, and passes the remaining seconds to the
 * per-frame callback. At zero, the timer stops, hides the image and calls onFinish once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down on unscaled frame time, so a pause (Time.timeScale 0) does not stop it, draining
/// a fill image and writing the remaining time; disabling cancels it without calling onFinish.
/// </summary>
public class WkTimeSecondCountDown : MonoBehaviour
{
    public UIImage _Img;
    public UIText _text;
    public bool reverseImgVal = false;
    public bool isShowSecond = true;//是否在UIText中显示倒计时秒数
    public bool isTimeOnlySecond = true;//是否只显示秒数
    public bool isShowText = true;//是否需要显示文本
    string extra = "";//根据倒计时变化变化的部分前带每次参加传入的字符串
    string _formatStr = "";

    private bool _start = false;

    private float _duration = 0;
    private float _MaxDuration = 0;
    private Action _onFinish = null;
    private Action<float> _everyCountAction = null;

    
    
    #region 接口方法
    /// <summary>
    /// 设置定时器
    /// </summary>
    /// <param name="duration">限(秒)</param>
    /// <param name="extraName">每次刷新倒计时间额外增加的字符串</param>
    /// <param name="fromatStr">普通字符串可在format中定义，格式方式为"ABC{0}",可先格式化自己的字符串，然后在传进来增加</param>
    public void SetTimer(float duration, string extraName,string fromatStr, Action onFinish = null, Action<float> everyCountAction = null)
    {
        extra = extraName;
        _formatStr = fromatStr;
        // A zero or negative duration hides the image and text and leaves the timer stopped;
        // callbacks passed in this call are not stored.
        if (duration <= 0)
        {
            Debugger.LogError("kejiannnn");
            _start = false;
            if (_Img != null)
            {
                _Img.enabled = true;
                _Img.gameObject.SetActive(false);
            }

            if (_text != null)
            {
                _text.gameObject.SetActive(false);
            }
        }
        else
        {
            if (_Img != null)
            {
                _Img.enabled = true;
                _Img.gameObject.SetActive(true);
            }

            if (_text != null)
            {
                _text.gameObject.SetActive(isShowText);
            }

            _start = true;
            _MaxDuration = duration;
            _duration = duration;
            _onFinish = onFinish;
            _everyCountAction = everyCountAction;
        }
    }

    #endregion

    public void SetFillImgEnable(bool isEnable)
    {
        if (_Img != null)
        {
            _Img.enabled = isEnable;
        }
    }
    
    /// <summary>
    /// With nothing assigned in the inspector, falls back to a UIImage and a UIText on this same
    /// object.
    /// </summary>
    void Awake()
    {
        if (_Img == null)
        {
            _Img = GetComponent<UIImage>();
        }
        
        if (_text == null)
        {
            _text = GetComponent<UIText>();   
        }
    }
    
    void OnDisable()
    {
        _start = false;
        _onFinish = null;
        _everyCountAction = null;
        if(_Img != null)
            _Img.gameObject.SetActive(false);
        if(_text != null)
            _text.gameObject.SetActive(false);
    }

    void Update()
    {
        if (!_start)
        {
            return;
        }

        _duration -= Time.unscaledDeltaTime;

        // The finishing frame clamps to 0 and still runs the fill, text and per-frame updates
        // below, so the display ends on zero and everyCountAction receives 0.
        if (_duration <= 0)
        {
            _duration = 0f;
            _start = false;
            if (_Img != null)
            {
                _Img.gameObject.SetActive(false);
            }

            if (_onFinish != null)
            {
                _onFinish();
            }
            else
            {
                Debugger.LogError("_onFinish");
            }
        }

        if (_Img != null)
        {
            // a is the remaining fraction. Example: max 10 and remaining 2.5 give a fill of 0.25,
            // or 0.75 with reverseImgVal, which fills up as time passes.
            var a = _duration / _MaxDuration;
            _Img.fillAmount = reverseImgVal ? 1- a : a;
        }

        if (_text != null && isShowText)
        {
            if (isShowSecond)
            {
                string s = string.Empty;
                if (isTimeOnlySecond)
                {
                    // Floors to whole seconds, so 2.9 seconds left shows "2".
                    s = GetSeconds((Int64)Math.Floor(_duration));
                }
                else
                {
                    s = GetTime((Int64) Math.Floor(_duration));
                }

                if (_formatStr != null)
                {
                    // _formatStr receives the time string as {0}, and extra is prepended to the
                    // formatted result.
                    _text.text = extra + string.Format(_formatStr, s);
                }
                else
                {
                    _text.text = extra + s;
                }
                
            }
            else
            {
                // Truncates to tenths of a second. Example: 2.57 gives 25, which shows as "2.5".
                int _timerCount = (int) (_duration * 10);

                int right = _timerCount % 10;

                string s = string.Format("{0}.{1}", _timerCount / 10, right);
                
                if (_formatStr != null)
                {
                    _text.text = extra + string.Format(_formatStr, s);
                }
                else
                {
                    _text.text = extra + s;
                }
            }
        }

        _everyCountAction?.Invoke(_duration);
    }

    string GetTime(Int64 time)
    {
        string minute = "";
        string second = "";
        // Splits whole seconds into zero-padded minutes and seconds. Example: 125 gives "02:05".
        // Minutes are not wrapped into hours, so 6000 seconds gives "100:00".
        Int64 minuteTime = time / 60;
        if (minuteTime < 10)
        {
            minute = string.Format("0{0}", minuteTime);
        }
        else
        {
            minute = minuteTime.ToString();
        }

        Int64 secondTime = time % 60;
        if (secondTime < 10)
        {
            second = string.Format("0{0}", secondTime);
        }
        else
        {
            second = secondTime.ToString();
        }

        return minute + ":" + second;
    }

    string GetSeconds(Int64 time)
    {
        return time.ToString();
    }
}
