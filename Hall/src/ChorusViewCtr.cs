/*
 * Drives the chorus room's small UI pieces: remaining song time, singer count, role-based buttons,
 * scrolling lyrics with a fill mask, score, countdown tips, original/accompaniment toggle and song
 * name. Each controller wraps a GameObject and finds its parts by child name or by
 * UIItem.relatedGameObject index. Most state is read from the TW_ChorusMod and TW_MusicPlayerMod
 * singletons rather than kept locally. LyricViewCtr is the hub: each UpdatePlayProgress call
 * resets cached line data on a song change, shows or hides the time, score, name and tips views,
 * and fills the lyric mask from the play position. The role-driven views only update when their
 * RoleStateChange is called.
 */
using System;
using System.Collections.Generic;
using Agora.Rtc;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GameCode.Scripts;
using GameCode.Scripts.Manager;
using TMPro;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;
using Object = UnityEngine.Object;

public class ChorusSongTimeViewCtr
{
    private readonly GameObject _ChorusSongTimeObj;
    private readonly UIText _ChorusSongTimeText;

    /// <summary>
    /// Last accepted play position; UpdateProgress drops any smaller value so the label does not
    /// move backwards, until SetActive resets it to 0.
    /// </summary>
    private long _Time;
    public ChorusSongTimeViewCtr(GameObject go)
    {
        _ChorusSongTimeObj = go;
        _ChorusSongTimeText = _ChorusSongTimeObj.GetComponentInChildren<UIText>();
    }
    public void UpdateProgress(long time)
    {
        // Equal positions pass this check, so repeating the same time still redraws the label.
        if (_Time > time)
        {
            return;
        }

        _Time = time;
        var info = IxsaRa.Singleton<TW_ChorusMod>.Inst.CurSongInfo;
        // With song info the label counts down, treating duration as seconds and time as
        // milliseconds: duration 180 and time 30000 give 180000 - 30000 = 150000. Without info the
        // elapsed time is shown unchanged.
        time = info == null ? time : info.duration * 1000L - time;
        
        _ChorusSongTimeText.SetText(HotUtils.FormatTime(time));
    }

    public void SetActive(bool active)
    {
        // Resetting here lets a new song start again from a position lower than the old one.
        _Time = 0;
        _ChorusSongTimeObj.SetActive(active);
    }
}

public class ChorusNumViewCtr
{
    private readonly GameObject _ChorusNumObj;
    private readonly UIText _ChorusNumText;
    public ChorusNumViewCtr(GameObject go)
    {
        _ChorusNumObj = go;
        _ChorusNumText = _ChorusNumObj.GetComponentInChildren<UIText>();
    }
    public void Refresh()
    {
        // A null user list counts as 0, which hides the whole counter; 3 users shows "3人合唱".
        var num = IxsaRa.Singleton<TW_ChorusMod>.Inst.ChorusUserList?.Count ?? 0;
        _ChorusNumObj.SetActive(num > 0);
        _ChorusNumText.SetText(string.Format("{0}人合唱", num));
    }
}

public class ChorusBtnGroupViewCtr
{
    private readonly GameObject _LeaderBtnSelectSongObj;
    private readonly GameObject _LeaderSongLoadProgressObj;
    private readonly GameObject _ChorusSongLoadProgressObj;
    private readonly GameObject _AudienceJoinChorusBtnObj;
    private readonly GameObject _ChorusLeaveChorusBtnObj;
    private readonly GameObject _GuestTips;
    
    private readonly UIImage _LeaderProgress;
    private readonly UIImage _ChorusProgress;
    private UIButton _JoinChorusBtn;

