/*
 * Handles a switch to the audience role. Only when the old role is backing singer and both a
 * current player song and a current KTV song exist does it stop playback and restart the lyrics
 * from the current song code. In every other case it does nothing.
 */
using IxsaRa;

using Selrevio;

/// <summary>
/// 切换AudienceUnion
/// </summary>
public class Switch2AudienceAction : ExecuteOnceAction
{
    private readonly KTVRoleState _OldState;
    private readonly KTVRoleState _NewState;

    public Switch2AudienceAction(KTVRoleState oldState, KTVRoleState newState)
    {
        _OldState = oldState;
        _NewState = newState;
    }

    protected override void OnInit()
    {
        if (_OldState == KTVRoleState.BackupSinger && Singleton<TW_MusicPlayerMod>.Inst.curYinsudaSongData != null && Singleton<TW_KTVMod>.Inst.CurSongInfo != null)
        {
            // 切换到Audience时，停止歌曲
            Singleton<TW_MusicPlayerMod>.Inst.StopSong();
            
            // 重置歌词
            Singleton<TW_MusicPlayerMod>.Inst.StartPlaySongLyric(Singleton<TW_KTVMod>.Inst.CurSongInfo.song_code);
            
            Debugger.Log($"[KTVAction]: Audience {_OldState}-->{_NewState}");
        }
    }
}
