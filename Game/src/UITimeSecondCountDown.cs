/*
 * Counts a timer down each frame on unscaled time and shows it through an optional fill image and
 * an optional text with a prefix. SetTimer sets the duration and callbacks and shows both objects;
 * Update then lowers the remaining time, refreshes the fill ratio and the text, and calls the
 * per-frame action. When time runs out, the image is hidden and onFinish is called once. Disabling
 * the component cancels the countdown and drops its callbacks.
 */
using System;
using UnityEngine;

public class UITimeSecondCountDown : MonoBehaviour
{
    public UIImage _Img;
    public UIText _text;
    public bool isShowSecond = true;
    public bool reverseImgVal = false;

    private bool _start = false;
    private float _duration;
    private float _MaxDuration;
    private Action _onFinish;
    private Action<float> _everyCountAction;
    /// <summary>
    /// Prefix put before every text update.
    /// </summary>
    private string extra = "";

    /// <summary>
    /// Unlike UITimeCountDown, the text is not written until the first Update.
    /// </summary>
    public void SetTimer(float duration, string extraName, Action onFinish, Action<float> everyCountAction = null)
    {
        extra = extraName;
        // A zero or negative duration hides both objects, and the callbacks passed in are not
        // stored.
        if (duration <= 0)
        {
            _start = false;
            if (_Img != null)
            {
                _Img.enabled = true;
                _Img.gameObject.SetActive(false);
            }
            if (_text != null)
                _text.gameObject.SetActive(false);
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
                _text.gameObject.SetActive(true);
            }
            _start = true;
            // _MaxDuration is the divisor for the fill ratio; it is always positive here.
            _MaxDuration = duration;
            _duration = duration;
            _onFinish = onFinish;
            _everyCountAction = everyCountAction;
        }
    }

    public void SetFillImgEnable(bool isEnable)
    {
        if (_Img != null)
        {
            _Img.enabled = isEnable;
        }
    }

    /// <summary>
    /// References are looked up on this GameObject only when none were assigned.
    /// </summary>
    private void Awake()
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

    /// <summary>
    /// The countdown stops without calling onFinish, so SetTimer must be called again after
    /// re-enabling.
    /// </summary>
    private void OnDisable()
    {
        _start = false;
        _onFinish = null;
        _everyCountAction = null;
        if (_Img != null)
        {
            _Img.gameObject.SetActive(false);
        }
        if (_text != null)
        {
            _text.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (!_start)
            return;
        // Time.timeScale set to 0 does not pause this countdown.
        _duration -= Time.unscaledDeltaTime;
        if (_duration <= 0)
        {
            // Clamping keeps the fill at 0 and the text from going negative.
            _duration = 0;
            _start = false;
            // At zero only the image is hidden; the text stays visible with its final value.
            // _start is false, so onFinish does not repeat.
            if (_Img != null)
                _Img.gameObject.SetActive(false);
            if (_onFinish != null)
            {
                // This runs before the last fill and text refresh, so a SetTimer call inside
                // onFinish restarts the timer and its values are the ones shown.
                _onFinish();
            }
        }
        if (_Img != null)
        {
            // 30 s left of 120 gives a fill of 0.25, or 0.75 when reversed.
            float temp = _duration / _MaxDuration;
            _Img.fillAmount = reverseImgVal ? (1 - temp) : temp;
        }
        if (_text != null)
        {
            if (isShowSecond)
            {
                // Shown as minutes:seconds, e.g. 125.7 s floors to 125 and shows "02:05".
                _text.text = extra + GetTime((long)Math.Floor(_duration));
            }
            else
            {
                // Tenths are truncated: 12.39 becomes 123, shown as "12.3".
                int temp = (int)(_duration * 10);
                int temp1 = temp % 10;
                string t = string.Format("{0}.{1}", temp / 10, temp1);
                _text.text = extra + t;
            }
        }

        // Gets the remaining seconds each frame, and 0 on the last frame.
        _everyCountAction?.Invoke(_duration);
    }

    /// <summary>
    /// Minutes are not capped at 59: 3725 gives "62:05". Both fields are padded to at least two
    /// digits.
    /// </summary>
    string GetTime(long time)
    {
        string s_minute = "";
        string s_second = "";
        // For 125, this gives minute 2 and second 5.
        long minute = time / 60;
        if (minute < 10)
        {
            s_minute = string.Format("0{0}", minute);
        }
        else
        {
            s_minute = minute.ToString();
        }
        long second = time % 60;
        if (second < 10)
        {
            s_second = string.Format("0{0}", second);
        }
        else
        {
            s_second = second.ToString();
        }
        return s_minute + ":" + s_second;
    }
}
