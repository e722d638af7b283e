/*
 * Keeps the WebSocket game connection alive and handles the server's authentication reply. Once
 * the socket opens, a heartbeat request is sent at once and then every 2 seconds. Each heartbeat
 * response refreshes _lastHeartBeatTimeStamp and the server time, and Update raises OnDisconnected
 * when more than 10 seconds pass without one. A separate 3-second timer reports device
 * reachability as a "CheckNetState" event. The auth reply either rejects entry by result code, or
 * sends client settings, stores Sid and hands the snapshot to RoomMod. Init registers the
 * listeners and timers; Dispose removes them and stops the heartbeat.
 */
using System;
using BestHTTP;
using Google.Protobuf;
using IxsaRa;
using UnityEngine;
using UnityEngine.Networking;
using WolfKill;

namespace WolfKill
{
    public class NetMod : ModuleBase<NetMod>
    {
        /// <summary>
        /// Overwritten from the auth reply on result 8 and on normal entry.
        /// </summary>
        public int Sid = -1; //塞子 获取游戏快照时校验 并向服务器发送认证时使用
        float HEART_TIME = 2f; //发送心跳的间隔
        /// <summary>
        /// Timeout in seconds, compared against Time.realtimeSinceStartup, so time scale does not
        /// affect it. With a 2-second interval, roughly five missed responses in a row exceed it.
        /// </summary>
        private float OUTTIME_DURATION = 10f;
        private GmTimer _heartBeatTimer; //连接心跳计时器
        private static CSHeartbeat _csHeartbeat; //心跳包
        private float _lastHeartBeatTimeStamp; //上次心跳时间戳
        //检测网络
        GmTimer mNetCheckTm = null;

        public override void Init()
        {
            base.Init();
            MsgHandler.RegisterListener(MsgId.Scauth, OnSCAuth); //游戏认证
            MsgHandler.RegisterListener(MsgId.ScplatformHeartbeatResponse, OnSCHeartbeat); //心跳
            Events.Scene.OnEnterScene += OnEnterScene;
            Events.Net.OnWebSocketOpen += OnWebSocketOpen;
            // Starts the timeout clock at Init rather than at zero.
            _lastHeartBeatTimeStamp = Time.realtimeSinceStartup;
            StartNetCheck();

            AddDebugComponent();
        }

        /// <summary>
        /// 检测网络状态
        /// </summary>
        public void StartNetCheck() {
            // The old timer is removed first, so repeated calls never leave two checkers running.
            if (null != mNetCheckTm) {
                TimerManager.Instance.RemoveTimer(mNetCheckTm);
            }
            
            // Repeats every 3 seconds and calls OnNetCheck.
            mNetCheckTm = TimerManager.Instance.CreateTimer(TimerType.realTime, true, 3.0f, OnNetCheck);
        }

        private void AddDebugComponent()
        {
            // Only in dev builds. The check prevents a second WkDebugInfo on the Boot object.
            if (!AppConst.IS_DEV) return;
            var obj = Boot.instance.gameObject;
            if (obj.GetComponent<WkDebugInfo>() == null)
                obj.AddComponent<WkDebugInfo>();
        }

        public override void Dispose()
        {
            // Mirrors Init: it unregisters both message listeners and both events, then drops the
            // net-check timer and the heartbeat.
            MsgHandler.UnRegisterListener(MsgId.Scauth, OnSCAuth);
            MsgHandler.UnRegisterListener(MsgId.ScplatformHeartbeatResponse, OnSCHeartbeat);
            Events.Scene.OnEnterScene -= OnEnterScene;
            Events.Net.OnWebSocketOpen -= OnWebSocketOpen;
            TimerManager.Instance.RemoveTimer(mNetCheckTm);
            mNetCheckTm = null;

            StopHeartBeat();
            RemoveDebugComponent();
            base.Dispose();
        }

        private void RemoveDebugComponent()
        {
            if (!AppConst.IS_DEV) return;
            var component = Boot.instance.gameObject.GetComponent<WkDebugInfo>();
            if (component != null)
                UnityEngine.Object.Destroy(component);
        }

        private void OnSnapDataChanged()
        {
            Debugger.Log("快照 =============================  OnSnapDataChanged");
        }

        //开始发送心跳
        public void StartHeartBeat()
        {
            // Sends one heartbeat immediately, then replaces any running timer. Resetting the
            // stamp keeps time before this start from counting toward the timeout.
            OnStartHeartBeat();
            if (_heartBeatTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_heartBeatTimer);
            }
            _lastHeartBeatTimeStamp = Time.realtimeSinceStartup;
            _heartBeatTimer = TimerManager.Instance.CreateTimer(TimerType.realTime, true, HEART_TIME, OnStartHeartBeat);
        }

