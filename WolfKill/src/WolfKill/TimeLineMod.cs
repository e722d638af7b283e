/*
 * Plays timeline prefabs bound to actors, tracks each run by an integer id, and restores the
 * actor's avatar parts when a run ends. PlayTimeLine picks track names from the player's
 * characterPartId, assigns a new id and creates a TimeLineItem. The item waits for the actor if it
 * is still loading, then loads the prefab, binds tracks, replays it and schedules the skill event.
 * A run ends through StopTimeLine, called directly or from the controller's stop action; it calls
 * the item's Stop, removes the item and raises OnTimeLineStopped. Clear stops every item without
 * raising that event, and runs whenever the game state leaves GAME.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common.Config;
using System.Linq;
using Common;
using SelveVia;
using IxsaRa;
using Sirenix.Utilities;

namespace WolfKill
{
    public class TimeLineMod : IxsaRa.ModuleBase<TimeLineMod>
    {
        /// <summary>
        /// This is not const. PlayTimeLine rewrites it and ControlFaceTrack on each call, and a
        /// TimeLineItem copies both through the singleton when it is created. So a later
        /// PlayTimeLine call does not change the track names an earlier item binds.
        /// </summary>
        private string TAGET_TRACKER_NAME = "player";   // 紧跟动画上下文的用户轨道名
        /// <summary>
        /// Unlike the two names above, this one is not copied into the item; OnResLoaded reads it
        /// through the singleton when binding.
        /// </summary>
        private string TAGET_EXCLUDE_NAME = "exclude";      // 排除的轨道名


        private string ControlFaceTrack = "face";
        private const string MODULE_NAME = "TIMELINE";
        /// <summary>
        /// The second actor's track name is fixed and does not switch with characterPartId the way
        /// the first actor's track does.
        /// </summary>
        private const string Second_TRACKER_NAME = "player2";
        /// <summary>
        /// These two control tracks are rebound to the first and second actor objects only when a
        /// second actor is present.
        /// </summary>
        private const string ControlTrack = "showplayer_1";
        private const string ControlTrack2 = "showplayer_2";

        public const bool testReplaceAnimClip = false;

        /// <summary>
        /// Static and only ever incremented, so ids start at 1 and -1 from PlayTimeLine can never
        /// be a real id.
        /// </summary>
        private static int _id;
        /// <summary>
        /// Live runs by id; an entry leaves only through StopTimeLine or, all at once, through
        /// Clear.
        /// </summary>
        private Dictionary<int, TimeLineItem> _timeLineItems = new Dictionary<int, TimeLineItem>();

        /// <summary>
        /// Returns the run id, which the caller passes to StopTimeLine, or -1 when there is no
        /// actor to bind. stoppedAct runs after the item has been removed and OnTimeLineStopped has
        /// fired.
        /// </summary>
        public int PlayTimeLine(string resName, ISKActorEntity targetBindActor, ISKActorEntity secondBindActor, SkillEvent skillEvent, Action stoppedAct, PlayerDataSC playerDataSc, PlayerDataSC secondPlayerDataSc,
            EAvatarPartType avatarPartType = EAvatarPartType.Body)
        {
            int id;
            
            // Checked before any state changes, because the TimeLineItem constructor reads the
            // actor's ResStatus without a null check.
            if (targetBindActor == null)
            {
                Debugger.Log("targetBind Actor is null");
                return -1;
            }

            // Without player data the names keep whatever the previous call set. For example, a
            // call with characterPartId 5 sets "player_1" and "face_1", and a later call with null
            // data still uses those.
            if (playerDataSc != null && playerDataSc.data != null)
            {
                TAGET_TRACKER_NAME = playerDataSc.data.characterPartId == 0 ? "player" : "player_1";
                ControlFaceTrack = playerDataSc.data.characterPartId == 0 ? "face" : "face_1";
            }
            // Pre-increment, so the first run gets id 1.
            id = ++_id;
            // When the controller stops, OnStopped runs first, so the item is stopped, removed and
            // the event raised before the caller's stoppedAct.
            TimeLineItem timeLineItem = new TimeLineItem(id, resName, skillEvent, playerDataSc,secondPlayerDataSc, (tmpId =>
            {
                OnStopped(tmpId);
                stoppedAct?.Invoke();
            }), targetBindActor,
                secondBindActor, avatarPartType);
            // The else branch only logs; the returned id then has no entry, so StopTimeLine with
            // it does nothing.
            if (!_timeLineItems.ContainsKey(id))
            {
                _timeLineItems.Add(id, timeLineItem);
            }
            else
            {
                Debugger.Log("存在相同的key");
            }
            return id;
        }

        public void StopTimeLine(int id)
        {
            Debugger.Log("StopTimeline---");
            // An unknown id is a no-op, so a second stop for the same id neither calls Stop again
            // nor raises the event twice.
            if (_timeLineItems.ContainsKey(id))
            {
                TimeLineItem timeLineItem = _timeLineItems[id];
                // The order is Stop, then Remove, then the event, so listeners already find the id
                // gone.
                timeLineItem?.Stop();
                _timeLineItems.Remove(id);
                Events.TimeLine.OnTimeLineStopped.SafeInvoke(id);
            }
        }


        /// <summary>
        /// Target of every item's stop callback, which routes a controller-ended run through the
        /// same path as a direct stop.
        /// </summary>
        private void OnStopped(int id)
        {
            StopTimeLine(id);
        }

        public override void Clear()
        {
            if (_timeLineItems.Count > 0)
            {
                // Each item's Stop restores its actor, but here OnTimeLineStopped is not raised
                // and the callers' stoppedAct callbacks do not run.
                foreach (var kv in _timeLineItems)
                {
                    kv.Value.Stop();
                }

                _timeLineItems.Clear();
            }

            base.Clear();
        }

        public override void OnStateChange()
        {
            base.OnStateChange();
            // Any state other than GAME drops every running timeline.
            if (GameState.CurrentState.State != EWKStates.GAME)
            {
                Clear();
            }
        }

        /// <summary>
        /// One playback. It owns its prefab loader and event timer, both released in Stop, and
        /// fixes its track names at construction.
        /// </summary>
        private class TimeLineItem
        {
            private ResLoader _resLoader;
            private readonly ISKActorEntity _bindTargetActor;
            private readonly ISKActorEntity _secondActor;
            private readonly EAvatarPartType _avatarPart;
            private readonly Action<int> _onStoppedAct;
            private readonly int _id;
            private readonly string _resName;

            private bool _isUpdate;
            readonly SkillEvent _skillEvent;
            private GmTimer _gmTimer;
            private PlayerDataSC playerDataSc;
            private PlayerDataSC secondPlayerDataSc;
            private readonly string _trackerName;
            private readonly string _faceTrackName;



            public TimeLineItem(int id, string resName, SkillEvent skillEvent, PlayerDataSC playerDataSc, PlayerDataSC secondPlayerDataSc, Action<int> stoppedAct, ISKActorEntity bindTargetActor = null, ISKActorEntity secondActor = null,
                EAvatarPartType avatarPartType = EAvatarPartType.Body)
            {

                _id = id;
                _resName = resName;
                _bindTargetActor = bindTargetActor;
                _secondActor = secondActor;
                _avatarPart = avatarPartType;
                _onStoppedAct = stoppedAct;

                _skillEvent = skillEvent;
                this.playerDataSc = playerDataSc;
                this.secondPlayerDataSc = secondPlayerDataSc;
                _trackerName = Singleton<TimeLineMod>.Inst.TAGET_TRACKER_NAME;
                _faceTrackName = Singleton<TimeLineMod>.Inst.ControlFaceTrack;

                // Three cases: LOADED loads the prefab now, LOADING waits for the actor's
                // OnLoadResource, and any other status loads the prefab now as well.
                if (bindTargetActor.ResStatus != ResStatus.LOADED)
                {
                    if (bindTargetActor.ResStatus != ResStatus.LOADING)
                    {
                        _resLoader = ResourceManager.instance.CreateLoader(AssetType.Prefab, resName, MODULE_NAME, OnResLoaded);
                    }
                    else
                    {
                        // This subscription is removed only in Stop.
                        bindTargetActor.OnLoadResource += OnBindActorLoaded;
                    }
                }
                else
                {
                    _resLoader = ResourceManager.instance.CreateLoader(AssetType.Prefab, resName, MODULE_NAME, OnResLoaded);
                }
            }

            private void OnBindActorLoaded()
            {
                _resLoader = ResourceManager.instance.CreateLoader(AssetType.Prefab, _resName, MODULE_NAME, OnResLoaded);
            }

            /// <summary>
            /// Loader callback. A null or non-GameObject result ends here, so nothing is bound,
            /// replayed or scheduled.
            /// </summary>
            private void OnResLoaded(UnityEngine.Object obj)
            {
                if (obj == null)
                {
                    return;
                }

                //动画脚本
                GameObject timeLineTack = obj as GameObject;
                if (timeLineTack == null)
                {
                    return;
                }

                TimeLineController timeLineController = timeLineTack.TryGetOrAddComponent<TimeLineController>();
                // The controller's stop reports this item's id back to TimeLineMod, which leads to
                // StopTimeLine and then this item's Stop.
                timeLineController.SetStopAction(() =>
                {
                    _onStoppedAct?.Invoke(_id);
                });

                if (_bindTargetActor != null)
                {
                    //绑定剧本轨道

                    timeLineTack.transform.position = _bindTargetActor.Position;
                    // Body binds the actor's whole resource object; any other part looks up that
                    // part's object. If it is null, no track is bound, but the timeline still
                    // replays below.
                    GameObject partGo = _avatarPart == EAvatarPartType.Body ? _bindTargetActor.ResGameObject : _bindTargetActor.GetAvatarPartGo(_avatarPart);
                    if (partGo != null)
                    {
                        timeLineController.SetBindActor(_bindTargetActor);

                        timeLineController.SetBinding(_trackerName, partGo);

                        Debugger.Log("#TimeLine# bind first actor,track name = " + _trackerName);
                        timeLineController.SetBindingFace(_faceTrackName, _bindTargetActor);
                        // Falls back to 0 when the player has no data, as for the second player.
                        timeLineController.SetBindingExclude(Singleton<TimeLineMod>.Inst.TAGET_EXCLUDE_NAME, playerDataSc?.data?.characterPartId ?? 0);
                        Singleton<TablePlayerMod>.Inst.OnlySetAlaph(_bindTargetActor.GameObject, 1);
                        // The second actor is bound only when the first actor's part object was
                        // found.
                        if (_secondActor != null)
                        {
                            int tmpPartId = 0;  //接任动物
                            if(secondPlayerDataSc != null && secondPlayerDataSc.data != null)
                            {
                                tmpPartId = secondPlayerDataSc.data.characterPartId;
                            }
                            timeLineController.SetBindingSecond(Second_TRACKER_NAME, tmpPartId, _secondActor.ResGameObject);
                            Singleton<TablePlayerMod>.Inst.OnlySetAlaph(_secondActor.GameObject, 1);
                            timeLineController.ReplaceBind(ControlTrack, partGo);
                            timeLineController.ReplaceBind(ControlTrack2, _secondActor.ResGameObject);
                        }
                    }
                }

                // Reached even when nothing was bound, so the prefab plays unbound in that case.
                timeLineController.RePlay();

                if(_skillEvent == null)
                {
                    return;
                }
                
                // Any earlier timer is removed first, so a repeated load leaves only one pending
                // SetEvent.
                if (_gmTimer != null)
                {
                    TimerManager.Instance.RemoveTimer(_gmTimer);
                    _gmTimer = null;
                }
                // SetEvent fires EventTime after the replay starts.
                _gmTimer = TimerManager.Instance.CreateTimer(TimerType.DeltaTime, false, _skillEvent.EventTime, SetEvent);
            }

            private string GetSpecialIdleClipName(PlayerDataSC playerDataSc)
            {
                string _specialIdleClipName = null;

                return _specialIdleClipName;
            }

            private void TryReplaceTimelineIdle(PlayerDataSC playerDataSc, TimeLineController timeLineController, string trackName)
            {
                string _specialIdleClipName = GetSpecialIdleClipName(playerDataSc);

                if (!string.IsNullOrEmpty(_specialIdleClipName))
                {
                    Debugger.Log($"#ReplaceTimelineIdle# track name:{trackName}, specialIdleClipName:{_specialIdleClipName}");
                    ReplaceTimelineIdle(timeLineController, trackName, _specialIdleClipName);
                }
            }

            private void ReplaceTimelineIdle(TimeLineController timeLineController, string trackName, string _specialIdleClipName)
            {
                if (!string.IsNullOrEmpty(_specialIdleClipName))
                {
                    Debugger.Log("#ReplaceTimelineIdle _specialIdleClipName: " + _specialIdleClipName + "#");

                    string ReplaceAnimationClipsName = "ReplaceAnimationClips";

                    ResLoader replaceAnimClipsGoResLoader = null;

                    if (AvatarManager.instance.replaceAnimClipsGoResLoader != null && AvatarManager.instance.replaceAnimClipsGo != null)
                    {
                        DoReplaceTimelineIdle(timeLineController, AvatarManager.instance.replaceAnimClipsGo, trackName, _specialIdleClipName);

                        return;
                    }

                    replaceAnimClipsGoResLoader = ResourceManager.instance.CreateLoader(AssetType.Prefab, ReplaceAnimationClipsName, ReplaceAnimationClipsName, (obj =>
                    {
                        AvatarManager.instance.replaceAnimClipsGo = obj as GameObject;
                        DoReplaceTimelineIdle(timeLineController, AvatarManager.instance.replaceAnimClipsGo, trackName, _specialIdleClipName);
                    }));

                    AvatarManager.instance.replaceAnimClipsGoResLoader = replaceAnimClipsGoResLoader;
                }
            }

            private void DoReplaceTimelineIdle(TimeLineController timeLineController, GameObject clipsGo, string trackName, string _specialIdleClipName)
            {
                if (clipsGo != null)
                {
                    string stand = string.Empty;
                    if (!string.IsNullOrEmpty(_specialIdleClipName))
                    {
                        stand = _specialIdleClipName;
                    }

                    if (string.IsNullOrEmpty(stand))
                    {
                        return;
                    }

                    AnimationClip standClip = clipsGo.GetComponent<ReplaceAnimationClips>().GetClipByName(stand);
                    if (standClip == null)
                    {
                        return;
                    }

                    Dictionary<string, AnimationClip> replaceClips = new Dictionary<string, AnimationClip>();
                    replaceClips.Add("stand", standClip);

                    Debugger.Log("#ReplaceTimelineIdle DoReplaceTimelineIdle #");

                    foreach (var kv in replaceClips)
                    {
                        timeLineController.ReplaceAnimationClip(trackName, kv.Key, kv.Value);
                    }
                }
            }



            /// <summary>
            /// Only EventType 1 acts. It adds one part per event param's prefab_name, and after
            /// they load it hides the union of all dis_part lists, so a part listed by two params
            /// is hidden once.
            /// </summary>
            private void SetEvent()
            {
                if (_skillEvent.EventType == 1)
                {
                    if (_skillEvent.EventParam == null || _skillEvent.EventParam.Count == 0)
                    {
                        return;
                    }

                    var tmpParts = _skillEvent.EventParam.Select(o => (o.prefab_name, string.Empty)).ToList();
                    //用并集
                    HashSet<string> parts = new HashSet<string>();
                    foreach (var partConfig in _skillEvent.EventParam)
                    {
                        parts.AddRange(partConfig.dis_part);
                    }

                    // Hiding waits for the load callback so that reinit and hiding see the newly
                    // added parts.
                    _bindTargetActor.AddParts(tmpParts, () =>
                    {
                        TablePlayer.SetActorReInitChildNode(_bindTargetActor.GameObject);
                        _bindTargetActor.HideParts(parts.ToList());
                        _bindTargetActor.RenderVisible = true;
                    });
                }
            }

            /// <summary>
            /// Restores the actor after the timeline. It removes event parts the outfit does not
            /// own, re-adds the outfit parts the event covered, shows the parts the event hid,
            /// re-adds defaults, then cancels the timer and releases the loader. Without player data
            /// there is no outfit: bodyList stays empty and no defaults are re-added.
            /// </summary>
            public void Stop()
            {

                // Detaching here keeps a still-pending actor load from starting a prefab load
                // after the run has ended.
                _bindTargetActor.OnLoadResource -= OnBindActorLoaded;

                // Sex 1 selects the man tab list below; missing data gives 0.
                int sex = playerDataSc?.data == null ? 0 : AvatarManager.GetSex(playerDataSc);
                //主题部件
                List<AvatarTabData> bodyList = new List<AvatarTabData>();
                //配色部件
                List<string> colourlist = new List<string>();

                // A nonzero characterPartId takes the outfit from the character config; 0 with
                // data takes the player's own tab list.
                if ((playerDataSc?.data?.characterPartId ?? 0) != 0)
                {
                    //头部
                    ConfAvatarCharacter confAvatarCharacter = ConfAvatarCharacter.Get(playerDataSc.data.characterPartId);
                    if (confAvatarCharacter != null)
                    {
                        string body;
                        List<AvatarTabData> outfitTypes;

                        List<string> colour;
                        AvatarManager.SetAvatarCharacterData(confAvatarCharacter, out body, out outfitTypes, out colour);

                        if (outfitTypes != null && outfitTypes.Count > 0)
                        {
                            bodyList = outfitTypes;
                        }

                        if (colour != null && colour.Count > 0)
                        {
                        }
                    }
                }
                else if (playerDataSc?.data != null)
                {
                    //遍历属性
                    bodyList = sex == 1 ? playerDataSc.data.manAvatarTabsList : playerDataSc.data.womanAvatarTabsList;
                }

                // Example: an event param with sn 7 and cloth_type {3}, and an outfit tab 3
                // pointing at part 12. Part 12's prefab is re-added, and if no outfit entry has
                // avatarPartSn 7, the event's prefab is deleted.
                if (_skillEvent != null && _skillEvent.EventParam != null && _skillEvent.EventParam.Count > 0)
                {
                    HashSet<string> disPlayerPart = new HashSet<string>();
                    HashSet<string> removeShowPart = new HashSet<string>();

                    //先把该替换的去掉
                    List<(string, string)> tmpParts = new List<(string, string)>();
                    foreach (var confAvatarParts in _skillEvent.EventParam)
                    {
                        removeShowPart.AddRange(confAvatarParts.dis_part);
                        int[] clothInts = confAvatarParts.cloth_type;

                        if (bodyList != null)
                        {
                            foreach (var tmpBody in bodyList)
                            {
                                if (clothInts.Contains(tmpBody.avatarTabsSn))
                                {
                                    ConfAvatarParts body = ConfAvatarParts.Get(tmpBody.avatarPartSn);
                                    if (body != null && !string.IsNullOrEmpty(body.prefab_name))
                                    {
                                        tmpParts.Add((body.prefab_name, string.Empty));
                                    }
                                }
                            }
                        }

                        bool contain = bodyList.Any(a => a.avatarPartSn == confAvatarParts.sn);
                        if (!contain)
                        {
                            //主动隐藏部件的，并且动物身上也不包含该部件，此时也需要退去已添加部件
                            disPlayerPart.Add(confAvatarParts.prefab_name);
                        }
                    }

                    // Delete first, then add the covered outfit parts, then show what the event
                    // hid; the add completes in its callback, possibly after ShowParts.
                    _bindTargetActor.DelParts(disPlayerPart.ToList());
                    //再把运营端配置的参加进来
                    _bindTargetActor.AddParts(tmpParts, () =>
                    {
                        TablePlayer.SetActorReInitChildNode(_bindTargetActor.GameObject);
                        _bindTargetActor.RenderVisible = true;
                    });
                    //将该显示的显示
                    _bindTargetActor.ShowParts(removeShowPart.ToList());
                }

                AddDefault(bodyList);


                // Removing the timer stops a SetEvent that has not yet fired from adding event
                // parts after the restore.
                if (_gmTimer != null)
                {
                    TimerManager.Instance.RemoveTimer(_gmTimer);
                    _gmTimer = null;
                }

                // Releases the prefab loader, if any; it stays null when the item was still
                // waiting for the actor.
                if (_resLoader != null)
                {
                    _resLoader.Clear();
                    _resLoader = null;
                }
            }

            /// <summary>
            /// Runs only for characterPartId 0 with player data. It re-adds parts for the listed tab
            /// ids and, after they load, hides the union of their dis_part lists. list must be
            /// non-null.
            /// </summary>
            private void AddDefault(List<AvatarTabData> list)
            {
                // A null data chain compares unequal to 0, so missing data also returns here.
                if (playerDataSc?.data?.characterPartId != 0)
                {
                    return;
                }

                List<(string, string)> tmpParts = new List<(string, string)>();

                HashSet<int> tabsSns = new HashSet<int> { 1006, 2002, 2003 };

                HashSet<string> hideParts = new HashSet<string>();

                // Only tabs in tabsSns contribute a part and its dis_part entries.
                foreach (var tab in list)
                {
                    if (tabsSns.Contains(tab.avatarTabsSn))
                    {
                        var part = ConfAvatarParts.Get(tab.avatarPartSn);
                        if (part != null)
                        {
                            tmpParts.Add((part.prefab_name, string.Empty));
                            //隐藏了顶部的
                            hideParts.AddRange(part.dis_part);
                        }
                    }
                }

                // Hiding runs after the parts load, as in SetEvent.
                _bindTargetActor.AddParts(tmpParts, () =>
                {
                    TablePlayer.SetActorReInitChildNode(_bindTargetActor.GameObject);
                    _bindTargetActor.HideParts(hideParts.ToList());
                    _bindTargetActor.RenderVisible = true;
                });
            }
        }
    }
}
