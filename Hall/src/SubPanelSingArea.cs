/*
 * Fills the sing area's info rows: a marquee with song and singer, the remaining time, the queue
 * count in parentheses, and whether the original vocal or the accompaniment is playing. Remaining
 * time is the song duration, a string of seconds converted to milliseconds, minus the elapsed
 * milliseconds passed to UpdateSongTime.
 */
using UnityEngine;

public class SubPanelSingArea
{
    private readonly GameObject _Obj;
    private readonly UIMarqueeText _UIMarqueeText;
    private readonly UIText _TxtTime;
    private readonly UIText _TxtSongList;
    private readonly UIText _TxtBGMState;

    private Selrevio.SongInfo _SongInfo;
    /// <summary>
    /// The largest elapsed time passed in for the current song; it is reset whenever there is no
    /// song or no duration.
    /// </summary>
    private float _Time = -(float.MaxValue);

    public SubPanelSingArea(GameObject go)
    {
        _Obj = go;
        _UIMarqueeText = go.transform.Find("Item0/Name").GetComponent<UIMarqueeText>();
        _TxtTime = go.transform.Find("Item1/TxtValue").GetComponent<UIText>();
        _TxtSongList = go.transform.Find("Item2/TxtValue").GetComponent<UIText>();
        _TxtBGMState = go.transform.Find("Item1/Text1").GetComponent<UIText>();
    }

    public void SetSongInfo(Selrevio.SongInfo songInfo)
    {
        _SongInfo = songInfo;
        if (songInfo != null)
        {
            _UIMarqueeText.SetText($"{songInfo.name} {songInfo.nickname}");
            // The duration string is parsed as seconds and multiplied by 1000; for "180" this
            // passes 180000 as the elapsed time.
            UpdateSongTime(string.IsNullOrEmpty(_SongInfo.duration) ? 0 : long.Parse(_SongInfo.duration) * 1000);
        }
        else
        {
            _UIMarqueeText.SetText($"等待你的演唱    ");
            UpdateSongTime(0);
        }
    }

    public void UpdateBGMState(int orgin)
    {
        // A value of 1 shows original vocal; any other value shows accompaniment.
        _TxtBGMState.SetText(orgin == 1 ? "原唱" : "伴奏");
    }

    public void UpdateSongTime(long time)
    {
        if (_SongInfo == null || string.IsNullOrEmpty(_SongInfo.duration))
        {
            time = 0;
            _Time = -int.MaxValue;
        }
        else
        {
            _Time = Mathf.Max(time, _Time);
            // Example: duration "200" and time 50000 give 200000 − 50000 = 150000 ms remaining,
            // which FormatTime then formats.
            time = long.Parse(_SongInfo.duration) * 1000 - time;
        }

        _TxtTime.text = HotUtils.FormatTime(time);
    }

    public void SetSongListInfo(int num)
    {
        // For example, 3 shows as "(3)".
        _TxtSongList.text = $"({num})";
    }

    public void SetActive(bool active)
    {
        _Obj.SetActive(active);
    }
}
