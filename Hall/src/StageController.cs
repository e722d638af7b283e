/*
 * Shows a 3D singer avatar on a stage scene and keeps its animation in step with the song and the
 * singer's voice. EnterStage hooks event handlers and loads the stage scene, and _OnSceneLoaded
 * then loads the avatar and applies the uid last passed to ChangeRole. The first role load also
 * brings in a post-processing prefab. Each Update from the owning module refreshes voice volume on
 * an interval, requests a singer state from lyric progress and speaker volume, and ticks
 * AvatarSingAnimWrapper and PostProcessingData. LeaveStage tears everything down through Clear
 * only while _IsRealLeaveStage is true.
 */
using System;
using System.Collections.Generic;
using Avatar;
using Common;
using DG.Tweening;
using SelveVia;
using IxsaRa;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// 舞台控制器
/// </summary>
internal class StageController : IStageController
{
    #region Internal Classes

    #region SingerState
    /// <summary>
    /// Requested through Switch2State and committed on the wrapper's next Update; None is the state
    /// after Reset and before the entry sequence.
    /// </summary>
    private enum SingerState
    {
        None = 0,
        EnterRoom = 1,
        Hello = 2,
        Idle = 3,
        Sing = 4,
        Finish = 5
    }
    #endregion

    #region AvatarSingAnimWrapper
    /// <summary>
    /// A two-slot state machine: Switch2State writes only _NextState, and Update decides when to
    /// copy it into _CurState and play the matching clips. EnterRoom, Hello and Finish hold for
    /// _HelloDuration seconds and then fall back to Idle, while Idle and Sing follow a new request
    /// on the next frame.
    /// </summary>
    private class AvatarSingAnimWrapper
    {
        /// <summary>
        /// Weight units per second, so a full 0-to-1 fade of animator layer 2 takes 0.25 s.
        /// </summary>
        private const float _AvatarAnimLayer2FadeSpeed = 4f; //Avatar的动作动图层权重过渡速度
        private const float _HelloDuration = 3.4f; //打招呼动作时长

        /// <summary>
        /// _CurState is the state whose clips are playing; _NextState is the latest accepted
        /// request and equals _CurState when nothing is pending.
        /// </summary>
        private SingerState _CurState;
        private SingerState _NextState;

        /// <summary>
        /// Layer-2 weight target (1 while singing, 0 otherwise) and the value eased toward it each
        /// frame.
        /// </summary>
        private float _AvatarAnimLayer2TargetWeight;
        private float _CurAvatarAnimLayer2Weight;

        /// <summary>
        /// Seconds since the current state or sing clip began; the _Set* helpers and the timed
        /// handlers reset it.
        /// </summary>
        private float _Time;

        /// <summary>
        /// Set by StageController when a lyric-driven song first requests Hello, so Hello is
        /// requested once per song instead of every frame.
        /// </summary>
        private bool _HasSetHello;

        public bool HasSetHello
        {
            get => _HasSetHello;
            set => _HasSetHello = value;
        }

        /// <summary>
        /// Seconds each MKFsing clip index plays before _UpdateSingState picks another.
        /// </summary>
        private Dictionary<int, float> _Sing2PlayTimeDict;
        private Dictionary<int, float> _Idle2PlayTimeDict;

        private int _SingIndex;
        private bool _HasEnterAnimPlay;

        public AvatarSingAnimWrapper()
        {
            _Sing2PlayTimeDict = new Dictionary<int, float>
            {
                [0] = 15,
                [1] = 15,
                [2] = 8
            };
            _Idle2PlayTimeDict = new Dictionary<int, float>
            {
                [0] = 10,
                [1] = _HelloDuration,
                [2] = _HelloDuration
            };
            // -1 means no sing clip has been chosen yet; the first pick always goes to clip 0.
            _SingIndex = -1;
        }

