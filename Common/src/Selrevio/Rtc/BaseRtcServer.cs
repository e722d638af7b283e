/*
 * Defines an abstract RTC facade that implements the Selrevio RTC interfaces by pairing each
 * public method with a protected abstract On… hook. Each public method passes its arguments to its
 * hook and returns whatever that hook returns. A subclass therefore supplies all behaviour and the
 * meaning of every result code. The base class itself keeps only a little state: the init flag,
 * two BPM flags, the last recording and playback volumes set through it, and a speaker volume
 * dictionary. It checks no call order; for example, nothing here stops JoinChannel from running
 * before InitSDK.
 */
using System.Collections.Generic;
using DG.Tweening;

namespace Selrevio.Rtc
{
    public abstract class BaseRtcServer : 
        ISelrevioRtcServerLifecycle,
        ISelrevioRtcAudioMixing,
        ISelrevioRtcChannel,
        ISelrevioRtcChannelEx,
        ISelrevioRtcDataSync,
        ISelrevioRtcEffect,
        ISelrevioRtcMusic,
        ISelrevioRtcScore,
        ISelrevioRtcSetting,
        ISelrevioRtcVolumeCheck
    {
        /// <summary>
        /// The base class reads this flag but never writes it, so HasInited stays false unless a
        /// subclass sets it, for example during OnInitSDK.
        /// </summary>
        protected bool _HasInited;
        /// <summary>
        /// Stored only; setting NeedCalculateLocalBPM calls no hook, so any effect depends on a
        /// subclass reading the flag.
        /// </summary>
        protected bool _NeedCalculateLocalBPM;
        /// <summary>
        /// Stored only, like the local flag; the base class never acts on it.
        /// </summary>
        protected bool _NeedCalculateRemoteBPM;

        
        //======================================接口属性

        #region 属性

        /// <summary>
        /// 是否已经初始化
        /// </summary>
        public bool HasInited
        {
            get { return _HasInited; }
        }

        /// <summary>
        /// 是否计算本地BPM
        /// </summary>
        public bool NeedCalculateLocalBPM
        {
            get { return _NeedCalculateLocalBPM; }
            set { _NeedCalculateLocalBPM = value; }
        }

        /// <summary>
        /// 是否计算远端BPM
        /// </summary>
        public bool NeedCalculateRemoteBPM
        {
            get { return _NeedCalculateRemoteBPM; }
            set { _NeedCalculateRemoteBPM = value; }
        }

        #endregion

        //======================================接口函数

        #region 生命周期

        /// <summary>
        /// 初始化SDK
        /// </summary>
        public void InitSDK(BaseRTCInitConfig config) {
            // Passes config through unchanged; it checks neither for a null config nor for
            // repeated initialization, so the hook must handle both.
            OnInitSDK(config);
        }

        /// <summary>
        /// 销毁SDK
        /// </summary>
        public void Release() {
            // Resets neither _HasInited, the cached volumes nor _SpeakersDic; whatever Release
            // should clear is up to OnRelease.
            OnRelease();
        }

        #endregion
        #region 音乐授权

        /// <summary>
        /// 初始化音乐播放器
        /// </summary>
        public int InitMusicPlayer(InitMusicPlayerBaseData data) {
            // The base class does not interpret the int from the hook; its meaning is set by the
            // subclass.
            return OnInitMusicPlayer(data);
        }

        public int MediaPlayerID() {
            return OnMediaPlayerID();
        }

        /// <summary>
        /// Returns the fixed tag "[RtcServer]". The method is not virtual, so every subclass gets
        /// this tag unless it hides the method with new.
        /// </summary>
        protected string _Name() {
            return "[RtcServer]";
        }

        #endregion

        #region 音乐相关

        /// <summary>
        /// 播放音乐
        /// </summary>
        public int PlayMusic(string filePath, bool isLoop = true) {
            // Unless the caller passes false, the music loops.
            return OnPlayMusic(filePath, isLoop);
        }

        /// <summary>
        /// 暂停播放
        /// </summary>
        public int PauseAudioMixing() {
            return OnPauseAudioMixing();
        }

        /// <summary>
        /// 恢复音乐
        /// </summary>
        public int ResumeAudioMixing() {
            return OnResumeAudioMixing();
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        public int StopMusic() {
            return OnStopMusic();
        }

        /// <summary>
        /// 设置音量
        /// </summary>
        public int SetMusicVolume(int volume = 100) {
            // Called with no argument, this passes 100 to the hook.
            return OnSetMusicVolume(volume);
        }

        #endregion
        #region 频道

        /// <summary>
        /// The getter returns the last value set through this class, not a value read back from the
        /// SDK. The setter calls SetRecordingSignalVolume, so setting the property and calling the
        /// method do the same thing.
        /// </summary>
        public int CurRecordingSignalVolume
        {
            get { return _CurRecordingSignalVolume; }
            set { SetRecordingSignalVolume(value); }
        }

        public int CurPlaybackSignalVolume
        {
            get { return _CurPlaybackSignalVolume; }
            set { SetPlaybackSignalVolume(value); }
        }

        /// <summary>
        /// Both cached volumes start at 0. BaseRTCInitConfig.DefaultRecordingVolume and
        /// DefaultPlaybackVolume are not copied in here, so the getters report 0 until a setter
        /// runs.
        /// </summary>
        private int _CurRecordingSignalVolume;
        private int _CurPlaybackSignalVolume;

        /// <summary>
        /// 加入频道
        /// </summary>
        public int JoinChannel(JoinChannelBaseData data) {
            // JoinChannelBaseData has no fields, so the hook must downcast data, for example to
            // AgoraJoinChannelData, to read the token, channel name and user id.
            return OnTryJoinChannel(data);
        }

        /// <summary>
        /// 离开频道
        /// </summary>
        public int LeaveChannel() {
            return OnTryLeaveChannel();
        }

        /// <summary>
        /// Caches the value before calling the hook, so the getter returns the new value even if
        /// the hook fails or throws. The value is not clamped: 150 is stored and passed on as 150.
        /// </summary>
        public void SetRecordingSignalVolume(int volume) {
            _CurRecordingSignalVolume = volume;
            OnSetRecordingSignalVolume(volume);
        }

        /// <summary>
        /// Same order as the recording setter: cache first, then call the hook, with no range
        /// check.
        /// </summary>
        public void SetPlaybackSignalVolume(int volume) {
            _CurPlaybackSignalVolume = volume;
            OnSetPlaybackSignalVolume(volume);
        }

        /// <summary>
        /// 开启检测返回音效
        /// </summary>
        public int EnableAudioVolumeIndication(int interval = 1400, int smooth = 3, bool reportVad = true) {
            // The defaults 1400, 3 and true match Interval, Smooth and ReportVad in
            // AgoraRTCInitConfig.
            return OnEnableAudioVolumeIndication(interval, smooth, reportVad);
        }

        public int MuteAllRemoteAudioStreams(bool mute) {
            return OnMuteAllRemoteAudioStreams(mute);
        }

        public int MuteLocalAudioStream(bool mute) {
            return OnMuteLocalAudioStream(mute);
        }

        /// <summary>
        /// The role is a plain int; the hook decides which values are valid.
        /// </summary>
        public int SetClientRole(int role) {
            return OnSetClientRole(role);
        }

        /// <summary>
        /// This uid is an int, while the Ex methods and the allowlist and blocklist take uint.
        /// </summary>
        public int MuteRemoteAudioByUid(int uid, bool mute) {
            return OnMuteRemoteAudioByUid(uid, mute);
        }

        public int PublishMicrophoneTrack(bool publish) {
            return OnPublishMicrophoneTrack(publish);
        }

        /// <summary>
        /// Options are typed as object, so the hook must cast them to its own SDK type.
        /// </summary>
        public int UpdateChannelMediaOptions(object options) {
            return OnUpdateChannelMediaOptions(options);
        }

        #endregion

        #region 数据传输

        public int CreateDataSteamConfig() {
            return OnCreateDataSteamConfig();
        }

        /// <param name="uids">允许订阅的 uid 列表。对应本地用户仅订阅指定 uid 列表内的音频流（白名单），0 表示本地用户订阅频道内的所有音频流</param>
        public int SetSubscribeAudioAllowlist(uint[] uids) {
            // Passes the array through as is; the base class does not check it for null or
            // duplicates.
            return OnSetSubscribeAudioAllowlist(uids);
        }
        /// <param name="uids">不允许订阅的 uid 列表。对应本地用户仅订阅指定 uid 列表内的音频流之外的流（黑名单），0 表示本地用户不订阅指定频道内的任何音频流。
        ///  - 如果同一个 uid 既在白名单又在黑名单中，则该 uid 不在白名单中生效。
        ///  - 如果黑名单包含频道内已有的用户 UID，则对应用户的音频不被该本地用户订阅。
        /// </param>
        public int SetSubscribeAudioBlocklist(uint[] uids) {
            return OnSetSubscribeAudioBlocklist(uids);
        }
        #endregion

        #region 频道扩展

        /// <summary>
        /// Takes the same fieldless JoinChannelBaseData as JoinChannel, so the hook must downcast
        /// it.
        /// </summary>
        public int JoinChannelEx(JoinChannelBaseData data) {
            return OnTryJoinChannelEx(data);
        }

        /// <summary>
        /// The difference from JoinChannelEx lies entirely in the subclass hooks; this class treats
        /// both the same.
        /// </summary>
        public int JoinOrUpdateChannelEx(JoinChannelBaseData data) {
            return OnTryJoinOrUpdateChannelEx(data);
        }

        public int LeaveChannelEx(string channelId, uint uid) {
            return OnTryLeaveChannelEx(channelId, uid);
        }

        /// <summary>
        /// Returns void, so the caller gets no result code for leaving every extra channel.
        /// </summary>
        public void LeaveAllChannelEx() {
            OnTryLeaveAllChannelEx();
        }

        public int MuteLocalAudioStreamEx(string channelId, bool muted, uint optionalUid) {
            return OnMuteLocalAudioStreamEx(channelId, muted, optionalUid);
        }

        /// <summary>
        /// Options are typed as object here too; the hook must cast them.
        /// </summary>
        public int UpdateChannelOptionsEx(string channelId, uint uid, object options) {
            return OnUpdateChannelOptionsEx(channelId, uid, options);
        }

        public int MuteAllRemoteAudioStreamEx(string channelId, bool muted, uint uid) {
            return OnMuteAllRemoteAudioStreamEx(channelId, muted, uid);
        }

        public int AdjustRecordingSignalVolumeEx(string channelId, uint uid, int volume) {
            return OnAdjustRecordingSignalVolumeEx(channelId, uid, volume);
        }

        /// <summary>
        /// The answer comes only from the hook; this class keeps no record of the extra channels
        /// joined.
        /// </summary>
        public bool HasChannelEx(string channelId, uint uid) {
            return OnHasChannelEx(channelId, uid);
        }

        /// <param name="allowlist">允许订阅的 uid 列表。对应本地用户仅订阅指定 uid 列表内的音频流（白名单），0 表示本地用户订阅频道内的所有音频流</param>
        public int SetSubscribeAudioAllowlistEx(string channelId, uint uid, uint[] allowlist) {
            return OnSetSubscribeAudioAllowlistEx(channelId, uid, allowlist);
        }

        #endregion

        #region 消息流

        /// <summary>
        /// The json string is sent to the hook without parsing or validation.
        /// </summary>
        public int SendStreamMessage(string json) {
            return OnSendStreamMessage(json);
        }

        #endregion

        #region 音效

        /// <summary>
        /// 预加载音乐列表
        /// </summary>
        public int PreLoadEffect(string filePath, int startPos = 0) {
            // Called without startPos, this passes 0.
            return OnPreLoadEffect(filePath, startPos);
        }

        /// <summary>
        /// The defaults are loopCount 0, pitch 1, pan 0 and volume 0. Called without a volume, the
        /// effect gets 0, not the 100 that SetEffectsVolume uses by default.
        /// </summary>
        public int PlayEffect(int soundId, string path, int loopCount = 0, float pitch = 1, float pan = 0,
            int volume = 0) {
            return OnPlayEffect(soundId, path, loopCount, pitch, pan, volume);
        }

        /// <summary>
        /// 获取音效音量
        /// </summary>
        public int GetEffectsVolume() {
            return OnGetEffectsVolume();
        }

        /// <summary>
        /// 停止所有音乐
        /// </summary>
        public void StopAllEffects() {
            OnStopAllEffects();
        }

        /// <summary>
        /// 获取音效播放时间
        /// </summary>
        public int GetEffectCurrentPosition(int soundId) {
            return OnGetEffectCurrentPosition(soundId);
        }

        /// <summary>
        /// 设置音效音量
        /// </summary>
        public int SetEffectsVolume(int volume = 100) {
            // Called with no argument, this passes 100, as SetMusicVolume does.
            return OnSetEffectsVolume(volume);
        }

        /// <summary>
        /// 卸载所有的音频文件
        /// </summary>
        public int UnloadAllEffects() {
            return OnUnloadAllEffects();
        }

        #endregion

        #region 音乐

        /// <summary>
        /// 加载并播放指定的媒体资源文件。
        /// </summary>
        public int Open(long songCode, long startPos = 0) {
            // Called without startPos, this opens at position 0.
            return OnOpen(songCode, startPos);
        }

        /// <summary>
        /// 指定媒体资源的循环播放次数。
        /// </summary>
        public int SetLoopCount(int count) {
            return OnSetLoopCount(count);
        }

        /// <summary>
        /// 开始播放媒体资源。
        /// </summary>
        public int Play() {
            return OnPlay();
        }

        /// <summary>
        /// 恢复播放媒体资源。
        /// </summary>
        public int Resume() {
            return OnResume();
        }

        /// <summary>
        /// 暂停播放媒体资源。
        /// </summary>
        public int Pause() {
            return OnPause();
        }

        /// <summary>
        /// 停止播放媒体资源。
        /// </summary>
        public int Stop() {
            return OnStop();
        }

        /// <summary>
        /// 跳转到媒体资源的指定播放位置。
        /// </summary>
        public int Seek(long newPos) {
            return OnSeek(newPos);
        }

        /// <summary>
        /// 设置媒体播放器播放的声音文件
        /// </summary>
        public int SetPlayMode(int mode) {
            return OnSetPlayMode(mode);
        }

        /// <summary>
        /// 获取一首歌唯一对应的 songCode。用于播放时歌曲的唯一标识。
        /// </summary>
        public long GetSongCode(string songId, string jsonOption) {
            // Returns a long; any failure value is up to the hook.
            return OnGetSongCode(songId, jsonOption);
        }

        /// <summary>
        /// 判断歌曲是否是预加载状态。
        /// </summary>
        public int IsPreloaded(long songCode) {
            return OnIsPreloaded(songCode);
        }

        /// <summary>
        /// 预加载音乐文件。
        /// </summary>
        public int PreLoadSong(long songCode) {
            return OnPreLoadSong(songCode);
        }

        /// <summary>
        /// 删除缓存
        /// </summary>
        public int RemoveCache(long songCode) {
            return OnRemoveCache(songCode);
        }

        /// <summary>
        /// Returns the hook's string as is; whether it can be null or empty is up to the subclass.
        /// </summary>
        public string GetLyric(long songCode) {
            return OnGetLyric(songCode);
        }

        /// <summary>
        /// 获取当前播放器状态
        /// PLAYER_STATE_IDLE = 0,
        ///   /** 1: 正在打开媒体资源。 */
        ///   PLAYER_STATE_OPENING = 1,
        ///   /** 2: 媒体资源打开成功。 */
        ///   PLAYER_STATE_OPEN_COMPLETED = 2,
        ///   /** 3: 开始播放媒体资源。
        /// </summary>
        public int GetState() {
            // The int comes straight from the hook; this class does not map it to an enum.
            return OnGetState();
        }

        /// <summary>
        /// 调节音量
        /// </summary>
        public void AdjustPlayoutVolume(int volume) {
            // Returns void, so a caller cannot tell whether the volume was applied.
            OnAdjustPlayoutVolume(volume);
        }

        /// <summary>
        /// 发布音乐的MIX音量
        /// </summary>
        public void AdjustPublishSignalVolume(int volume) {
            OnAdjustPublishSignalVolume(volume);
        }

        /// <summary>
        /// 获取player播出音量
        /// </summary>
        public int GetPlayoutVolume() {
            // The result comes from the hook; this class keeps no copy of the playout volume.
            return OnGetPlayoutVolume();
        }

        /// <summary>
        /// 更新token
        /// </summary>
        public int RenewToken(string newToken) {
            return OnRenewToken(newToken);
        }

        /// <summary>
        /// 获取当前媒体资源的总时长
        /// </summary>
        public long GetDuration() {
            // Returns a long, as GetPlayPosition does; the unit is up to the hook.
            return OnGetDuration();
        }

        /// <summary>
        /// 获取当前媒体资源的播放位置。
        /// </summary>
        public long GetPlayPosition() {
            return OnGetPlayPosition();
        }

        #endregion

        #region 唱歌打分

        /// <summary>
        /// All the scoring methods forward to hooks; this class keeps no state about whether
        /// scoring is running or paused.
        /// </summary>
        public int StartScore(long songCode) {
            return OnStartScore(songCode);
        }

        public int StopScore() {
            return OnStopScore();
        }

        public int SetScoreLevel(int level) {
            return OnSetScoreLevel(level);
        }

        public int PauseScore() {
            return OnPauseScore();
        }

        public int ResumeScore() {
            return OnResumeScore();
        }

        #endregion

        #region 音频优化 (主播SDK)

        /// <summary>
        /// The profile, scenario and preset values are plain ints that the hooks decode.
        /// </summary>
        public int SetAudioProfile(int type) {
            return OnSetAudioProfile(type);
        }

        public int SetAudioScenario(int type) {
            return OnSetAudioScenario(type);
        }

        public int SetVoiceBeautifierPreset(int preset) {
            return OnSetVoiceBeautifierPreset(preset);
        }

        public int SetAudioEffectPreset(int preset) {
            return OnSetAudioEffectPreset(preset);
        }

        /// <summary>
        /// includeAudioFilters is an int, not a bool, so the hook defines its values.
        /// </summary>
        public int EnableInEarMonitoring(bool enabled, int includeAudioFilters) {
            return OnEnableInEarMonitoring(enabled, includeAudioFilters);
        }

        public int SetInEarMonitoringVolume(int volume) {
            return OnSetInEarMonitoringVolume(volume);
        }

        #endregion
        
        #region 音量检测
        /// <summary>
        /// Created once with the object and never filled, emptied or replaced here. The SpeakersDic
        /// getter returns this same instance, so callers see, and can change, the live data a
        /// subclass writes. Keys are int, while AudioVolumeData.uid is uint.
        /// </summary>
        protected Dictionary<int, AudioVolumeData> _SpeakersDic = new Dictionary<int, AudioVolumeData>();

        public Dictionary<int, AudioVolumeData> SpeakersDic
        {
            get { return _SpeakersDic; }
        }

        /// <summary>
        /// GetVolumeByUid and HasVolumeByUid share a default minVolume of 4 but call separate
        /// hooks; neither reads _SpeakersDic here.
        /// </summary>
        public bool GetVolumeByUid(int uid, int minVolume = 4) {
            return OnGetVolumeByUid(uid, minVolume);
        }

        public bool HasVolumeByUid(int uid, int minVolume = 4){
            return OnHasVolumeByUid(uid, minVolume);
        }

        /// <summary>
        /// Returns an int volume, while AudioVolumeData.volume is uint.
        /// </summary>
        public int GetVolumeValueByUid(int uid) {
            return OnGetVolumeValueByUid(uid);
        }
        #endregion

        //======================================接口函数

        #region 生命周期

        /// <summary>
        /// 初始化SDK
        /// </summary>
        protected abstract void OnInitSDK(BaseRTCInitConfig config);

        /// <summary>
        /// 销毁SDK
        /// </summary>
        protected abstract void OnRelease();

        #endregion
        
        #region 音乐授权

        /// <summary>
        /// 初始化音乐播放器
        /// </summary>
        protected abstract int OnInitMusicPlayer(InitMusicPlayerBaseData data);
        /// <summary>
        /// Returns the player id as an int from the subclass.
        /// </summary>
        protected abstract int OnMediaPlayerID();

        #endregion

        #region 音乐相关

        /// <summary>
        /// 播放音乐
        /// </summary>
        protected abstract int OnPlayMusic(string filePath, bool isLoop);

        /// <summary>
        /// 暂停播放
        /// </summary>
        protected abstract int OnPauseAudioMixing();

        /// <summary>
        /// 恢复音乐
        /// </summary>
        protected abstract int OnResumeAudioMixing();
        
        /// <summary>
        /// 停止播放
        /// </summary>
        protected abstract int OnStopMusic();

        /// <summary>
        /// 设置音量
        /// </summary>
        protected abstract int OnSetMusicVolume(int volume);

        #endregion
        #region 频道

        /// <summary>
        /// 加入频道
        /// </summary>
        protected abstract int OnTryJoinChannel(JoinChannelBaseData data);

        /// <summary>
        /// 离开频道
        /// </summary>
        protected abstract int OnTryLeaveChannel();

        /// <summary>
        /// Runs after the cached volume has changed and returns void, so a failure cannot undo the
        /// cache.
        /// </summary>
        protected abstract void OnSetRecordingSignalVolume(int volume);

        protected abstract void OnSetPlaybackSignalVolume(int volume);

        protected abstract int OnEnableAudioVolumeIndication(int interval, int smooth, bool reportVad);

        protected abstract int OnMuteAllRemoteAudioStreams(bool mute);

        protected abstract int OnMuteLocalAudioStream(bool mute);

        protected abstract int OnSetClientRole(int role);
        /// <summary>
        /// Uses int uid, unlike the uint uids in the Ex hooks.
        /// </summary>
        protected abstract int OnMuteRemoteAudioByUid(int uid, bool mute);
        protected abstract int OnPublishMicrophoneTrack(bool publish);
        protected abstract int OnUpdateChannelMediaOptions(object options);

        #endregion
        #region 数据传输

        protected abstract int OnCreateDataSteamConfig();
        /// <summary>
        /// The allowlist and blocklist hooks each get the caller's uint array as is.
        /// </summary>
        protected abstract int OnSetSubscribeAudioAllowlist(uint[] uids);
        protected abstract int OnSetSubscribeAudioBlocklist(uint[] uids);

        #endregion

        #region 频道扩展

        protected abstract int OnTryJoinChannelEx(JoinChannelBaseData data);
        protected abstract int OnTryJoinOrUpdateChannelEx(JoinChannelBaseData data);
        protected abstract int OnTryLeaveChannelEx(string channelId, uint uid);
        /// <summary>
        /// The only void hook in the Ex group, matching LeaveAllChannelEx.
        /// </summary>
        protected abstract void OnTryLeaveAllChannelEx();
        protected abstract int OnMuteLocalAudioStreamEx(string channelId, bool muted, uint optionalUid);
        protected abstract int OnUpdateChannelOptionsEx(string channelId, uint uid, object options);
        protected abstract int OnMuteAllRemoteAudioStreamEx(string channelId, bool muted, uint uid);
        protected abstract int OnAdjustRecordingSignalVolumeEx(string channelId, uint uid, int volume);
        protected abstract bool OnHasChannelEx(string channelId, uint uid);
        protected abstract int OnSetSubscribeAudioAllowlistEx(string channelId, uint uid, uint[] allowlist);

        #endregion

        #region 消息流

        protected abstract int OnSendStreamMessage(string json);

        #endregion

        #region 音效

        /// <summary>
        /// 预加载音乐列表
        /// </summary>
        protected abstract int OnPreLoadEffect(string filePath, int startPos = 0);

        /// <summary>
        /// A default on an abstract method is used only by calls made through this declaration.
        /// PlayEffect always passes volume explicitly, so this default never applies here.
        /// </summary>
        protected abstract int OnPlayEffect(int soundId, string path, int loopCount, float pitch, float pan,
            int volume = 0);

        /// <summary>
        /// 获取音效音量
        /// </summary>
        protected abstract int OnGetEffectsVolume();

        /// <summary>
        /// 停止所有音乐
        /// </summary>
        protected abstract void OnStopAllEffects();

        /// <summary>
        /// 获取音效播放时间
        /// </summary>
        protected abstract int OnGetEffectCurrentPosition(int soundId);

        /// <summary>
        /// 设置音效音量
        /// </summary>
        protected abstract int OnSetEffectsVolume(int volume);

        /// <summary>
        /// 卸载所有的音频文件
        /// </summary>
        protected abstract int OnUnloadAllEffects();

        #endregion

        #region 音乐

        /// <summary>
        /// 加载并播放指定的媒体资源文件。
        /// </summary>
        protected abstract int OnOpen(long songCode, long startPos = 0);

        /// <summary>
        /// 指定媒体资源的循环播放次数。
        /// </summary>
        protected abstract int OnSetLoopCount(int count);

        /// <summary>
        /// 开始播放媒体资源。
        /// </summary>
        protected abstract int OnPlay();

        /// <summary>
        /// 恢复播放媒体资源。
        /// </summary>
        protected abstract int OnResume();

        /// <summary>
        /// 暂停播放媒体资源。
        /// </summary>
        protected abstract int OnPause();

        /// <summary>
        /// 停止播放媒体资源。
        /// </summary>
        protected abstract int OnStop();

        /// <summary>
        /// 跳转到媒体资源的指定播放位置。
        /// </summary>
        protected abstract int OnSeek(long newPos);

        /// <summary>
        /// 设置媒体播放器播放的声音文件
        /// </summary>
        protected abstract int OnSetPlayMode(int mode);

        /// <summary>
        /// 获取一首歌唯一对应的 songCode。用于播放时歌曲的唯一标识。
        /// </summary>
        protected abstract long OnGetSongCode(string songId, string jsonOption);

        /// <summary>
        /// 判断歌曲是否是预加载状态。
        /// </summary>
        protected abstract int OnIsPreloaded(long songCode);

        /// <summary>
        /// 预加载音乐文件。
        /// </summary>
        protected abstract int OnPreLoadSong(long songCode);

        /// <summary>
        /// 删除缓存
        /// </summary>
        protected abstract int OnRemoveCache(long songCode);

        /// <summary>
        /// Returns lyric data as a string; its format is left to the subclass.
        /// </summary>
        protected abstract string OnGetLyric(long songCode);

        /// <summary>
        /// 获取当前播放器状态
        /// PLAYER_STATE_IDLE = 0,
        ///   /** 1: 正在打开媒体资源。 */
        ///   PLAYER_STATE_OPENING = 1,
        ///   /** 2: 媒体资源打开成功。 */
        ///   PLAYER_STATE_OPEN_COMPLETED = 2,
        ///   /** 3: 开始播放媒体资源。
        /// </summary>
        protected abstract int OnGetState();

        /// <summary>
        /// 调节音量
        /// </summary>
        protected abstract void OnAdjustPlayoutVolume(int volume);

        /// <summary>
        /// 发布音乐的MIX音量
        /// </summary>
        protected abstract void OnAdjustPublishSignalVolume(int volume);

        /// <summary>
        /// 获取player播出音量
        /// </summary>
        protected abstract int OnGetPlayoutVolume();

        /// <summary>
        /// 更新token
        /// </summary>
        protected abstract int OnRenewToken(string newToken);

        /// <summary>
        /// 获取当前媒体资源的总时长
        /// </summary>
        protected abstract long OnGetDuration();

        /// <summary>
        /// 获取当前媒体资源的播放位置。
        /// </summary>
        protected abstract long OnGetPlayPosition();

        #endregion

        #region 唱歌打分

        /// <summary>
        /// Takes the song code the score should follow, as StartScore passes it.
        /// </summary>
        protected abstract int OnStartScore(long songCode);

        protected abstract int OnStopScore();

        protected abstract int OnSetScoreLevel(int level);

        protected abstract int OnPauseScore();

        protected abstract int OnResumeScore();

        #endregion

        #region 音频优化 (主播SDK)

        protected abstract int OnSetAudioProfile(int type);

        protected abstract int OnSetAudioScenario(int type);

        protected abstract int OnSetVoiceBeautifierPreset(int preset);

        protected abstract int OnSetAudioEffectPreset(int preset);

        protected abstract int OnEnableInEarMonitoring(bool enabled, int includeAudioFilters);

        protected abstract int OnSetInEarMonitoringVolume(int volume);

        #endregion
        
        #region 音量检测

        /// <summary>
        /// PlayEffect's point holds here too: GetVolumeByUid always passes minVolume, so this
        /// default of 4 is not used from this class.
        /// </summary>
        protected abstract bool OnGetVolumeByUid(int uid, int minVolume = 4);

        /// <summary>
        /// As with OnGetVolumeByUid, the wrapper always passes minVolume, so this default is not
        /// reached from here.
        /// </summary>
        protected abstract bool OnHasVolumeByUid(int uid, int minVolume = 4);

        protected abstract int OnGetVolumeValueByUid(int uid);

        #endregion
    }
}
