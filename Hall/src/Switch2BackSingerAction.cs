/*
 * Handles a switch to the backing-singer role. Coming from audience, it converts the current KTV
 * song into player data and starts playing it so the user can sing along. From any other role it
 * only logs.
 */
using IxsaRa;

using Selrevio;


/// <summary>
/// 切换伴唱
/// </summary>
public class Switch2BackSingerAction : ExecuteOnceAction
{
    private readonly KTVRoleState _OldState;
    private readonly KTVRoleState _NewState;
    
    public Switch2BackSingerAction(KTVRoleState oldState, KTVRoleState newState)
    {
        _OldState = oldState;
        _NewState = newState;
    }

    protected override void OnInit()
    {
        if (_OldState == KTVRoleState.Audience)
        {
            // 切换伴唱，开始跟唱
            var _data = Singleton<TW_KTVMod>.Inst.SongInfo2YinsudaSongData(Singleton<TW_KTVMod>.Inst.CurSongInfo);
            Singleton<TW_MusicPlayerMod>.Inst.ClickPlay(_data);
        }
        
        Debugger.Log($"[KTVAction]: BackSinger Switch2BackSingerAction {_OldState}-->{_NewState}");
    }
}