        /// <summary>
        /// Called on each finished role load just before the EnterRoom request; with both states at
        /// None, _UpdateNoneState can accept EnterRoom and replay the entry sequence.
        /// </summary>
        public void Reset()
        {
            _AvatarAnimLayer2TargetWeight = 0;
            _CurAvatarAnimLayer2Weight = 0;
            _Time = 0;
            _CurState = SingerState.None;
            _NextState = SingerState.None;
            _SingIndex = -1;
            _HasEnterAnimPlay = false;
            _HasSetHello = false;
        }

        /// <summary>
        /// 切换演唱状态
        /// </summary>
        /// <param name="state"></param>
        public void Switch2State(SingerState state)
        {
            //演唱者进入房间、打招呼、结束演唱动作事件不能被外部中断
            if (_NextState == SingerState.EnterRoom || _NextState == SingerState.Hello || _NextState == SingerState.Finish)
            {
                // The lock ends when the timed state's handler turns _NextState into Idle after
                // _HelloDuration, so requests made in the meantime are dropped, not queued.
                return;
            }

            // StageController requests a state every frame, so repeats of the pending state are
            // ignored here.
            if (Equals(_NextState, state))
            {
                return;
            }
            
            _NextState = state;
        }

        public void Clear()
        {
            _Sing2PlayTimeDict.Clear();
            _Idle2PlayTimeDict.Clear();
            _Sing2PlayTimeDict = null;
            _Idle2PlayTimeDict = null;
        }

        /// <summary>
        /// Each _Set* helper commits _NextState into _CurState, restarts _Time, crossfades a body
        /// clip and a head state, and sets the layer-2 target; idle also clears the head's sing
        /// bool.
        /// </summary>
        private void _SetIdle()
        {
            _Time = 0;
            _CurState = _NextState;

            _PlayIdleAnim();

            Avatar3DManager.instance.SetHeadBoolParameter("sing", false);
            Avatar3DManager.instance.CrossFadeHead("stand_sing", 1, 0.2f);

            _AvatarAnimLayer2TargetWeight = 0;
        }
        
        private void _SetSing()
        {
            _Time = 0;
            _CurState = _NextState;

            _RandPlaySingAnim();

            Avatar3DManager.instance.CrossFadeHead("sing", 1, 0.2f);

            _AvatarAnimLayer2TargetWeight = 1;
        }

        private void _SetHello()
        {
            _Time = 0;
            _CurState = _NextState;

            _RandHelloAnim();

            Avatar3DManager.instance.CrossFadeHead("stand_sing", 1, 0.2f);

            _AvatarAnimLayer2TargetWeight = 0;
        }

        private void _SetFinish()
        {
            _Time = 0;
            _CurState = _NextState;

            _RandHelloAnim();

            Avatar3DManager.instance.CrossFadeHead("stand_sing", 1, 0.2f);

            _AvatarAnimLayer2TargetWeight = 0;
        }

        /// <summary>
        /// Called once per frame through StageController.Update: _Time and the layer-2 weight
        /// advance first, then the current state's handler may switch state in the same frame.
        /// </summary>
        public void Update()
        {
            _Time += Time.deltaTime;

            _UpdateAvatarAnimLayer2Weight();

            switch (_CurState)
            {
                case SingerState.None:
                    _UpdateNoneState();
                    break;
                case SingerState.EnterRoom:
                    _UpdateEnterRoomState();
                    break;
                case SingerState.Hello:
                    _UpdateHelloState();
                    break;
                case SingerState.Idle:
                    _UpdateIdleState();
                    break;
                case SingerState.Sing:
                    _UpdateSingState();
                    break;
                case SingerState.Finish:
                    _UpdateFinishState();
                    break;
            }
        }

        /// <summary>
        /// Only an EnterRoom request leaves None. _Time is not reset here, so the entry's
        /// _HelloDuration counts from Reset, which runs just before that request.
        /// </summary>
        private void _UpdateNoneState()
        {
            if (_NextState == SingerState.EnterRoom)
            {
                _CurState = _NextState;

                //随机播放进入房间动作
                _RandPlayCameraEnterAim();
                _RandHelloAnim();

                Avatar3DManager.instance.CrossFadeHead("stand_sing", 1, 0.2f);
            }
        }