    /// <summary>
    /// Children are looked up by fixed names, so renaming them in the prefab breaks construction.
    /// The big-chorus check runs only here: the select-song button's label and interactable state
    /// are not re-evaluated later.
    /// </summary>
    public ChorusBtnGroupViewCtr(GameObject go)
    {
        _LeaderBtnSelectSongObj = go.transform.Find("LeaderBtnSelectSong").gameObject;
        _LeaderSongLoadProgressObj = go.transform.Find("LeaderSongLoadProgress").gameObject;
        _ChorusSongLoadProgressObj = go.transform.Find("ChorusSongLoadProgress").gameObject;
        _AudienceJoinChorusBtnObj = go.transform.Find("AudienceJoinChorusBtn").gameObject;
        _ChorusLeaveChorusBtnObj = go.transform.Find("ChorusLeaveChorusBtn").gameObject;
        _GuestTips = go.transform.Find("GuestChorusTips").gameObject;
        _LeaderProgress = _LeaderSongLoadProgressObj.transform.Find("Progress").GetComponent<UIImage>();
        _ChorusProgress = _ChorusSongLoadProgressObj.transform.Find("Progress").GetComponent<UIImage>();
        var txtLeaderBtnSelectSong = _LeaderBtnSelectSongObj.GetComponentInChildren<UIText>();
        _JoinChorusBtn = _AudienceJoinChorusBtnObj.GetComponent<UIButton>();
        
        if (IxsaRa.Singleton<TW_RoomMod>.Inst.IsBigChorus())
        {
            txtLeaderBtnSelectSong.SetText("合唱中");
            _LeaderBtnSelectSongObj.GetComponent<UIButton>().interactable = false;
        }
        else
        {
            txtLeaderBtnSelectSong.SetText("选择歌曲");
            _LeaderBtnSelectSongObj.GetComponent<UIButton>().interactable = true;
        }
    }
    