        private void OnStartHeartBeat()
        {
            var msg = new CSPlatformHeartbeatRequest();
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsplatformHeartbeatRequest, msg.ToByteArray(), -100);
        }

        public override void Update()
        {
            // In the Ready state, both base.Update and the timeout check are skipped.
            if (Singleton<WebSocketManager>.Inst.mState == WebGameSate.Ready)
            {
                return;
            }
            base.Update();
            // No timeout is raised while reconnecting or after a failed reconnect, so
            // OnDisconnected does not repeat during recovery.
            if (Singleton<WebSocketManager>.Inst.ReconnectedStatus == EReconnectedStatus.ReConnecting || Singleton<WebSocketManager>.Inst.ReconnectedStatus == EReconnectedStatus.ReConnectFailed)
            {
                return;
            }
            // 超过了10s没有收到心跳回包 认为断线
            if (Time.realtimeSinceStartup - _lastHeartBeatTimeStamp > OUTTIME_DURATION)
            {
                // The stamp is reset before raising, so the next check waits another full 10
                // seconds. Example: last response at 100.0 s; at 110.1 s, 10.1 > 10 fires once and
                // the stamp becomes 110.1. The heartbeat stays stopped until StartHeartBeat runs
                // again on the next socket open.
                _lastHeartBeatTimeStamp = Time.realtimeSinceStartup;
                StopHeartBeat();
                Events.Net.OnDisconnected.SafeInvoke();
            }
        }

        public void StopHeartBeat()
        {
            if (_heartBeatTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_heartBeatTimer);
                _heartBeatTimer = null;
            }
        }

        /// <summary>
        /// WebSocket连接成功
        /// </summary>
        private void OnWebSocketOpen()
        {
            //连接建立 开始心跳
            StartHeartBeat();
        }


        private void OnEnterScene()
        {


            // Every scene entry moves the game state machine to READY.
            GameState.EnterState(EWKStates.READY);
        }

        /// <summary>
        /// Connects to AppConst.wolfservertmpUrl; heartbeats begin only when OnWebSocketOpen fires.
        /// </summary>
        public void ConnectGame()
        {
            // 测ws
            ConnectServer(AppConst.wolfservertmpUrl);
        }

        /// <summary>
        /// 连接WebSocket游戏服务器
        /// </summary>
        private void ConnectServer(string url)
        {
            // Only initialises the socket manager; heartbeats start when its open event fires.
            Singleton<WebSocketManager>.Inst.Init(url);
        }

        public override void Clear()
        {
            // Clear stops only the heartbeat. The net-check timer and the listeners stay. The
            // stamp is reset so Update does not fire a stale timeout.
            if (_heartBeatTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_heartBeatTimer);
                _heartBeatTimer = null;
            }

            _lastHeartBeatTimeStamp = Time.realtimeSinceStartup;
            base.Clear();
        }

        public void DisConnectServer()
        {
            // Clear runs first, so the heartbeat timer no longer sends on the socket being
            // disposed.
            Clear();
            Singleton<WebSocketManager>.Inst.Dispose();
        }

        /// <summary>
        /// 游戏认证返回
        /// </summary>
        private void OnSCAuth(object obj)
        {
            // A null or wrong-typed message is ignored. Results 1, 2, 3 and 7 report a wolf_error,
            // clear the modules and show a dialog whose confirm stops the game. Results 4, 5 and 6
            // only show a message and leave the modules loaded. Result 8 stores Sid and
            // reconnects. Any other value falls through to normal entry.
            var msg = obj as SCAuth;
            // 加载视频&&声音
            if (null != msg)
            {
                Debugger.Log("==============认证成功");
                if (msg.Result == 1)
                {
                    Debug.Log("游戏已结束");
                    string desc = "<OnSCAuth> 游戏已结束！！";
                    DaDianSystem.DaDian(("wolf_error", desc), "wolf_error", "wolf_error");
                    WolfKillGame.Instance.ClearMod();
                    DlgWkMessage._ins.Open(() =>
                    {
                        WolfKillGame.Instance.StopGame();
                    }, null, WkStrHelper.GetSafeStr(10190015));
                    return;
                }

                if (msg.Result == 2)
                {
                    WolfKillGame.Instance.ClearMod();
                    Debug.Log("服务器维护");
                    string desc = "<OnSCAuth> 服务器维护！！";
                    DaDianSystem.DaDian(("wolf_error", desc), "wolf_error", "wolf_error");
                    DlgWkMessage._ins.Open(() =>
                    {
                        WolfKillGame.Instance.StopGame();
                    }, null, WkStrHelper.GetSafeStr(10190026));
                    return;
                }

                if (msg.Result == 3)
                {
                    Debug.Log("游戏未开始");
                    string desc = "<OnSCAuth> 游戏未开始！！";
                    DaDianSystem.DaDian(("wolf_error", desc), "wolf_error", "wolf_error");
                    WolfKillGame.Instance.ClearMod();
                    DlgWkMessage._ins.Open(()=>
                    {
                        WolfKillGame.Instance.StopGame();
                    }, null, WkStrHelper.GetSafeStr(10190015));
                    return;
                }

                if (msg.Result == 4) {
                    if (AppConst.IS_DEV) {
                        // Dev builds add the room ID from RoomMod to the failure text.
                        DlgWkMessage._ins.Open(null, null, "游戏开始失败 房间号:" + Singleton<RoomMod>.Inst.RoomID);
                    } else {
                        DlgWkMessage._ins.Open(null, null, "游戏开始失败");
                    }
                    return;
                }

                if (msg.Result == 5)
                {
                    DlgWkMessage._ins.Open(null, null, "CD中");
                    return;
                }

                if (msg.Result == 6)
                {
                    DlgWkMessage._ins.Open(null, null, "金币桌扣金币失败");
                    return;
                }

                if (msg.Result == 7)
                {
                    Debug.Log("服务器火爆，不进入游戏");
                    string desc = "<OnSCAuth> 服务器火爆，不进入游戏！！";
                    DaDianSystem.DaDian(("wolf_error", desc), "wolf_error", "wolf_error");
                    WolfKillGame.Instance.ClearMod();
                    DlgWkMessage._ins.Open(()=>
                    {
                        WolfKillGame.Instance.StopGame();
                    }, null, WkStrHelper.GetSafeStr(10190072));
                    return;
                }

                if (msg.Result == 8)
                {
                    if (AppConst.IsImport)
                    {
                        // Sid is stored before ReconnectManual is called.
                        Sid = msg.Sid;
                    }
                    else
                    {
                        Sid = msg.Sid;
                    }
                    Singleton<ReConnectMod>.Inst.ReconnectManual();
                    DlgWkMessage._ins.Open(null, null, "游戏已开始");
                    return;
                }
                
                // 是否进行场景同步_静音
                // 玩家以游客模式加入、或者以正常身份参与了不到一局游戏时，不进行场景音效的同步（即音效静音）
                Singleton<WkTableGuideMod>.Inst.IfPlayAudio = (msg.CidState != 1);

                //确认进入游戏
                var setMsg = new CSClientSettingsRequest();
                // Defaults to the Autio mode, switched to Lowmem when the app runs in low-memory
                // mode.
                setMsg.Mode = (int)EModeType.EModeType_Autio;
                if (AppConst.isLowMemMode)
                {
                    setMsg.Mode = (int)EModeType.EModeType_Lowmem;
                }
                // Client settings are sent before the snapshot is applied locally.
                Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsclientSettingsRequest, setMsg.ToByteArray(), -100);

                if (AppConst.IsImport)
                {
                    Sid = msg.Sid;
                }
                else
                {
                    Sid = msg.Sid;
                }
                // The order is fixed: "UI_QUIT_AVATAR" (mid) first, then the snapshot. The restart
                // report passes a null game id when the snapshot is missing, because of the ?.
                // operator.
                Singleton<ReadyMod>.Inst.DispatchQuitAvatar();
                Singleton<RoomMod>.Inst.OnSCSnapshotData(msg.SnapShot);

                Singleton<RoomMod>.Inst.ReStartGameDaDian(msg.SnapShot?.GameId);
            }
        }

        public void SendStartSnapshotData()
        {
            var msg = new CSSnapshotData();
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CssnapshotData, msg.ToByteArray(), -100);
        }

        /// <summary>
        /// 心跳
        /// </summary>
        private void OnSCHeartbeat(object obj)
        {
            // The stamp is updated before the cast, so any message delivered under this id counts
            // as alive. Server time is set only from a typed response.
            _lastHeartBeatTimeStamp = Time.realtimeSinceStartup;
            var msg = obj as SCPlatformHeartbeatResponse;
            if (null != msg) {
                TimerManager.SetServerTime(msg.Timestamp);
            }
        }

        private void OnNetCheck() {
            // Dispatches 0 when there is no network and 1 for any reachable network, carrier or
            // local.
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CheckNetState", 0);
            } else {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CheckNetState", 1);
            }
        }
    }
}
