/*
 * Drives one PlayableDirector on the same GameObject, taking control of when playback starts. It
 * indexes the timeline's output bindings by lowercased stream name and lets callers bind, replace
 * or destroy the objects attached to those tracks. Awake must run first: it fills the binding
 * table and then scans it for control tracks whose stream names start with effect_bind, recording
 * which exposed references they use. Each SetBinding or SetBindingSecond call rebinds a track and
 * then re-points those effect references at bind points of the actor given to SetBindActor. A stop
 * of the director is forwarded to the callback set through SetStopAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelveVia;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Common
{
    public partial class TimeLineController : MonoBehaviour
    {
        private PlayableDirector _playableDirector;
        /// <summary>
        /// Keys are stream names lowercased in InitData, while the binding methods look names up
        /// exactly as passed, so callers must pass lowercase names to get a match.
        /// </summary>
        private readonly Dictionary<string, PlayableBinding> _playableBindings = new Dictionary<string, PlayableBinding>();
        private const string EFFECT_BIND_PREFIX = "effect_bind";
        /// <summary>
        /// Maps the name of the object an effect control clip referenced in the asset to that
        /// clip's exposed property name; filled once in GetEffectBindInfo and set to null in
        /// OnDestroy.
        /// </summary>
        private Dictionary<string, PropertyName> _effectBindData = new Dictionary<string, PropertyName>();
        /// <summary>
        /// Source of bind points for SetEffectBinding, which reads it without a null check, so it
        /// must be set before any binding call while effect data exists.
        /// </summary>
        private ISKActorEntity _bindActorEntity;
        private Action _onStoppedAct;
        private TimelineAsset _timeLineAsset;
        private const bool testReplaceAnimClip = false;

        void Awake()
        {
            try
            {
                _playableDirector = gameObject.GetComponent<PlayableDirector>();
                _playableDirector.playOnAwake = false; //屏蔽掉PlayableDirector的自动播放，改由自己控制节点状态
                _playableDirector.stopped += OnStoppedAct;
            }
            catch (Exception e)
            {
                _onStoppedAct?.Invoke();
            }

            // InitData must fill _playableBindings before GetEffectBindInfo walks it; both run
            // even if the try block failed, and InitData does nothing when no director was found.
            InitData();
            GetEffectBindInfo();
        }

        private void OnDestroy()
        {
            _playableDirector = null;
            _playableBindings.Clear();
            _effectBindData.Clear();
            // The dictionary is nulled, not just cleared, which is why SetEffectBinding tests it
            // for null.
            _effectBindData = null;
            _bindActorEntity = null;
            _onStoppedAct = null;
        }

        public void RePlay()
        {
            try
            {
                if (_playableDirector != null)
                {
                    // Rewinds to zero so a finished or paused timeline plays from the start; with
                    // playOnAwake off, this is the only call to Play in this class.
                    _playableDirector.time = 0;
                    _playableDirector.Play();
                }
            }
            catch (Exception e)
            {
                Debugger.LogError($"TimeLineController: Error in RePlay: {e.Message}");
            }
        }

        /// <summary>
        /// Subscribed to the director's stopped event in Awake; the callback field is read when the
        /// event fires, so SetStopAction can replace it at any time before the stop.
        /// </summary>
        private void OnStoppedAct(PlayableDirector obj)
        {
            _onStoppedAct?.Invoke();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // Without a director, the binding table stays empty and _timeLineAsset stays null;
            // _timeLineAsset is also null when the asset is not a TimelineAsset.
            if (_playableDirector != null)
            {
                // 初始化绑定信息
                foreach (var binding in _playableDirector.playableAsset.outputs)
                {
                    // TryAdd keeps the first binding when two outputs lowercase to the same name.
                    _playableBindings.TryAdd(binding.streamName.ToLower(), binding);
                }

                //添加方便查找的数据
                _timeLineAsset = _playableDirector.playableAsset as TimelineAsset;
            }
        }

        /// <summary>
        /// 设置绑定actor实体类
        /// </summary>
        public void SetBindActor(ISKActorEntity actorEntity)
        {
            _bindActorEntity = actorEntity;
        }

        /// <summary>
        /// 设置track名字对应需要被踢出的游戏对象
        /// 生效范围只针对AnimationTrack动画片段中用到了多个Animator的情况
        /// 被绑定多个Animator的动画片段无法正常播放剔除其他无关角色的动画
        /// </summary>
        /// <param name="roleId">0 男角色 1女角色</param>
        public void SetBindingExclude(string trackerName, int roleId = 0)
        {
            // Targets the other role's track: roleId 0 appends _1 and any other value appends _0,
            // so ("hand", 0) looks up hand_1.
            trackerName += roleId == 0 ? "_1" : "_0";
            if (string.IsNullOrEmpty(trackerName) || gameObject == null || _playableDirector == null)
            {
                Debugger.LogError("TimeLineController: Invalid parameters for SetBinding");
                return;
            }

            if (_playableBindings.TryGetValue(trackerName, out var playableBinding))
            {
                // Only GameObject, Animator or Animation bindings resolve to an object here, so a
                // track bound to anything else is left untouched.
                var gameObj = FetchAttachOfTrack(playableBinding.sourceObject as TrackAsset);
                if (gameObj != null)
                {
                    DestroyImmediate(gameObj.gameObject);
                }
            }
            else
            {
                Debugger.LogError($"TimeLineController: Can Not Find tracker Name {trackerName}");
            }
        }

        /// <summary>
        /// 设置绑定实体对象到Timeline中的track上 使用最后的缺省值绑定 "_1"为男主的track else 女主
        /// </summary>
        public void SetBindingSecond(string trackerName, int roleId, GameObject gameObject, Action<object, GameObject> action = null)
        {
            // gameObject here is the parameter, which hides the component's own property, so the
            // check tests the object to be bound.
            if (string.IsNullOrEmpty(trackerName) || gameObject == null || _playableDirector == null)
            {
                Debugger.LogError("TimeLineController: Invalid parameters for SetBinding");
                return;
            }

            // roleId 0 uses the bare track name and any other value uses the _1 variant, so
            // ("body", 1) looks up body_1.
            if (roleId != 0)
                trackerName += "_1";

            if (_playableBindings.TryGetValue(trackerName, out var playableBinding))
            {
                //如果已绑定则先移除绑定
                var bindObj = FetchAttachOfTrack(playableBinding.sourceObject as TrackAsset);
                // The object already bound to the track is destroyed before the new one is bound,
                // unless it is the same object.
                if (bindObj != null && bindObj != gameObject)
                {
                    DestroyImmediate(bindObj.gameObject);
                }

                // The callback runs before SetGenericBinding, so it receives the track asset and
                // the new object before the director switches to it.
                action?.Invoke(playableBinding.sourceObject, gameObject);

                _playableDirector.SetGenericBinding(playableBinding.sourceObject, gameObject);
            }
            else
            {
                Debugger.Log($"TimeLineController: Can Not Find tracker Name {trackerName}");
            }

            // Runs whether or not the track was found, re-pointing every recorded effect reference
            // at the current actor's bind points.
            SetEffectBinding();
        }

        /// <summary>
        /// 设置绑定实体对象到Timeline中的track上
        /// </summary>
        public void SetBinding(string trackerName, GameObject gameObject, Action<object, GameObject> action = null)
        {
            if (string.IsNullOrEmpty(trackerName) || gameObject == null || _playableDirector == null)
            {
                Debugger.LogError("TimeLineController: Invalid parameters for SetBinding");
                return;
            }

            if (_playableBindings.TryGetValue(trackerName, out var playableBinding))
            {
                //如果已绑定则先移除绑定
                var bindObj = FetchAttachOfTrack(playableBinding.sourceObject as TrackAsset);
                // Destroying the old object leaves only one bound instance per track; rebinding
                // the same object skips the destroy.
                if (bindObj != null && bindObj != gameObject)
                {
                    DestroyImmediate(bindObj.gameObject);
                }

                action?.Invoke(playableBinding.sourceObject, gameObject);

                _playableDirector.SetGenericBinding(playableBinding.sourceObject, gameObject);
            }
            else
            {
                Debugger.Log($"TimeLineController: Can Not Find tracker Name {trackerName}");
            }

            SetEffectBinding();
        }

        /// <summary>
        /// 设置角色面部表情
        /// </summary>
        public void SetBindingFace(string trackerName, ISKActorEntity entity, Action<object, GameObject> action = null)
        {
            // With no parameter of that name here, this checks the component's own gameObject;
            // entity itself is not checked and must be non-null.
            if (string.IsNullOrEmpty(trackerName) || gameObject == null || _playableDirector == null)
            {
                Debugger.LogError("TimeLineController: Invalid parameters for SetBinding");
                return;
            }

            if (_playableBindings.TryGetValue(trackerName, out var playableBinding))
            {
                // Binds the actor's face part rather than its root; unlike SetBinding, the
                // previous binding is not destroyed and effect references are not refreshed.
                var avatarPartGo = entity.GetAvatarPartGo(EAvatarPartType.Face);
                _playableDirector.SetGenericBinding(playableBinding.sourceObject, avatarPartGo);
                action?.Invoke(playableBinding.sourceObject, avatarPartGo);
            }
        }

        public void ReplaceBind(string trackerName, GameObject gameObject)
        {
            if (_playableBindings.TryGetValue(trackerName, out var playableBinding))
            {
                // Only control tracks are handled; a found track of any other type is left as is,
                // with nothing logged.
                if (playableBinding.sourceObject is ControlTrack controlTrack)
                {
                    IEnumerable<TimelineClip> clips = controlTrack.GetClips();
                    foreach (TimelineClip clip in clips)
                    {
                        if (clip.asset is ControlPlayableAsset controlPlayableAsset)
                        {
                            var propertyName = controlPlayableAsset.sourceGameObject.exposedName;
                            // Points each control clip's source reference at the parent of the
                            // given object, so gameObject must have a parent transform.
                            _playableDirector.SetReferenceValue(propertyName, gameObject.transform.parent.gameObject);
                        }
                    }
                }
            }
            else
            {
                Debugger.LogError($"TimeLineController: Can Not Find tracker Name {trackerName}");
            }
        }

        private void SetEffectBinding()
        {
            // Nothing to do when Awake found no effect tracks or the component has been destroyed.
            if (_effectBindData == null || _effectBindData.Count == 0)
            {
                return;
            }

            foreach (var bindData in _effectBindData)
            {
                // The key, the name of the object the clip referenced in the asset, is used as the
                // bind-point name on the actor; a missing bind point leaves that reference
                // unchanged.
                var trans = _bindActorEntity.GetBindPoint(bindData.Key);
                if (trans != null)
                {
                    _playableDirector.SetReferenceValue(bindData.Value, trans.gameObject);
                }
            }
        }

        /// <summary>
        /// 获取绑定信息
        /// </summary>
        private void GetEffectBindInfo()
        {
            foreach (var kvp in _playableBindings)
            {
                if (kvp.Value.sourceObject != null)
                {
                    // Case-sensitive match on the original stream name, unlike the lowercased
                    // dictionary keys.
                    if (kvp.Value.streamName.StartsWith(EFFECT_BIND_PREFIX))
                    {
                        // Exact type test, so subclasses of ControlTrack are not scanned.
                        if (kvp.Value.sourceObject.GetType() == typeof(ControlTrack))
                        {
                            IEnumerable<TimelineClip> clips = (kvp.Value.sourceObject as ControlTrack).GetClips();
                            foreach (TimelineClip clip in clips)
                            {
                                if (clip.asset is ControlPlayableAsset controlPlayableAsset)
                                {
                                    var refObj = _playableDirector.GetReferenceValue(controlPlayableAsset.sourceGameObject.exposedName, out var isInitialized);
                                    // Only references the director has resolved are recorded;
                                    // TryAdd keeps the first property when two clips reference
                                    // objects with the same name.
                                    if (isInitialized && refObj != null)
                                    {
                                        var propertyName = controlPlayableAsset.sourceGameObject.exposedName;
                                        _effectBindData.TryAdd(refObj.name, propertyName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #region 句柄映射

        /// <summary>
        /// Turns a track's current generic binding into the GameObject that owns it; a null track,
        /// an unbound track or a binding of any other type yields null.
        /// </summary>
        private GameObject FetchAttachOfTrack(TrackAsset track)
        {
            if (track != null)
            {
                var sourceObject = _playableDirector.GetGenericBinding(track);
                switch (sourceObject)
                {
                    case Animator animator:
                        return animator.gameObject;
                    case Animation animation:
                        return animation.gameObject;
                    case GameObject gameObj:
                        return gameObj;
                }
            }

            return null;
        }

        #endregion

        public void SetStopAction(Action onStopAct)
        {
            this._onStoppedAct = onStopAct;
        }

        /// <summary>
        /// 获取Timeline的播放时长
        /// </summary>
        public double GetTimeLineDuration()
        {
            // Duration is in seconds; 0 is returned instead of throwing when there is no director
            // or asset.
            if (_playableDirector == null || _playableDirector.playableAsset == null)
                return 0;
            return _playableDirector.playableAsset.duration;
        }

        /// <summary>
        /// 根据track名称查找Track
        /// </summary>
        /// <param name="trackName">track名称</param>
        /// <returns>找到的Track，未找到返回null</returns>
        public TrackAsset FindTrackByName(string trackName)
        {
            // Compares case-insensitively by lowercasing both names and returns the first matching
            // output track; it depends on _timeLineAsset, so the director's asset must be a
            // TimelineAsset.
            foreach (var track in _timeLineAsset.GetOutputTracks())
            {
                if (track.name.ToLower() == trackName.ToLower())
                    return track;
            }
            return null;
        }

        public T FindTrackByName<T>(string trackName) where T : TrackAsset
        {
            // Returns null both when no track has that name and when the first match is not of
            // type T.
            return FindTrackByName(trackName) as T;
        }

        /// <summary>
        /// 替换指定track中指定名称的AnimationClip
        /// </summary>
        /// <param name="trackName">track名称</param>
        /// <param name="clipName">现有AnimationClip的名称</param>
        /// <param name="newClip">新的AnimationClip</param>
        public void ReplaceAnimationClip(string trackName, string clipName, AnimationClip newClip)
        {
            // 查找指定的AnimationTrack
            var targetTrack = this.FindTrackByName<AnimationTrack>(trackName);
            if (targetTrack == null)
                return;

            // 获取track中的所有TimelineClip
            var clips = targetTrack.GetClips()?.ToArray();
            if (clips == null || clips.Length == 0)
                return;

            // 遍历查找目标clip
            foreach (var clip in clips)
            {
                // Every clip whose display name matches is changed, not just the first.
                if (clip != null && clip.displayName == clipName)
                {
                    // Expects each matching clip on an AnimationTrack to hold an
                    // AnimationPlayableAsset; the change is made on that asset itself.
                    var anim = clip.asset as AnimationPlayableAsset;
                    var animName = anim.name;
                    // 替换AnimationClip
                    anim.clip = newClip;
                    // Writes back the name read before the clip was assigned, so the asset's name
                    // is the same after the swap.
                    anim.name = animName;
                }
            }
        }
    }
}
