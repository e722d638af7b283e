/*
 * Plays a video from a URL string and shows a menu, toggled by tapping, with play, pause, a
 * progress slider and time labels. The prefab holds two VideoComponent objects, but OnInit
 * activates the first, hides the second and sends every call through _videoPlayer, which points at
 * the first. The player reports state and progress through callbacks that keep the buttons, slider
 * and labels in step. Dragging the slider pauses playback and seeks, and closing stops the player
 * before popping the name stack.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DlgShowVideo : DlgBase
{
    public static DlgShowVideo _ins = new DlgShowVideo();
    private string _videoUrl;
    /// <summary>
    /// True only between a begin-drag and an end-drag on the slider; seeking happens only while it
    /// is true.
    /// </summary>
    private bool sliderSliding;

    private UIItem menuObj;
    private UISlider menuProgressSlider;
    private UIText menuProgressLabelStart;
    private UIText menuProgressLabelEnd;

    private UIButton playBtn;
    private UIButton menuPlayBtn;
    private UIButton menuPauseBtn;
    private VideoComponent _videoPlayer_avPro;
    private VideoComponent _videoPlayer_videoPlayer;
    private VideoComponent _videoPlayer;

    /// <summary>
    /// A param that is not a string throws on the cast, and null clears the URL so an earlier one
    /// is not replayed.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgShowVideo", closeF, trs, "");
        if (param != null)
        {
            _videoUrl = (string)param;
        }
        else
        {
            _videoUrl = null;
        }

        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    /// <summary>
    /// Takes components by fixed position in the related object lists, so the prefab order must
    /// match.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        RectTransform rect = Go.transform.rectTransform();
        rect.offsetMin = new Vector2(0, 0);
        rect.offsetMax = new Vector2(0, 0);
        var baseGos = m_Dlg.relatedGameObject;
        menuObj = baseGos[0].GetComponent<UIItem>();
        _videoPlayer_avPro = baseGos[1].GetComponent<VideoComponent>();
        _videoPlayer_videoPlayer = baseGos[3].GetComponent<VideoComponent>();
        playBtn = baseGos[2].GetComponent<UIButton>();

        menuPlayBtn = menuObj.relatedGameObject[0].GetComponent<UIButton>();
        menuPauseBtn = menuObj.relatedGameObject[1].GetComponent<UIButton>();
        menuProgressSlider = menuObj.relatedGameObject[3].GetComponent<UISlider>();
        menuProgressLabelStart = menuObj.relatedGameObject[2].GetComponent<UIText>();
        menuProgressLabelEnd = menuObj.relatedGameObject[4].GetComponent<UIText>();
        InitSliderEvent();

        playBtn.RemoveListener();
        playBtn.onClick.AddListener(OnPlayClick);
        menuPlayBtn.RemoveListener();
        menuPlayBtn.onClick.AddListener(OnPlayClick);
        menuPauseBtn.RemoveListener();
        menuPauseBtn.onClick.AddListener(OnPauseClick);

        _videoPlayer_avPro.SafeActive(true);
        _videoPlayer_videoPlayer.SafeActive(false);
        _videoPlayer = _videoPlayer_avPro;
        // The callbacks are registered only on the first component, the one _videoPlayer points
        // to.
        _videoPlayer.OnPlayStateChanged(OnPlayStateChanged);
        _videoPlayer.OnProgress(OnProgress);
        _videoPlayer.url = _videoUrl;
        _videoPlayer.isLooping = true;

        var VideoBtn = _videoPlayer.GetComponent<UIButton>();
        VideoBtn.RemoveListener();
        VideoBtn.onClick.AddListener(OnMenuSwitch);

        SetEvent(10, -1, OnCloseButtonClick);
        SetEvent(10, 100, OnCloseButtonClick);
    }

    /// <summary>
    /// Reuses or adds an EventTrigger on the slider. Seeking depends on sliderSliding because
    /// OnProgress also sets the slider value, which fires onValueChanged; without that check every
    /// progress update would seek.
    /// </summary>
    private void InitSliderEvent()
    {
        var trigger = menuProgressSlider.GetComponent<EventTrigger>();
        if (trigger == null)
            trigger = menuProgressSlider.gameObject.AddComponent<EventTrigger>();

        var beginDrag = new EventTrigger.Entry();
        beginDrag.eventID = EventTriggerType.BeginDrag;
        beginDrag.callback.AddListener((BaseEventData data) =>
        {
            sliderSliding = true;
            _videoPlayer.Pause();
        });
        trigger.triggers.Add(beginDrag);
        var endDrag = new EventTrigger.Entry();
        endDrag.eventID = EventTriggerType.EndDrag;
        endDrag.callback.AddListener((BaseEventData data) =>
        {
            sliderSliding = false;
            _videoPlayer.Play();
        });
        trigger.triggers.Add(endDrag);
        menuProgressSlider.onValueChanged.RemoveAllListeners();
        menuProgressSlider.onValueChanged.AddListener((float a) =>
        {
            if (sliderSliding)
                OnProcessSlide(a);
        });
    }

    /// <summary>
    /// Hides the large play button, resets the slider and the drag flag, then plays the URL given
    /// to Open.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        playBtn.gameObject.SetActive(false);
        sliderSliding = false;
        menuProgressSlider.value = 0;
        _videoPlayer.url = _videoUrl;
        _videoPlayer.Play();
    }

    private void OnMenuSwitch()
    {
        menuObj.gameObject.SetActive(!menuObj.gameObject.activeSelf);
    }

    private void OnPlayClick()
    {
        _videoPlayer.Play();
    }

    private void OnPauseClick()
    {
        _videoPlayer.Pause();
    }

    /// <summary>
    /// Writes the slider value straight into the player's progress.
    /// </summary>
    private void OnProcessSlide(float v)
    {
        _videoPlayer.progress = v;
    }

    /// <summary>
    /// Shows only the menu button that applies to the current state; the large play button appears
    /// whenever playback is paused.
    /// </summary>
    private void OnPlayStateChanged(bool isPlaying)
    {
        menuPlayBtn.gameObject.SetActive(!isPlaying);
        menuPauseBtn.gameObject.SetActive(isPlaying);
        playBtn.gameObject.SetActive(!isPlaying);
    }

    /// <summary>
    /// Shows elapsed and total time, with seconds cut to whole numbers before formatting.
    /// </summary>
    private void OnProgress(float value)
    {
        menuProgressSlider.value = value;
        menuProgressLabelStart.text = Utils.FormatSecondsToTime((int)_videoPlayer.time);
        menuProgressLabelEnd.text = Utils.FormatSecondsToTime((int)_videoPlayer.totalTime);
    }

    /// <summary>
    /// Stops playback first so the video does not keep running after the dialog closes.
    /// </summary>
    private void OnCloseButtonClick(int a, object b)
    {
        _videoPlayer?.Stop();
        Close();
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
    }

    /// <summary>
    /// The hardware back button closes the dialog only when it is the topmost UI.
    /// </summary>
    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName == mz_Name)
        {
            OnCloseButtonClick(0, null);
        }
    }
}
