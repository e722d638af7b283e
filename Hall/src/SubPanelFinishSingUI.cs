/*
 * Shows the result card after a song: singer avatar, nickname, song name, score and four grade
 * counts from a Msg117Stage message. A confirm button counts down each second and closes the card
 * when time runs out. The button is shown only to the user who sang. Closing by button or
 * countdown removes the timer and calls TryShow on the linked prompt panel, so SetSubUIPanel must
 * run before the card can close.
 */
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using Selrevio;
using UnityEngine;

public class SubPanelFinishSingUI
{
    private readonly GameObject _Obj;
    private readonly UIImage _HeadIcon;
    private readonly UIText _NickName;
    private readonly UIText _SongName;
    private readonly UIText _Score;
    private readonly UIButton _BtnSure;
    private readonly UIText _TxtBtnSure;
    private GmTimer _Timer;
    private int _CountDown;

    private SubPanelBeginSingTips _BeginSingTips;
    /// <summary>
    /// Indices 0 to 3 hold the Perfect, Great, Good and Miss counts, in the order the constructor
    /// adds them.
    /// </summary>
    IList<UIText> _GradeList = new List<UIText>(4);

    public SubPanelFinishSingUI(GameObject go)
    {
        _Obj = go;
        _HeadIcon = go.transform.Find("Content/Mask/head").GetComponent<UIImage>();
        _NickName = go.transform.Find("Content/NickName").GetComponent<UIText>();
        _SongName = go.transform.Find("Content/SingName").GetComponent<UIText>();
        _Score = go.transform.Find("Content/Score").GetComponent<UIText>();
        _BtnSure = go.transform.Find("BtnSure").GetComponent<UIButton>();
        _TxtBtnSure = _BtnSure.transform.Find("UIText").GetComponent<UIText>();

        _GradeList.Add(go.transform.Find("Content/Grade/Perfect/Text").GetComponent<UIText>());
        _GradeList.Add(go.transform.Find("Content/Grade/Great/Text").GetComponent<UIText>());
        _GradeList.Add(go.transform.Find("Content/Grade/Good/Text").GetComponent<UIText>());
        _GradeList.Add(go.transform.Find("Content/Grade/Miss/Text").GetComponent<UIText>());

        _BtnSure.onClick.RemoveAllListeners();
        _BtnSure.onClick.AddListener(_OnClickBtnSureEvt);
    }

    private void _OnClickBtnSureEvt()
    {
        SetActive(false);
    }

    public void SetMsg117Stage(Msg117Stage msg)
    {
        // Removes the previous countdown so a repeated message doesn't leave two timers ticking.
        if (_Timer != null)
        {
            TimerManager.Instance.RemoveTimer(_Timer);
        }

        bool mySong = msg.song_info.uid.Equals(Selrevio.Const.Store.userData.uid.ToString());
        // Other users get no button and wait for the countdown instead.
        _BtnSure.gameObject.SetActive(mySong);
        // With countdown 5 the label first reads 确定5 and the field starts at 4; ticks show 3, 2, 1
        // and 0, and the fifth tick takes it to -1, shows 0 and closes the card about 5 seconds
        // in.
        _CountDown = msg.countdown - 1;
        _Timer = TimerManager.Instance.CreateTimer(TimerType.NoScale, true, 1, () =>
        {
            _CountDown--;
            var cd = _CountDown < 0 ? 0 : _CountDown;
            _TxtBtnSure.text = $"确定{cd}";
            if (_CountDown < 0)
            {
                SetActive(false);
            }
        });
        HttpLoad.inst.LoadGif(msg.song_info.avatar, _HeadIcon);
        _NickName.text = msg.song_info.nickname;
        _SongName.text = msg.song_info.name;
        _Score.text = msg.song_info.score.ToString();
        _TxtBtnSure.text = $"确定{msg.countdown}";
        // The message fields map in reverse: grade_1 fills Miss at index 3, and grade_4 fills
        // Perfect at index 0.
        _GradeList[3].text = $"X{msg.song_info.grade_1}";
        _GradeList[2].text = $"X{msg.song_info.grade_2}";
        _GradeList[1].text = $"X{msg.song_info.grade_3}";
        _GradeList[0].text = $"X{msg.song_info.grade_4}";
    }

    public void SetActive(bool active)
    {
        _Obj.SetActive(active);
        if (!active)
        {
            if (_Timer != null)
            {
                TimerManager.Instance.RemoveTimer(_Timer);
            }
            // TryShow returns without showing anything if the prompt currently holds no song.
            _BeginSingTips.TryShow();
        }
    }

    public bool IsActive()
    {
        // activeSelf reflects only this object's own flag, not whether its parents are active.
        return _Obj.activeSelf;
    }

    public void SetSubUIPanel(SubPanelBeginSingTips subPanelBeginSingTips)
    {
        _BeginSingTips = subPanelBeginSingTips;
    }
}