        private void _RandPlayCameraEnterAim()
        {
            Avatar3DManager.instance.PlayCameraAnimByName("FtoN");
        }

        /// <summary>
        /// Because Switch2State locks _NextState at EnterRoom, it is still EnterRoom when the
        /// duration ends and becomes Idle, so the entry always finishes in Idle.
        /// </summary>
        private void _UpdateEnterRoomState()
        {
            if (_Time >= _HelloDuration)
            {
                _Time = 0;

                if (_CurState == _NextState)
                {
                    _NextState = SingerState.Idle;
                }

                switch (_NextState)
                {
                    case SingerState.Idle:
                        _SetIdle();
                        break;
                    case SingerState.Sing:
                        _SetSing();
                        break;
                    case SingerState.Finish:
                        _Time = 0;
                        _CurState = _NextState;
                        break;
                }
            }
        }

        /// <summary>
        /// Same pattern as the entry: _NextState stays locked at Hello, so once more than
        /// _HelloDuration seconds pass the avatar goes to Idle.
        /// </summary>
        private void _UpdateHelloState()
        {
            if (_Time > _HelloDuration)
            {
                _Time = 0;

                if (_CurState == _NextState)
                {
                    _NextState = SingerState.Idle;
                }

                switch (_NextState)
                {
                    case SingerState.Idle:
                        _SetIdle();
                        break;
                    case SingerState.Sing:
                        _SetSing();
                        break;
                    case SingerState.Finish:
                        _Time = 0;
                        _CurState = _NextState;
                        break;
                }
            }
        }

        /// <summary>
        /// Idle has no timer: a pending Hello, Sing or Finish is applied on the next frame, and
        /// Finish is handled inline with a hello body clip and layer 2 faded out.
        /// </summary>
        private void _UpdateIdleState()
        {
            switch (_NextState)
            {
                case SingerState.Hello:
                    _SetHello();
                    break;
                case SingerState.Sing:
                    _SetSing();
                    break;
                case SingerState.Finish:
                    _Time = 0;
                    _CurState = _NextState;

                    _RandHelloAnim();

                    Avatar3DManager.instance.CrossFadeHead("stand_sing", 1, 0.2f);

                    _AvatarAnimLayer2TargetWeight = 0;
                    break;
            }
        }

        /// <summary>
        /// Clip rotation runs before the exit check: when the current clip's time passes (15 s for
        /// clip 0), another clip is picked and _Time restarts. A pending Idle, Hello or Finish then
        /// leaves Sing in the same frame.
        /// </summary>
        private void _UpdateSingState()
        {
            var to = _Sing2PlayTimeDict[_SingIndex];

            if (_Time >= to)
            {
                _Time = 0;
                _RandPlaySingAnim();
            }


            switch (_NextState)
            {
                case SingerState.Idle:
                    _SetIdle();
                    break;
                case SingerState.Hello:
                    _SetHello();
                    break;
                case SingerState.Finish:
                    _SetFinish();
                    break;
            }
        }

        /// <summary>
        /// With _NextState locked at Finish, the avatar returns to Idle once more than
        /// _HelloDuration seconds pass.
        /// </summary>
        private void _UpdateFinishState()
        {
            if (_Time > _HelloDuration)
            {
                _Time = 0;

                if (_CurState == _NextState)
                {
                    _NextState = SingerState.Idle;
                }

                switch (_NextState)
                {
                    case SingerState.Idle:
                        _SetIdle();
                        break;
                    case SingerState.Sing:
                        _SetSing();
                        break;
                    case SingerState.Hello:
                        _SetHello();
                        break;
                }
            }
        }

        /// <summary>
        /// The animator is written only while current and target differ; at 60 fps each step is 4 ×
        /// 1/60 ≈ 0.067, so a full fade takes about 15 frames.
        /// </summary>
        private void _UpdateAvatarAnimLayer2Weight()
        {
            if (Mathf.Approximately(_CurAvatarAnimLayer2Weight, _AvatarAnimLayer2TargetWeight))
            {
                return;
            }

            _CurAvatarAnimLayer2Weight = Mathf.MoveTowards(_CurAvatarAnimLayer2Weight, _AvatarAnimLayer2TargetWeight, Time.deltaTime * _AvatarAnimLayer2FadeSpeed);

            Avatar3DManager.instance.SetAnimLayerWeightDirect(2, _CurAvatarAnimLayer2Weight);
        }

