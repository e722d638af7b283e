/*
 * Plays timeline prefabs bound to an actor, several at once, each tracked under an increasing int
 * id. PlayTimeLine creates a JinBiaoSaiTimeLineItem. If the actor is still loading, the item waits
 * for it; it then loads the prefab, binds body and face by the player's sex, and starts playback.
 * A stop can come from StopTimeLine, from the timeline end when autoClearRes is set, from Clear,
 * or from leaving the GAME state. A stop restores the player's dress, hat and head parts, releases
 * the loader and drops the entry. The module holds the binding names, and each item copies them
 * when it is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Common;
using Common.Config;
using SelveVia;
using Selrevio;
using Sirenix.Utilities;

/// <summary>
/// 时间线 管理 支持多时间线并行管理
/// </summary>
namespace WolfKill
{
    public class JinBiaoSaiTimeLineMod : IxsaRa.ModuleBase<JinBiaoSaiTimeLineMod>
    {
        /// <summary>
        /// One static counter for all timelines. Ids start at 1 and grow, and -1 is kept for
        /// failure.
        /// </summary>
        private static int _id = 0;
        private const string MODULE_NAME = "TIMELINE";


        /// <summary>
        /// Holds items until they are stopped. Clear stops only the items in this map.
        /// </summary>
        private readonly Dictionary<int, JinBiaoSaiTimeLineItem> _timeLineItems = new Dictionary<int, JinBiaoSaiTimeLineItem>();

        /// <summary>
        /// Returns the new id, or -1 on failure. stoppedAct runs only when autoClearRes is true.
        /// Otherwise the item stays in the map after the timeline ends, until StopTimeLine or
        /// Clear.
        /// </summary>
        public int PlayTimeLine(string resName, ISKActorEntity targetBindActor, PlayerDataSC playerDataSc, bool autoClearRes,
            Action stoppedAct, Action timrLineLoadAct = null, EAvatarPartType avatarPartType = EAvatarPartType.Body)
        {
            // With no actor, nothing is created or loaded.
            if (targetBindActor == null)
            {
                Debugger.Log("targetBind Actor is null");
                return -1;
            }
            // These binding names are module fields and are overwritten on every call. Items copy
            // them when they are created, so a later call with another characterPartId does not
            // change the names an earlier pending item binds. characterPartId 0 selects the base
            // names, and any other value selects the "_1" variants.
            if (playerDataSc != null && playerDataSc.data != null)
            {
                FaceName_Man = playerDataSc.data.characterPartId == 0 ? "face_man" : "face_man_1";
                BodyName_Man = playerDataSc.data.characterPartId == 0 ? "body_man" : "body_man_1";
                FaceName_Woman = playerDataSc.data.characterPartId == 0 ? "face_woman" : "face_woman_1";
                BodyName_Woman = playerDataSc.data.characterPartId == 0 ? "body_woman" : "body_woman_1";
            }
            var id = _id = ++_id;
            // The constructor can start the resource load at once, before the item is added to the
            // map.
            var timeLineItem = new JinBiaoSaiTimeLineItem(id, resName, targetBindActor, playerDataSc,avatarPartType, tmpId =>
            {
                if (autoClearRes)
                {
                    // The entry is removed and the stopped event raised before the caller's
                    // callback runs.
                    OnStopped(tmpId);

                    // stoppedAct入参id这里固定
                    stoppedAct?.Invoke();
                }
            }, () =>
            {
                timrLineLoadAct?.Invoke();
            });

            // TryAdd fails only if the id is already a key.
            if (_timeLineItems.TryAdd(id, timeLineItem))
            {
                return id;
            }

            Debugger.Log($"Failed to add timeline item with id {id}. Key already exists.");
            return -1;
        }

        public void StopTimeLine(int id)
        {
            Debugger.Log("====JinBiaoSaiTimeLineMod===StopTimeline---");
            if (_timeLineItems.TryGetValue(id, out var item))
            {
                // The item is stopped, then removed, and only then is the event raised.
                item.Stop();
                _timeLineItems.Remove(id);
                // Unknown or already removed ids raise nothing.
                Events.TimeLine.OnTimeLineStopped.SafeInvoke(id);
            }
        }

        private void OnStopped(int id)
        {
            StopTimeLine(id);
        }

        public override void Clear()
        {
            // Stops every item without raising OnTimeLineStopped or calling any caller's
            // stoppedAct.
            foreach (var item in _timeLineItems.Values)
            {
                item.Stop();
            }
            _timeLineItems.Clear();
            base.Clear();
        }

        public override void OnStateChange()
        {
            base.OnStateChange();

            //进入游戏准备场景 停止时间线
            if (GameState.CurrentState.State != EWKStates.GAME)
            {
                //不能单纯Stop   因为只是移除人物身上的绑点  Player会在进房间创建 仍然有绑点
                Clear();
            }
        }

        /// <summary>
        /// These defaults are used until a PlayTimeLine call with player data overwrites them.
        /// </summary>
        string FaceName_Man = "face_man";
        string BodyName_Man = "body_man";

        string FaceName_Woman = "face_woman";
        string BodyName_Woman = "body_woman";


        /// <summary>
        /// 时间线状态位 基类
        /// </summary>
        private class JinBiaoSaiTimeLineItem
        {
            /// <summary>
            /// Stays null until LoadResource runs, and is released on Stop.
            /// </summary>
            private ResLoader _resLoader;

            private readonly ISKActorEntity _bindTargetActor;
            private readonly EAvatarPartType _avatarPart;
            private readonly Action<int> _onStoppedAct;
            private readonly Action _onTimeLineLoadAct;

            private readonly int _id;
            private readonly string _resName;
            private readonly PlayerDataSC _playerDataSc;
            /// <summary>
            /// A snapshot of the module's binding names at construction time.
            /// </summary>
            private readonly string _faceNameMan, _bodyNameMan, _faceNameWoman, _bodyNameWoman;

            private TimeLineController timeLineController;
            public JinBiaoSaiTimeLineItem(int id, string resName, ISKActorEntity bindTargetActor, PlayerDataSC playerDataSc,
                EAvatarPartType avatarPartType, Action<int> stoppedAct, Action onTimeLineLoadAct = null)
            {
                _id = id;
                _resName = resName;
                _bindTargetActor = bindTargetActor;
                _avatarPart = avatarPartType;
                _onStoppedAct = stoppedAct;
                _onTimeLineLoadAct = onTimeLineLoadAct;

                _playerDataSc = playerDataSc;
                // Reads the names through the singleton's Inst instance, not through the module
                // that builds the item.
                _faceNameMan = IxsaRa.Singleton<JinBiaoSaiTimeLineMod>.Inst.FaceName_Man;
                _bodyNameMan = IxsaRa.Singleton<JinBiaoSaiTimeLineMod>.Inst.BodyName_Man;
                _faceNameWoman = IxsaRa.Singleton<JinBiaoSaiTimeLineMod>.Inst.FaceName_Woman;
                _bodyNameWoman = IxsaRa.Singleton<JinBiaoSaiTimeLineMod>.Inst.BodyName_Woman;

                // 加载单一贴图
                if (_bindTargetActor.ResStatus != ResStatus.RESOurces_Already &&
                    _bindTargetActor.ResStatus == ResStatus.Loading)
                {
                    _bindTargetActor.OnLoadResource += OnBindActorLoaded;
                    return;
                }
                LoadResource();
            }

            private void LoadResource()
            {
                // The scene prefab event is dispatched before the loader is created.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ChangeScenePrefabStatus", false);
                // 加载时间线模型
                _resLoader = ResourceManager.instance.CreateLoader(AssetType.Assets_Common_Prefab_Entity, _resName, MODULE_NAME, OnResLoaded);
            }


            private void OnBindActorLoaded()
            {
                //延迟加载完成角色上
                _bindTargetActor.OnLoadResource -= OnBindActorLoaded;
                LoadResource();
            }

            private void OnResLoaded(UnityEngine.Object obj)
            {
                // On a null or non-GameObject result, nothing plays and the load callback never
                // fires. The item stays in the map until it is stopped.
                if (obj == null)
                {
                    Debugger.Log($"Resource {_resName} loaded is null.");
                    return;
                }
                var go = obj as GameObject;
                if (go == null)
                {
                    Debugger.Log($"Resource {_resName} is not a valid GameObject.");
                    return;
                }

                timeLineController = go.TryGetOrAddComponent<TimeLineController>();
                //绑定关闭时间线时的回调
                timeLineController.SetStopAction(() => { _onStoppedAct?.Invoke(_id); });

                if (_bindTargetActor != null)
                {
                    //设置整体时间线位置为原点
                    go.transform.position = new Vector3(0f, 0f, 0f);

                    var targetGo = GetTargetGameObject();

                    // Without a target object, the timeline still plays, but with no bindings and
                    // without the alpha reset.
                    if (targetGo != null)
                    {
                        SetupTimeLineController(timeLineController, targetGo);
                        //设置玩家表现为显示
                        IxsaRa.Singleton<TablePlayerMod>.Inst.OnlySetAlaph(_bindTargetActor.GameObject, 1);
                    }
                }

                //开始播放时间线
                timeLineController.RePlay();
                // Called after RePlay, so callers see a timeline that has already started.
                _onTimeLineLoadAct?.Invoke();
            }

            private GameObject GetTargetGameObject()
            {
                // Body uses the actor's main resource object. Any other part uses that part's own
                // object.
                if (_avatarPart != EAvatarPartType.Body)
                {
                    return _bindTargetActor.GetAvatarPartGo(_avatarPart);
                }
                return _bindTargetActor.ResGameObject;
            }
            
            /// <summary>
            /// 设置TimeLineController
            /// 绑定body 和 face骨骼 用于动态创建物体播放动画
            /// </summary>
            /// <param name="timeLineController"></param>
            /// <param name="targetGo"></param>
            private void SetupTimeLineController(TimeLineController timeLineController, GameObject targetGo)
            {
                timeLineController.SetBindActor(_bindTargetActor);

                // Only the boy sex picks the man names; any other value uses the woman names.
                if (AvatarManager.GetSex(_playerDataSc) == (int)SexType.boy)
                {
                    timeLineController.SetBinding(_bodyNameMan, targetGo);
                    timeLineController.SetBindingFace(_faceNameMan, _bindTargetActor);
                }
                else
                {
                    timeLineController.SetBinding(_bodyNameWoman, targetGo);
                    timeLineController.SetBindingFace(_faceNameWoman, _bindTargetActor);
                }
            }

            /// <summary>
            /// 停止播放时  重置人物表现
            /// </summary>
            public void Stop()
            {
                //stop时应该解绑角色的资源完成事件 不执行添加part
                _bindTargetActor.OnLoadResource -= OnBindActorLoaded;
                // Unsubscribing first keeps a deferred load from starting after the stop. Stop can
                // therefore run before the prefab has ever loaded.
                var avatarTabsList = GetAvatarTabList();
                AddDefault(avatarTabsList);

                ClearResLoader();
            }

            /// <summary>
            /// 获取角色装扮信息 用于恢复未播时间线角色
            /// </summary>
            /// <returns></returns>
            private List<AvatarTabData> GetAvatarTabList()
            {
                var list = new List<AvatarTabData>();
                // Without player data, the list is empty, so AddDefault adds no parts but still
                // runs its completion step.
                if (_playerDataSc == null || _playerDataSc.data == null)
                {
                    return list;
                }
                if (AvatarManager.GetSex(_playerDataSc) == (int)SexType.boy)
                {
                    list = _playerDataSc.data.manAvatarTabsList;
                }
                else
                {
                    list = _playerDataSc.data.womanAvatarTabsList;
                }
                return list;
            }

            public void ClearResLoader()
            {
                _resLoader?.Clear();
                _resLoader = null;
            }


            private void AddDefault(List<AvatarTabData> list)
            {
                List<(string, string)> avatarList = new List<(string, string)>();

                HashSet<string> hideParts = new HashSet<string>();

                // Only the Dress, Hat and Head tabs are restored. Other tabs in the player's list
                // are skipped.
                HashSet<int> avatarIndexList = new HashSet<int>();
                avatarIndexList.Add((int)PlayerTabType.Dress);
                avatarIndexList.Add((int)PlayerTabType.Hat);
                avatarIndexList.Add((int)PlayerTabType.Head);

                foreach (var avatarTab in list)
                {
                    if (avatarIndexList.Contains(avatarTab.avatarTabsSn))
                    {
                        // Parts with no config entry are skipped.
                        var con = ConfAvatarParts.Get(avatarTab.avatarPartSn);
                        if (con != null)
                        {
                            avatarList.Add((con.prefab_name, string.Empty));
                            // Parts to hide are gathered in a set, so a part named by several
                            // items is hidden only once.
                            hideParts.AddRange(con.dis_part);
                        }
                    }
                }

                _bindTargetActor.AddParts(avatarList, () =>
                {
                    // After the parts are attached, the child nodes are set up again, the listed
                    // parts are hidden and the actor is made visible.
                    TablePlayer.SetActorReInitChildNode(_bindTargetActor.GameObject);
                    _bindTargetActor.HideParts(hideParts.ToList());
                    _bindTargetActor.RenderVisible = true;
                });
            }
        }



    }
}
