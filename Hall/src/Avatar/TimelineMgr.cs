/*
 * Plays timeline prefabs on an actor entity and tracks each playback by an increasing integer id.
 * PlayTimeLine builds a TimeLineItem. The item waits for the actor's resources if they are still
 * loading, then loads the prefab. Once loaded, it places or parents the prefab on the actor, binds
 * the body and face tracks, adds the UI camera to any timeline camera, and replays. When the
 * timeline controller reports a stop, the item calls StopTimeLine with its own id, which releases
 * the loader, invokes the shared stop callback and drops the entry. Clear stops every entry
 * without that callback, and Destroy also discards the singleton.
 */
using System;
using System.Collections.Generic;
using Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelveVia;
using IxsaRa;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

namespace Avatar
{
    public partial class TimelineMgr
    {
        /// <summary>
        /// Created on first access of instance; Destroy sets it back to null so the next access
        /// builds a fresh manager.
        /// </summary>
        private static TimelineMgr _instance;
        public static TimelineMgr instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TimelineMgr();
                }

                return _instance;
            }
        }

        /// <summary>
        /// 动画播放里用的模块名
        /// </summary>
        private const string MODULE_NAME = "TIMELINE";

        /// <summary>
        /// 动画目标的名称
        /// </summary>
        private const string TAGET_TRACKER_NAME = "player";

        private const string ControlFaceTrack = "face";
        private const string PlayerAnimatorTrack = "player_animator";
        private const string FaceAnimatorTrack = "face_animator";

        /// <summary>
        /// Live playbacks keyed by the id PlayTimeLine returned; entries leave only through
        /// StopTimeLine or Clear.
        /// </summary>
        private Dictionary<int, TimeLineItem> _timeLineItems = new Dictionary<int, TimeLineItem>();

        /// <summary>
        /// Static, so ids keep rising even after Destroy replaces the instance; the first id handed
        /// out is 1, and -1 means the call was rejected.
        /// </summary>
        private static int _id = 0;

        /// <summary>
        /// One callback for all playbacks: each accepted PlayTimeLine call overwrites it, so
        /// stopping any item runs the most recently supplied callback.
        /// </summary>
        private Action _onStoppedAct;

        private class TimeLineItem
        {
            private ResLoader _resLoader;


            private readonly ISKActorEntity _bindTargetActor;
            private readonly EAvatarPartType _avatarPart;

            private readonly Action<int> _onStoppedAct;

            private readonly Action onloaded;
            //所需变量
            private readonly int _id; //本次播放时间轴的id
            public Camera camera;
            private readonly string _resName; //时间轴数据文件名
            /// <summary>
            /// Holds the setParent flag until LoadRes reads it; the entry is removed on that read,
            /// so any later LoadRes for this item loads without parenting.
            /// </summary>
            private Dictionary<string, bool> setParentDic = new Dictionary<string, bool>();

            public TimeLineItem(int id, string resName, Action<int> stoppedAct, ISKActorEntity bindTargetActor = null,
                EAvatarPartType avatarPartType = EAvatarPartType.None, bool setParent = false, Action onloaded = null)
            {
                _id = id;

                _resName = resName;
                _bindTargetActor = bindTargetActor;
                _avatarPart = avatarPartType;
                _onStoppedAct = stoppedAct;
                this.onloaded = onloaded;
                setParentDic[resName] = setParent;
                // The actor must be non-null here, which PlayTimeLine checks first; if it is still
                // loading, the prefab load is deferred to the actor's OnLoadResource event.
                if (bindTargetActor.ResStatus == ResStatus.Loading)
                {
                    bindTargetActor.OnLoadResource += LoadRes;
                }
                else
                {
                    LoadRes();
                }
            }

            void LoadRes()
            {
                // Clears a previous loader so a repeated load event does not leave two loaders
                // alive for one item.
                if (_resLoader != null) _resLoader.Clear();
                bool setParent = false;
                if (setParentDic.ContainsKey(_resName))
                {
                    setParent = setParentDic[_resName];
                    setParentDic.Remove(_resName);
                }
                _resLoader = ResourceManager.instance.CreateLoader(AssetType.Prefab, _resName, MODULE_NAME,
                    (obj) => { OnResLoaded(obj, setParent); });
            }

            //加载完时间轴数据
            //绑定时间轴中所需的目标
            private void OnResLoaded(UnityEngine.Object obj, bool setParent = false)
            {
                var go = obj as GameObject;
                // A non-GameObject asset ends here, so playback never starts and no stop is
                // reported; the entry stays until StopTimeLine or Clear.
                if (go == null)
                {
                    return;
                }

                var cmp = go.TryGetOrAddComponent<TimeLineController>();
                // Routes the controller's stop back to the manager with this item's id, which ends
                // up in StopTimeLine with isEnd set to true.
                cmp.SetStopAction(() => { _onStoppedAct?.Invoke(_id); });

                // Assumes the bound track object is an AnimatorTrack and gives it the target's
                // Animator.
                void SetAnimatorTrack(object e, GameObject target) => ((AnimatorTrack) e).animator = target.GetComponent<Animator>();

                if (_bindTargetActor != null)
                {
                    //自动绑定
                    if (setParent)
                    {
                        go.transform.SetParent(_bindTargetActor.GameObject.transform);
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                        go.transform.localRotation = Quaternion.identity;
                    } else
                    {
                        go.transform.position = _bindTargetActor.Position;
                    }
                    // Binds either the actor's whole resource object or just the requested avatar
                    // part.
                    var targetGo = _avatarPart == EAvatarPartType.None
                        ? _bindTargetActor.ResGameObject
                        : _bindTargetActor.GetAvatarPartGo(_avatarPart);
                    
                    // With no target object no tracks are bound, but the timeline still replays
                    // below.
                    if (targetGo != null)
                    {
                        cmp.SetBindActor(_bindTargetActor);
                        // 绑定身体
                        cmp.SetBinding(TAGET_TRACKER_NAME, targetGo, null);
                        // 绑定脸部
                        cmp.SetBindingFace(ControlFaceTrack, _bindTargetActor, null);
                        // 绑定身体动作
                        cmp.SetBinding(PlayerAnimatorTrack, targetGo, SetAnimatorTrack);
                        // 绑定脸部动作
                        cmp.SetBindingFace(FaceAnimatorTrack, _bindTargetActor, SetAnimatorTrack);
                    }

                    //在cmaera栈加上UI相机
                    camera = null;
                    // Only the first camera in the prefab's hierarchy gets the UI camera stacked
                    // onto it.
                    camera = go.GetComponentInChildren<Camera>();
                    if (camera != null)
                    {
                        Debug.LogError("resload`````````````````````````" +camera.transform.position);
                        // Inserts the UI camera at the front of this camera's URP overlay stack so
                        // UI draws together with the timeline view.
                        camera.GetUniversalAdditionalCameraData().cameraStack.Insert(0, UIRoot.instance.GetUICamera());
                    }
                }
                //开始播放
                cmp.RePlay();
                
                 onloaded?.Invoke();
            }

            /// <summary>
            /// Unsubscribing keeps a later actor load from restarting a stopped item; the loaded
            /// prefab itself is left to the loader's Clear.
            /// </summary>
            public void Stop()
            {
                _bindTargetActor.OnLoadResource -= LoadRes;
                if (_resLoader != null)
                {
                    _resLoader.Clear();
                    _resLoader = null;
                }
            }
        }

        public int PlayTimeLine(string resName, ISKActorEntity targetBindActor, Action stoppedAct,
            EAvatarPartType avatarPartType = EAvatarPartType.None, bool setParent = false,Action onloaded = null)
        {
            // Rejected calls return -1 and leave the id counter and the shared stop callback
            // unchanged.
            if (targetBindActor == null)
            {
                Debugger.Log("targetBind Actor is null");
                return -1;
            }

            _id += 1;
            // The item reports its end with isEnd true, which also logs the timeline camera
            // position.
            var item = new TimeLineItem(_id, resName, (tmpId) => { this.StopTimeLine(tmpId, true); },
                targetBindActor, avatarPartType, setParent,onloaded);
            _onStoppedAct = stoppedAct;
            if (!_timeLineItems.ContainsKey(_id))
            {
                _timeLineItems.Add(_id, item);
            }
            else
            {
                Debugger.Log("存在相同的key");
            }

            // For example, after two accepted calls this returns 2; pass it to StopTimeLine to end
            // that playback early.
            return _id;
        }

        /// <summary>
        /// An unknown id does nothing; a known id releases its loader, runs the shared stop
        /// callback and removes the entry.
        /// </summary>
        public void StopTimeLine(int id, bool isEnd = false)
        {
            Debug.LogError("StopTimeLine+"+isEnd);
            Debugger.Log($"StopTimeline--- {id}");
            if (isEnd && _timeLineItems.ContainsKey(id) && _timeLineItems[id].camera != null)
            {
                Debug.LogError("cam pos ="+_timeLineItems[id].camera.transform.position);
            }
            if (_timeLineItems.ContainsKey(id))
            {
                var item = _timeLineItems[id];
                if (item != null)
                {
                    item.Stop();
                    _onStoppedAct?.Invoke();
                }

                _timeLineItems.Remove(id);
            }
        }

        /// <summary>
        /// Stops every item without invoking the stop callback, then drops the callback so no later
        /// stop can call it.
        /// </summary>
        public void Clear()
        {
            if (_timeLineItems.Count > 0)
            {
                foreach (var item in _timeLineItems)
                {
                    item.Value.Stop();
                }

                _timeLineItems.Clear();
            }

            _onStoppedAct = null;
        }

        public void Destroy()
        {
            Clear();
            _instance = null;
        }
    }
}
