/*
 * Shows a countdown as a fill image and a number, and calls back every frame and once at zero.
 * SetTimer starts it and shows both objects; Update subtracts frame time, refreshes the fill ratio
 * and text, and at zero stops, fires the finish callback and can hide the objects. Disabling the
 * component stops the timer and drops both callbacks, so a new SetTimer call is needed afterwards.
 */
using System;
using UnityEngine;

/// <summary>
/// Counts down on unscaled frame time, so setting Time.timeScale to 0 does not stop it.
/// </summary>
public class UITimeCountDown : MonoBehaviour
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
    private bool _isZeroHide;

    public float Duration
    {
        get { return _duration; }
    }

    public void SetTimer(float duration, Action onFinish, Action<float> everyCountAction = null, bool isZeroHide = true)
    {
        _isZeroHide = isZeroHide;
        if (_Img != null)
        {
            _Img.enabled = true;
        }
        // A zero or negative duration hides the objects without storing or calling onFinish.
        if (duration <= 0)
        {
            _start = false;
            EnableObject(false);
        }
        else
        {
            EnableObject(true);
            _start = true;
            _MaxDuration = duration;
            _duration = duration;
            _onFinish = onFinish;
            _everyCountAction = everyCountAction;
            FreshText();
        }
    }

    public void SetFillImgEnable(bool isEnable)
    {
        if (_Img != null)
        {
            _Img.enabled = isEnable;
        }
    }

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
        _duration -= Time.unscaledDeltaTime;
        if (_duration <= 0)
        {
            _duration = 0;
            _start = false;
            if (_onFinish != null)
            {
                // Cleared before the call, so onFinish may call SetTimer to start a new run;
                // _start is then true again and the objects stay visible.
                Action onFinish = _onFinish;
                _onFinish = null;
                onFinish();
            }

            if (_isZeroHide && !_start)
            {
                EnableObject(false);
            }
        }
        if (_Img != null)
        {
            // Example: 2.5 of 10 seconds left gives 0.25, or 0.75 when reversed to show elapsed
            // time.
            float temp = _duration / _MaxDuration;
            _Img.fillAmount = reverseImgVal ? (1 - temp) : temp;
        }

        FreshText();

        // Also called on the frame that reaches zero, with a value of 0.
        _everyCountAction?.Invoke(_duration);
    }

    private void FreshText()
    {
        if (_text != null)
        {
            if (isShowSecond)
            {
                // Rounds down, so 2.7 seconds shows "2" and the last partial second shows "0".
                _text.text = Math.Floor(_duration).ToString();
            }
            else
            {
                // Tenths by truncation: 2.75 gives 27, shown as "2.7".
                int temp = (int)(_duration * 10);
                int temp1 = temp % 10;
                string t = string.Format("{0}.{1}", temp / 10, temp1);
                _text.text = t;
            }
        }
    }
    
    private void EnableObject(bool active)
    {
        // If Awake found these on this object, hiding them deactivates this object too.
        if (_Img != null) _Img.gameObject.SetActive(active);
        if (_text != null) _text.gameObject.SetActive(active);
    }

    public void SetEveryCountAction(Action<float> action)
    {
        _everyCountAction = action;
    }
}