        /// <summary>
        /// Integer Random.Range excludes its upper bound, so this picks MKFidle1 or MKFidle2 at
        /// random; MKFidle0 is left for _PlayIdleAnim.
        /// </summary>
        private void _RandHelloAnim()
        {
            var randIndex = Random.Range(1, 3);
            var stateName = string.Format("MKFidle{0}", randIndex);
            Avatar3DManager.instance.CrossFadeBody(stateName, 0, 0.2f);
        }

        private void _RandFinishAnim()
        {
            var randIndex = Random.Range(1, 3);
            var stateName = string.Format("MKFidle{0}", randIndex);
            Avatar3DManager.instance.CrossFadeBody(stateName, 0, 0.2f);
        }

        private void _PlayIdleAnim()
        {
            var stateName = "MKFidle0";
            Avatar3DManager.instance.CrossFadeBody(stateName, 0, 0.2f);
        }

        /// <summary>
        /// From -1 the index goes to 0, from 0 to a value drawn by Random.Range(1, 2), and from
        /// anything else back to 0, so clip 0 plays between the others. The index selects both the
        /// MKFsing state and its time in _Sing2PlayTimeDict.
        /// </summary>
        private void _RandPlaySingAnim()
        {
            if (_SingIndex == -1)
            {
                _SingIndex = 0;
            }
            else if (_SingIndex == 0)
            {
                _SingIndex = Random.Range(1, 2);
            }
            else
            {
                _SingIndex = 0;
            }

            var stateName = string.Format("MKFsing{0}", _SingIndex);
            Avatar3DManager.instance.CrossFadeBody(stateName, 0, 0.2f);
        }
    }

    #endregion

    #region PostProcessingData
    /// <summary>
    /// Keeps the loaded post-processing Volume at the avatar camera's position and each frame
    /// points its depth of field at the avatar head, lengthening focal length with distance.
    /// </summary>
    private class PostProcessingData
    {
        private GameObject _Obj;

        private readonly Volume _Volume;
        private readonly GameObject _CameraObjObj;
        /// <summary>
        /// Extra distance added to the measured camera-to-head distance before focusing.
        /// </summary>
        private readonly float _Distance;

        private DepthOfField _DOF;

        private const float _MinFocalLength = 70;
        private const float _MaxFocalLength = 110;

        private const float _MinAperture = 5.6f;
        private const float _MaxAperture = 2.8f;

        private float _MinDistance = 1f;
        private float _MaxDistance = 4.8f;

        public PostProcessingData(GameObject obj, GameObject cameraObj, float distance = 0.2f)
        {
            _Obj = obj;
            _CameraObjObj = cameraObj;
            _Distance = distance;
            _Volume = obj.GetComponent<Volume>();
            _Volume.profile.TryGet(out _DOF);

            // Survives scene loads, so it has to be destroyed explicitly by Clear.
            Object.DontDestroyOnLoad(obj);
        }

        public void Clear()
        {
            if (_Obj != null)
            {
                Object.Destroy(_Obj);
                _Obj = null;
            }
        }

        /// <summary>
        /// With no head, the depth of field falls back to fixed values. Otherwise, a head 2.0 from
        /// the camera gives distance 2.2, t = (2.2 − 1) / 3.8 ≈ 0.32 and focal length ≈ 70 + 0.32 ×
        /// 40 ≈ 82.6; aperture is set only in the fallback.
        /// </summary>
        public void Update()
        {
            var headObj = Avatar3DManager.instance.HeadObj;

            if (headObj == null)
            {
                _DOF.focusDistance.Override(5);
                _DOF.focalLength.Override(50);
                _DOF.aperture.Override(_MinAperture);

                return;
            }

            _Obj.transform.position = _CameraObjObj.transform.position;

            var distance = (headObj.transform.position - _CameraObjObj.transform.position).magnitude;

            distance += _Distance;

            var t = Mathf.InverseLerp(_MinDistance, _MaxDistance, distance);

            _DOF.focusDistance.Override(distance);
            _DOF.focalLength.Override(Mathf.Lerp(_MinFocalLength, _MaxFocalLength, t));
        }
    }
    #endregion

