using System;
using UnityEngine;

/// <summary>
/// A countdown on an object: from the start time down to the end time, in seconds of the frame
/// clock, telling the frame callback the time left each frame until it reaches the end.
/// </summary>
public class CountdownView : MonoBehaviour
{
    private float _startTime;
    private float _endTime;
    private float _time;
    private bool _playing;
    private Action<float> _onFrame;

    public CountdownView SetStartTime(float time)
    {
        _startTime = time;
        return this;
    }

    public CountdownView SetEndTime(float time)
    {
        _endTime = time;
        return this;
    }

    /// <summary>Starts (from the start time) or stops the countdown.</summary>
    public CountdownView Play(bool play)
    {
        _playing = play;
        _time = _startTime;
        return this;
    }

    public CountdownView SetFrameCallBack(Action<float> onFrame)
    {
        _onFrame = onFrame;
        return this;
    }

    private void Update()
    {
        if (!_playing) return;
        _time = Mathf.Max(_endTime, _time - Time.deltaTime);
        _onFrame?.Invoke(_time);
        if (_time <= _endTime) _playing = false;
    }
}