    /// <summary>
    /// Each handled role sets every button object explicitly, so the group shows one consistent
    /// layout. BackupHost changes nothing and leaves whatever the previous role showed. For
    /// Audience the join button is always shown but only clickable while the chorus module reports
    /// a host.
    /// </summary>
    public void RoleStateChange()
    {
        switch (IxsaRa.Singleton<TW_ChorusMod>.Inst.RoleState)
        {
            case ChorusRoleState.None:
                _LeaderBtnSelectSongObj.SetActive(false);
                _LeaderSongLoadProgressObj.SetActive(false);
                _ChorusSongLoadProgressObj.SetActive(false);
                _AudienceJoinChorusBtnObj.SetActive(false);
                _ChorusLeaveChorusBtnObj.SetActive(false);
                _GuestTips.SetActive(false);
                break;
            case ChorusRoleState.Host:
                _LeaderBtnSelectSongObj.SetActive(true);
                _LeaderSongLoadProgressObj.SetActive(false);
                _ChorusSongLoadProgressObj.SetActive(false);
                _AudienceJoinChorusBtnObj.SetActive(false);
                _ChorusLeaveChorusBtnObj.SetActive(false);
                _GuestTips.SetActive(false);
                break;
            case ChorusRoleState.BackupHost:
                break;
            case ChorusRoleState.Guest:
                _LeaderBtnSelectSongObj.SetActive(false);
                _LeaderSongLoadProgressObj.SetActive(false);
                _ChorusSongLoadProgressObj.SetActive(false);
                _AudienceJoinChorusBtnObj.SetActive(false);
                _ChorusLeaveChorusBtnObj.SetActive(false);
                _GuestTips.SetActive(true);
                break;
            case ChorusRoleState.BackupSinger:
                _LeaderBtnSelectSongObj.SetActive(false);
                _LeaderSongLoadProgressObj.SetActive(false);
                _ChorusSongLoadProgressObj.SetActive(false);
                _AudienceJoinChorusBtnObj.SetActive(false);
                _ChorusLeaveChorusBtnObj.SetActive(true);
                _GuestTips.SetActive(false);
                break;
            case ChorusRoleState.Audience:
                bool hasHosting = IxsaRa.Singleton<TW_ChorusMod>.Inst.HasHost();

                _LeaderBtnSelectSongObj.SetActive(false);
                _LeaderSongLoadProgressObj.SetActive(false);
                _ChorusSongLoadProgressObj.SetActive(false);
                _AudienceJoinChorusBtnObj.SetActive(true);
                _ChorusLeaveChorusBtnObj.SetActive(false);
                _JoinChorusBtn.interactable = hasHosting;
                _GuestTips.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// progress is used as an image fillAmount, so 0 to 1. The leader bar hides itself once
    /// progress reaches 1, and the chorus bar is always hidden, so at most one load bar is visible.
    /// </summary>
    public void SetLeaderProgress(float progress)
    {
        Debugger.Log(progress < 1);
        _LeaderSongLoadProgressObj.SetActive(progress < 1);
        _ChorusSongLoadProgressObj.SetActive(false);
        _LeaderProgress.fillAmount = progress;
    }

    /// <summary>
    /// Mirror of SetLeaderProgress: only the chorus bar can be visible, and only while progress is
    /// below 1.
    /// </summary>
    public void SetChorusProgress(float progress)
    {
        _LeaderSongLoadProgressObj.SetActive(false);
        _ChorusSongLoadProgressObj.SetActive(progress < 1);
        _ChorusProgress.fillAmount = progress;
    }
}

public class LyricViewCtr
{
    private UIItem _LyricItem;
    private GameObject _TipObj;

    private UIImage maskImage;     //歌词遮罩

    private UIText lyricText;      //独唱歌词
    private UIText lyricText1;     //合唱歌词1
    private UIText lyricText2;     //合唱歌词2

    //播放相关
    private long recordSongCode = 0;     //正在播放的歌曲编号（用于更改歌曲时候，判断是否需要重置填充遮罩数据）
    private TW_MusicPlayerMod.LyricLine curLine;                 //当前句
    private string curLineStr = "";                  //当前句
    private int curLineIndex = 0;                    //当前句在歌词中的下标

    /// <summary>
    /// One width per TimedLyrics segment of curLine, in the same order. UpdateLyricProgress indexes
    /// it with the segment index, so it must be rebuilt by SetCurLine whenever curLine changes.
    /// </summary>
    private List<float> characterWidthList;          //当前句每个文本的长度（用于填充遮罩）
    private float curLineFullWidth = 0;              //当前句的全长（用于填充遮罩）
    
    private bool _IsSelfSinger;  //自己是主唱
    private bool _IsSingerMicOpening;  //自己麦克风已开启开启
    private GameObject _BeginSingBtn;
    private readonly ChorusSongTimeViewCtr _ChorusSongTimeViewCtr;
    private readonly ChorusTipsSong _TipsSong;
    private readonly ChorusScoreView _ChorusScoreView;
    private readonly ChorusSongNameInfoView _ChorusSongNameView;
    public LyricViewCtr(UIItem lyricItem, GameObject tipObj, ChorusTipsSong tipsSong, ChorusSongTimeViewCtr chorusSongTimeViewCtr,
        ChorusScoreView chorusScoreView, ChorusSongNameInfoView chorusSongNameInfoView)
    {
        _LyricItem = lyricItem;
        _TipObj = tipObj;
        _TipsSong = tipsSong;
        _ChorusSongTimeViewCtr = chorusSongTimeViewCtr;
        _ChorusScoreView = chorusScoreView;
        _ChorusSongNameView = chorusSongNameInfoView;
        
        lyricText1 = _LyricItem.relatedGameObject[0].gameObject.GetComponent<UIText>();
        lyricText2 = _LyricItem.relatedGameObject[1].gameObject.GetComponent<UIText>();
        maskImage = _LyricItem.relatedGameObject[2].gameObject.GetComponent<UIImage>();
        lyricText =  _LyricItem.relatedGameObject[3].gameObject.GetComponent<UIText>();
    }

    /// <summary>
    /// A change of the player's song code clears the cached line first. Otherwise the forward-only
    /// line search would start from the old song's line index.
    /// </summary>
    public void UpdatePlayProgress(object list)
    {
        if (recordSongCode != IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.curSongCode)
        {
            ResetPlayData();
            recordSongCode = IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.curSongCode;
        }

        UpdateLyricProgress();
    }

    /// <summary>
    /// 重置播放相关数据
    /// </summary>
    private void ResetPlayData()
    {
        curLine = null;
        lyricText.text = string.Empty;
        lyricText1.text = string.Empty;
        lyricText2.text = string.Empty;
        curLineIndex = 0;
        curLineStr = string.Empty;
        characterWidthList = new List<float>();
        curLineFullWidth = 0;
    }

    /// <summary>
    /// 更新歌词显示
    /// </summary>
    private void UpdateLyricProgress()
    {
        // Without lyric data the lyric item and its companion views are hidden and the timer is
        // zeroed. Nothing else below runs in that case.
        long curPlayPosition = IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.curPlayPosition;
        if (IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.curLyricData == null)
        {
            ResetPlayData();
            if (_LyricItem.gameObject.activeSelf)
            {
                _LyricItem.gameObject.SetActive(false);
            }
            _ChorusSongTimeViewCtr.UpdateProgress(0);
            _ChorusSongTimeViewCtr.SetActive(false);
            _ChorusScoreView.SetActive(false);
            _ChorusSongNameView.SetActive(false);
            return;
        }
        _ChorusScoreView.SetActive(true);
        _ChorusSongTimeViewCtr.SetActive(true);
        _ChorusSongNameView.SetActive(true);
        _ChorusSongNameView.SetName(IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.curLyricData.Title);
        _ChorusSongTimeViewCtr.UpdateProgress(curPlayPosition);

        // The first frame with lyrics swaps the waiting tip for the lyric item.
        if (_TipObj.activeSelf)
        {
            _TipObj.SetActive(false);
            _LyricItem.gameObject.SetActive(true);
        }

        _TipsSong.Hide();

        if (!_LyricItem.gameObject.activeSelf)
        {
            _LyricItem.gameObject.SetActive(true);
        }

        // A new line is searched for only when none is cached or the cached line has ended. The
        // search resumes at the cached index, so it only moves forward; earlier lines are reached
        // again only after ResetPlayData.
        if (curLine == null || curLine.StartTime + curLine.TotalTime < curPlayPosition)
        {
            int firstIndex = 0;
            if (curLine != null)
            {
                firstIndex = curLineIndex;
            }

            curLine = null;
            TW_MusicPlayerMod.LyricData data = IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.curLyricData;
            // If no line matches, the last line is used.
            curLineIndex = data.Lines.Count - 1;
            for (int i = firstIndex; i < data.Lines.Count; i++)
            {
                TW_MusicPlayerMod.LyricLine oneLine = data.Lines[i];
                TW_MusicPlayerMod.LyricLine nextLine = (i + 1) < data.Lines.Count ? data.Lines[i + 1] : null;

                long start = oneLine.StartTime;
                long end = nextLine != null ? nextLine.StartTime : (oneLine.StartTime + oneLine.TotalTime);
                // A line owns the span from its start to the next line's start, including the gap
                // after it. Example: starts 10000 and next starts 14000, so position 12500 picks
                // it. In that gap the same line is found again on every call and re-measured.
                if (start <= curPlayPosition && end >= curPlayPosition)
                {
                    curLineIndex = i;
                    break;
                }
                else if (oneLine.StartTime > curPlayPosition)
                {
                    curLineIndex = i;
                    break;
                }
            }

            // The first text shows the current line and the second shows the next one, or nothing
            // on the last line. The mask is moved onto the first text because it fills over the
            // current line.
            SetCurLine(data.Lines[curLineIndex]);
            if (curLineIndex == (data.Lines.Count - 1))//最后一行
            {
                lyricText1.text = curLineStr;
                lyricText2.text = "";
                maskImage.transform.position = lyricText1.transform.position;
            }
            else
            {
                lyricText1.text = curLineStr;
                lyricText2.text = IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.GetOneLineLyric(data.Lines[curLineIndex + 1]);
                maskImage.transform.position = lyricText1.transform.position;
            }
        }
        else
        {
            // While the cached line is still playing, only the solo text is refreshed; widths are
            // not re-measured.
            lyricText.text = curLineStr;
        }

        if (curLine == null)
        {
            return;
        }

        // The fill is 0 before the line starts and 1 after it ends. In between, finished segments
        // add their full width share and the running segment adds a partial share. Example: widths
        // 40 and 60 (full 100), segment 1 at 0–500 ms, segment 2 at 500–1500 ms; at 1000 ms the
        // fill is 0.4 + 0.6 × 500/1000 = 0.7.
        long curLinePlayTime = curPlayPosition - curLine.StartTime;
        if (curLinePlayTime <= 0)
        {
            maskImage.fillAmount = 0;
            return;
        }
        if (curLinePlayTime >= curLine.TotalTime)
        {
            maskImage.fillAmount = 1;
            return;
        }
        float fillValue = 0;
        for (int i = 0; i < curLine.TimedLyrics.Count; i++)
        {
            var timedLyrics = curLine.TimedLyrics[i];
            // The comparisons are strict, so a segment starting or ending exactly at the current
            // time adds nothing on that call.
            if (timedLyrics.StartTime < curLinePlayTime && (timedLyrics.StartTime + timedLyrics.TotalTime) > curLinePlayTime)
            {
                fillValue += characterWidthList[i] * 1.0f / curLineFullWidth * (curLinePlayTime - timedLyrics.StartTime) / timedLyrics.TotalTime;
                break;
            }
            else if ((timedLyrics.StartTime + timedLyrics.TotalTime) < curLinePlayTime)
            {
                fillValue += characterWidthList[i] * 1.0f / curLineFullWidth;
            }
        }
        maskImage.fillAmount = fillValue;
    }

    /// <summary>
    /// 缓存当前行
    /// </summary>
    /// <param name="line"></param>
    private void SetCurLine(TW_MusicPlayerMod.LyricLine line)
    {
        curLine = line;
        curLineStr = IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.GetOneLineLyric(curLine);
        lyricText.text = curLineStr;
        // The text was just changed, so the cached layout generator is invalidated before the line
        // is measured.
        lyricText.cachedTextGeneratorForLayout.Invalidate();

        var setting = lyricText.GetGenerationSettings(lyricText.rectTransform.sizeDelta);
        TextGenerator generator = new TextGenerator();
        generator.Populate(lyricText.text, setting);
        List<UICharInfo> allInfos = new List<UICharInfo>();
        generator.GetCharacters(allInfos);

        characterWidthList = new List<float>();
        curLineFullWidth = 0;
        int index = 0;
        for (int i = 0; i < curLine.TimedLyrics.Count; i++)
        {
            int strLength = curLine.TimedLyrics[i].Lyric.Length;
            float strWidth = 0;
            for (int j = 0; j < strLength; j++)
            {
                // When the segments hold more characters than were generated, the extra characters
                // add no width. An error is logged listing every generated character, and index
                // ends at the character count.
                if ((index + j) >= allInfos.Count)
                {
                    string str = "";
                    index = 0;
                    for (; index < allInfos.Count; index++)
                    {
                        str += allInfos[index];
                    }
                    Debugger.LogError($"{lyricText.text}=数组越界 {allInfos.Count} -> {index + j}  {curLine.TimedLyrics[i].Lyric} = {str}");
                }
                else
                {
                    strWidth += allInfos[index + j].charWidth;
                }
            }
            curLineFullWidth += strWidth;
            characterWidthList.Add(strWidth);
            // Advances past this segment's characters, so the next segment measures the following
            // ones.
            index += strLength;
        }
    }
}

public class ChorusScoreView
{
    private readonly GameObject _Go;
    private readonly UIText _TxtScore;
    private Animator _Animator;
    
    public ChorusScoreView(GameObject go)
    {
        _Go = go;
        _TxtScore = go.transform.Find("TxtScore").GetComponent<UIText>();
        _Animator = _TxtScore.gameObject.GetComponent<Animator>();
    }
    public void SetActive(bool active)
    {
        _Go.SetActive(active);
    }

    /// <summary>
    /// Every call replays the "AddScore" animator state, even if the score is unchanged.
    /// </summary>
    public void SetScore(int score)
    {
        _TxtScore.SetText(string.Format("{0}", score));
        _Animator.Play("AddScore");
    }
}

/// <summary>
/// 歌曲播放提示
/// </summary>
public class ChorusTipsSong
{
    private readonly UIText _TxtTips1;
    private readonly UIText _TxtTips2;
    private readonly GameObject _Go;
    private readonly CountdownView _CountdownView;

    /// <summary>
    /// Each construction adds a new CountdownView component to the object. The two tip texts come
    /// from related objects 0 and 1 of its UIItem.
    /// </summary>
    public ChorusTipsSong(GameObject go)
    {
        _Go = go;
        _CountdownView = go.AddComponent<CountdownView>();
        var objs = go.GetComponent<UIItem>().relatedGameObject;
        _TxtTips1 = objs[0].GetComponent<UIText>();
        _TxtTips2 = objs[1].GetComponent<UIText>();
    }

    /// <summary>
    /// The countdown runs from time down to 1. The frame callback rounds the remaining value up, so
    /// 2.3 shows as 3 s. LyricViewCtr hides this view on every update that has lyric data.
    /// </summary>
    public void UpdateTips(string songName, int time)
    {
        _TxtTips1.SetText("即将演唱歌曲 《" + songName + "》");
        _TxtTips2.SetText(string.Format("合唱即将开始 {0}s", time));
        _Go.SetActive(true);
        _CountdownView.SetStartTime(time).SetEndTime(1).Play(true).SetFrameCallBack( ret =>
        {
            int retTime = Mathf.CeilToInt(ret);
            _TxtTips2.SetText(string.Format("合唱即将开始 {0}s", retTime));
        });
    }

    public void Hide()
    {
        _Go.SetActive(false);
    }
}

public class ChorusConsoleView
{
    private readonly GameObject _Obj;
    public ChorusConsoleView(GameObject go)
    {
        _Obj = go;
    }

    /// <summary>
    /// Singing roles show the console and Audience hides it. None and Guest leave the current
    /// visibility unchanged.
    /// </summary>
    public void RoleStateChange()
    {
        switch (IxsaRa.Singleton<TW_ChorusMod>.Inst.RoleState)
        {
            case ChorusRoleState.Host:
            case ChorusRoleState.BackupHost:
            case ChorusRoleState.BackupSinger:
            {
                _Obj.SetActive(true);
                break;
            }
            case ChorusRoleState.Audience:
            {
                _Obj.SetActive(false);
                break;
            }
        }
    }
}

// 原唱视图
public class ChorusOriginViewCtr
{
    private readonly GameObject _OpenObj;
    private readonly GameObject _CloseObj;
    private readonly GameObject _Obj;
    public ChorusOriginViewCtr(GameObject go)
    {
        _Obj = go;
        _OpenObj = go.transform.Find("Open").gameObject;
        _CloseObj = go.transform.Find("Close").gameObject;
    }

    /// <summary>
    /// The Open object is shown when the original track is off, and the Close object when it is on.
    /// The choice is stored as 1 for original or 2 for accompaniment, and saved locally.
    /// </summary>
    public void SetOriginState(bool isOpen)
    {
        _OpenObj.SetActive(!isOpen);
        _CloseObj.SetActive(isOpen);

        var origin = isOpen ? MusicPlayMode.kMusicPlayModeOriginal : MusicPlayMode.kMusicPlayModeAccompany;
        IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.curMusicPlayMode = origin;
        IxsaRa.Singleton<TW_ChorusMod>.Inst.LocalRecordData.Origin = isOpen ? 1 : 2;
        IxsaRa.Singleton<TW_ChorusMod>.Inst.SaveLocalData();
    }

    /// <summary>
    /// Flips the stored Origin value and the two objects, then relies on SwitchMusicPlayMode to
    /// toggle the player. The player mode and the stored value stay matched only if they were
    /// matched before the call.
    /// </summary>
    public void SwitchOriginState()
    {
        bool isOpen = IxsaRa.Singleton<TW_ChorusMod>.Inst.LocalRecordData.Origin == 1;
        IxsaRa.Singleton<TW_ChorusMod>.Inst.LocalRecordData.Origin = isOpen? 2 : 1;
        _OpenObj.SetActive(isOpen);
        _CloseObj.SetActive(!isOpen);
        IxsaRa.Singleton<TW_MusicPlayerMod>.Inst.SwitchMusicPlayMode();
    }

    /// <summary>
    /// Same visibility rule as ChorusConsoleView: singing roles show the control and Audience hides
    /// it. Other roles leave it as it is.
    /// </summary>
    public void RoleStateChange()
    {
        switch (IxsaRa.Singleton<TW_ChorusMod>.Inst.RoleState)
        {
            case ChorusRoleState.Host:
            case ChorusRoleState.BackupHost:
            case ChorusRoleState.BackupSinger:
            {
                _Obj.SetActive(true);
                break;
            }
            case ChorusRoleState.Audience:
            {
                _Obj.SetActive(false);
                break;
            }
        }
    }
}

public class ChorusSongNameInfoView
{
    private readonly GameObject _Go;

    private readonly UIText _TxtName;

    private string _Name;
    
    public ChorusSongNameInfoView(GameObject go)
    {
        _Go = go;
        _TxtName = go.GetComponentInChildren<UIText>();
    }
    
    public void SetName(string name)
    {
        _TxtName.SetText(name);
    }

    public void SetActive(bool active)
    {
        _Go.SetActive(active);
    }
}