    #endregion

    private string _StageSceneName; //舞台场景名
    private string _BackSceneName; //离开场景名
    private const string _Avatar3DName = "Avatar3D"; //3D角色名字

    private bool _IsSingerMicOpening; //演唱者开麦
    /// <summary>
    /// Cleared by SetRealLeaveStage(false), so the next LeaveStage keeps everything loaded and the
    /// following EnterStage only sets it back to true.
    /// </summary>
    private bool _IsRealLeaveStage = true; //离开舞台
    private bool _HasEnterStageRoom; //表示已经进入房间
    private VolumeData _VolumeData; //当前演唱者的音量数据

    private bool _IsAvatar3DLoaded; //3D角色是否已经加载完成
    private float _AgoraTime; //声网的时间累加
    private float _AgoraCheckInterval = 0.1f; //声网刷新间隔
    private AvatarSingAnimWrapper _AnimWrapper;
    private PostProcessingData _PostProcessingData;
    /// <summary>
    /// Set once the stage scene has loaded; before that, ChangeRole only records the uid.
    /// </summary>
    private bool _IsSceneLoaded;
    /// <summary>
    /// Created on the first role load after entering and released by Clear, so the post-processing
    /// prefab is requested once per visit.
    /// </summary>
    private ResLoader _PostProcessingLoader;

    private bool _LastIsSingerByMusicLib; //上一帧是否用歌曲库判断过演唱者

    private readonly Action _OnRefreshAgoraVolume; //关联声网音量的回调
    private readonly Func<int> _OnGetAvatarUidAction; //获取当前演唱者AvatarUid的回调
    private int _TargetAvatarUid; //最后一次需要变更的角色UId

    /// <summary>
    /// Only stores names and callbacks; nothing loads until EnterStage. A getAvatarUidAction result
    /// of -1 keeps the avatar idle.
    /// </summary>
    public StageController(string sceneName, string backSceneName, Action refreshAgorAvolume, Func<int> getAvatarUidAction)
    {
        _StageSceneName = sceneName;
        _BackSceneName = backSceneName;
        _OnRefreshAgoraVolume = refreshAgorAvolume;
        _OnGetAvatarUidAction = getAvatarUidAction;
    }

    /// <summary>
    /// Full teardown, reached through LeaveStage and the owning module's Dispose. _OnSceneLoaded is
    /// unhooked and _HasEnterStageRoom cleared before the back scene loads, so that load does not
    /// restart the avatar.
    /// </summary>
    public void Clear()
    {
        _HasEnterStageRoom = false;

        _AnimWrapper?.Clear();
        _AnimWrapper = null;
        SceneManager.sceneLoaded -= _OnSceneLoaded;
        _IsAvatar3DLoaded = false;
        _IsSceneLoaded = false;
        
        _IsRealLeaveStage = true;
        Avatar3DManager.instance.Clear();
        _PostProcessingData?.Clear();
        _PostProcessingLoader?.Clear();
        _LoadStageScene(_BackSceneName);
        _PostProcessingLoader = null;
        _PostProcessingData = null;
    }

    /// <summary>
    /// 进入
    /// </summary>
    public void EnterStage()
    {
        // A LeaveStage skipped by SetRealLeaveStage(false) left the stage loaded, so this entry
        // only re-arms real leaving and loads nothing.
        if (!_IsRealLeaveStage)
        {
            _IsRealLeaveStage = true;
            return;
        }

        // Handlers, the sceneLoaded hook and _HasEnterStageRoom are all set before the load
        // starts, because _OnSceneLoaded ignores events while that flag is false.
        _RegisterEvt();

        SceneManager.sceneLoaded += _OnSceneLoaded;

        _HasEnterStageRoom = true;

        _LastIsSingerByMusicLib = false;
        _AnimWrapper = new AvatarSingAnimWrapper();

        _LoadStageScene(_StageSceneName);
    }

    public void LeaveStage()
    {
        if (_IsRealLeaveStage)
        {
            _UnRegisterEvt();
            Clear();
        }
    }

    private void _RegisterEvt()
    {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_LOCAL_MUTE_STATE", _OnLocalMuteState);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_REMOTE_MUTE_STATE", _OnRemoteMuteState);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_UpdateSingerVolume", _OnRecvSingerVolume);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("AvartarAnim_Singing", _OnSingAnimPlay);
    }

    private void _UnRegisterEvt()
    {
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_LOCAL_MUTE_STATE", _OnLocalMuteState);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_REMOTE_MUTE_STATE", _OnRemoteMuteState);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_UpdateSingerVolume", _OnRecvSingerVolume);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("AvartarAnim_Singing", _OnSingAnimPlay);
    }

    public void SetRealLeaveStage(bool isReal)
    {
        // Before EnterStage or after Clear the call is ignored, so the flag stays true while no
        // stage is active.
        if (!_HasEnterStageRoom)
        {
            return;
        }

        _IsRealLeaveStage = isReal;
    }

    /// <summary>
    /// 改变角色
    /// </summary>
    /// <param name="avatarUid"></param>
    public void ChangeRole(int avatarUid)
    {
        // The latest uid is always kept. _OnSceneLoaded applies it once the avatar loads, and it
        // is 0 if never set.
        _TargetAvatarUid = avatarUid;
        if (_IsSceneLoaded)
        {
            _ChangeRoleImmediate(avatarUid);
        }
    }

    /// <summary>
    /// 更新声网音量值
    /// </summary>
    public void Update()
    {
        if (!_HasEnterStageRoom)
        {
            return;
        }

        // Per frame: voice volume refresh first, then a state request from lyrics and volume, then
        // the wrapper applies it and depth of field follows the head.
        _UpdateAgoraVolume();
        _UpdateAnimation();      
        
        _AnimWrapper?.Update();
        _PostProcessingData?.Update();
    }

    //改变角色
    private void _ChangeRoleImmediate(int avatarUid)
    {
        // When the role model is ready, a handheld object is attached, the wrapper restarts from
        // None into EnterRoom, and on the first load after entering the post-processing prefab is
        // requested; its callback hides the UI mask and builds PostProcessingData around the
        // avatar camera.
        Avatar3DManager.instance.ChangeRole(avatarUid, tran =>
        {
            Debugger.LogError("Role Loaded ~~~");

            _IsAvatar3DLoaded = true;
            AvatarManager.instance.AddHandheldObject(tran.gameObject, "FakeMaikefeng", "Bip001 Prop1", new Vector3(90, 0, 0));

            _AnimWrapper.Reset();
            _AnimWrapper.Switch2State(SingerState.EnterRoom);

            if (_PostProcessingLoader == null)
            {
                _PostProcessingLoader = ResourceManager.instance.CreateLoader(AssetType.Prefab, "PostProcessing", "PostProcessing", obj =>
                {
                    UIHallUtils.HideMask();
                    //很重要的一步，效果层级别必须比3D角色层高，但3D角色总是先加载，效果层第一句总是挤不下去，只能这样处理
                    var cameraObj = Avatar3DManager.instance.camera.gameObject;
                    _PostProcessingData = new PostProcessingData(obj as GameObject, cameraObj, 0.2f);
                });
            }
        });
    }

    /// <summary>
    /// 本地静音回调
    /// </summary>
    /// <param name="list">LocalMuteData</param>
    private void _OnLocalMuteState(object list)
    {
        if (!_HasEnterStageRoom)
        {
            return;
        }

        // Only the local singer's own mic changes matter here.
        if (TW_RoomMod.Inst.GetSingerUid() != Store.userData.uid)
        {
            return;
        }

        var localMuteData = (LocalMuteData)list;

        // newState 1 takes the mute path and 3 marks the mic open; other values change nothing.
        if (localMuteData.newState == 1)
        {
            _OnSingerMicMute();
        }
        else if (localMuteData.newState == 3)
        {
            _IsSingerMicOpening = true;
        }
    }

    /// <summary>
    /// 远程静音回调
    /// </summary>
    /// <param name="list">RemoteMuteData</param>
    private void _OnRemoteMuteState(object list)
    {
        if (!_HasEnterStageRoom)
        {
            return;
        }

        var singerUid = TW_RoomMod.Inst.GetSingerUid();
        var remoteMuteData = (RemoteMuteData)list;

        // Only the current singer's mute matters; an unmute changes nothing here.
        if (singerUid != remoteMuteData.uid)
        {
            return;
        }

        if (remoteMuteData.muted)
        {
            _OnSingerMicMute();
        }
    }

    /// <summary>
    /// 接收演唱者的音量数据
    /// </summary>
    /// <param name="list">VolumeData</param>
    private void _OnRecvSingerVolume(object list)
    {
        if (!_HasEnterStageRoom)
        {
            return;
        }

        _VolumeData = (VolumeData)list;

        // For example, bpm 120 gives body speed 0.5 + 120/180 ≈ 1.17; wpm is capped at 400, so lip
        // speed is 0.7 at wpm 0 and at most 0.7 + 400/180 × 0.3 ≈ 1.37.
        Avatar3DManager.instance.SetAnimSpeed(0.5f + _VolumeData.bpm / 180f);
        Avatar3DManager.instance.SetLipAnimSpeed(0.7f + Mathf.Min(400, _VolumeData.wpm) / 180f * 0.3f);
    }

    private void _OnSingAnimPlay(object list)
    {
        if (!_HasEnterStageRoom)
        {
            return;
        }

        Avatar3DManager.instance.SetAnimLayerWeight(2, 0);
    }

    /// <summary>
    /// Only the stage scene counts, and only while entered. The avatar load callback also sets
    /// _IsRealLeaveStage back to true, which cancels an earlier skipped leave.
    /// </summary>
    private void _OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (!_HasEnterStageRoom)
        {
            return;
        }

        if (!scene.name.Equals(_StageSceneName))
        {
            return;
        }

        _IsSceneLoaded = true;

        Avatar3DManager.instance.LoadSongRoomAvatar3D(_Avatar3DName, ob =>
        {
            _IsRealLeaveStage = true;

            Object.DontDestroyOnLoad(ob);

            ob.transform.position = Vector3.up * 0.93f;

            _ChangeRoleImmediate(_TargetAvatarUid);
        });
    }

    //测试代码
    private void _TestCode()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            _SetSingerState(SingerState.EnterRoom);
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            _SetSingerState(SingerState.Idle);
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            _SetSingerState(SingerState.Sing);
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            _SetSingerState(SingerState.Finish);
        }

        if (Input.GetKeyDown(KeyCode.H))
        {
            _SetSingerState(SingerState.Hello);
        }

        if (Input.GetKeyDown(KeyCode.A)) //远到近动作播放
        {
            Avatar3DManager.instance.PlayCameraAnimByName("FtoN");
        }

        if (Input.GetKeyDown(KeyCode.B)) //近到远动作播放
        {
            Avatar3DManager.instance.PlayCameraAnimByName("NtoF");
        }
    }

    private void _UpdateAgoraVolume()
    {
        // Leftover time is dropped when the interval is reached, so the callback runs about every
        // 0.1 s, roughly every 6 or 7 frames at 60 fps.
        _AgoraTime += Time.deltaTime;

        if (_AgoraTime >= _AgoraCheckInterval)
        {
            _AgoraTime = 0;
            _OnRefreshAgoraVolume?.Invoke();
        }
    }

    private void _UpdateAnimation()
    {
        //演唱者有歌词优先判断
        var isSingerByMusicLib = false;
        if (TW_MusicPlayerMod.Inst.curLyricData != null)
        {
            isSingerByMusicLib = true;
        }

        if (isSingerByMusicLib)
        {
            _ProcessAnimWithMusicLib();
        }
        else
        {
            // Cleared on every frame without lyrics so that the next song starts with Hello again.
            _AnimWrapper.HasSetHello = false;
            _ProcessAnimWithNoMusicLib();
        }

        // Lets the first lyric-free frame after a song run the Hello and NtoF step once.
        _LastIsSingerByMusicLib = isSingerByMusicLib;
    }

    /// <summary>
    /// 处理Avatar带歌词的演唱动作
    /// </summary>
    private void _ProcessAnimWithMusicLib()
    {
        // Steps in order: no lyric id requests Idle, missing lyric data changes nothing, and the
        // first frame of a song requests Hello. Reaching songOffsetEnd requests Finish with the
        // NtoF camera move; otherwise Sing or Idle follows the singer's voice volume.
        var curLyricId = TW_MusicPlayerMod.Inst.curLyricId;

        if (string.IsNullOrEmpty(curLyricId))
        {
            _SetSingerState(SingerState.Idle);
            return;
        }

        var ySDLyricData = TW_MusicPlayerMod.Inst.GetYSDLyricData(curLyricId);

        if (ySDLyricData == null)
        {
            return;
        }

        var curTime = TW_MusicPlayerMod.Inst.curPlayPosition;

        if (!_AnimWrapper.HasSetHello)
        {
            _AnimWrapper.HasSetHello = true;
            // Hello locks the wrapper for its duration, so the Sing or Idle requests below are
            // dropped until it ends.
            _SetSingerState(SingerState.Hello);
        }

        var endTime = ySDLyricData.songOffsetEnd;

        if (curTime >= endTime)
        {
            _AnimWrapper.HasSetHello = false;
            _SetSingerState(SingerState.Finish);

            //近到远动作播放
            Avatar3DManager.instance.PlayCameraAnimByName("NtoF");
            return;
        }

        var avatarUid = _OnGetAvatarUidAction.Invoke();

        if (avatarUid == -1)
        {
            _SetSingerState(SingerState.Idle);
            return;
        }

        // The local user is looked up under uid 0 rather than their own uid.
        var speakerUid = avatarUid == Store.userData.uid ? 0 : avatarUid;
        if (AgoraManager.inst.HasVolumeByUid(speakerUid, 4))
        {
            _SetSingerState(SingerState.Sing);
        }
        else
        {
            _SetSingerState(SingerState.Idle);
        }
    }

    /// <summary>
    /// 处理Avatar不带歌词的演唱动作
    /// </summary>
    private void _ProcessAnimWithNoMusicLib()
    {
        // Runs only on the first frame after lyrics stop; from the next frame on, state follows
        // voice volume.
        if (_LastIsSingerByMusicLib)
        {
            _SetSingerState(SingerState.Hello);
            //近到远动作播放
            Avatar3DManager.instance.PlayCameraAnimByName("NtoF");
            return;
        }

        var avatarUid = _OnGetAvatarUidAction.Invoke();

        if (avatarUid == -1)
        {
            _SetSingerState(SingerState.Idle);
            return;
        }

        var speakerUid = avatarUid == Store.userData.uid ? 0 : avatarUid;
        if (AgoraManager.inst.HasVolumeByUid(speakerUid, 4))
        {
            _SetSingerState(SingerState.Sing);
        }
        else
        {
            _SetSingerState(SingerState.Idle);
        }
    }

    /// <summary>
    /// 处理Avatar没人唱歌时的动作
    /// </summary>
    private void _ProcessNoVoiceAvatarAnim()
    {
        _SetSingerState(SingerState.Idle);
    }

    private void _SetSingerState(SingerState state)
    {
        _AnimWrapper.Switch2State(state);
    }

    /// <summary>
    /// Idle is dropped if a timed state holds the wrapper, but the mic flag is cleared either way.
    /// </summary>
    private void _OnSingerMicMute()
    {
        _IsSingerMicOpening = false;
        _SetSingerState(SingerState.Idle);
    }

    private void _LoadStageScene(string sceneName)
    {
        SkRoot.Scene.LoadScene(sceneName);
    }
}
