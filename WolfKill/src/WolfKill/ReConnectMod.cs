/*
 * Drives automatic reconnection after a network drop: Init subscribes to the disconnect event,
 * which resets state and starts ReConnect, and each attempt schedules the next one through a
 * one-shot timer until OnReconnectedSuccess cancels it or the attempt limit is reached. The
 * attempt counter and the single pending timer are shared by every path, so Clear, success, manual
 * retry and Dispose all remove the timer. On giving up, a dialog offers either a manual retry,
 * which restarts the count, or leaving the game. Dispose also clears the listed game modules and
 * closes their dialogs.
 */
using System.Collections.Generic;
using WolfKill.Config;
using IxsaRa;

namespace WolfKill
{
    public class ReConnectMod : ModuleBase<ReConnectMod>
    {
        /// <summary>
        /// Attempts made since the last Clear; ReConnect compares it against MAX_RECONNECT_COUNT
        /// and uses it to decide when the wait dialog appears.
        /// </summary>
        private int _reconnectCount = 0;
        private GmTimer _reconnectTimer;
        /// <summary>
        /// Delay passed to the one-shot timer between one attempt and the next.
        /// </summary>
        private const float RECONNECT_OUTTIME = 2;
        private const int MAX_RECONNECT_COUNT = 6;
        private List<float> _reconnectTimeList = new List<float> { 0.5f, 1f, 0, 0, 0 };
        public override void Init()
        {
            base.Init();
            Events.Net.OnDisconnected += this.OnDisConnected;
        }

        public override void Dispose()
        {
            Events.Net.OnDisconnected -= this.OnDisConnected;
            base.Dispose();

            if (_reconnectTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_reconnectTimer);
                _reconnectTimer = null;
            }
            // Shared game modules and their dialogs are cleared here on Dispose, not on an
            // ordinary disconnect.
            ClearData();
            Clear();
        }
        private void ClearData()
        {
            Singleton<BuffMod>.Inst.Clear();
            Singleton<BattleReplayMod>.Inst.Clear();
            Singleton<PlayerStatusMod>.Inst.Clear();
            Singleton<SkillEventMod>.Inst.Clear();
            Singleton<SkillMod>.Inst.Clear();
            Singleton<TablePlayerMod>.Inst.Clear();
            Singleton<TableBoardMod>.Inst.Clear();
            Singleton<TimeLineMod>.Inst.Clear();
            Singleton<WkAudioMod>.Inst.Clear();
            Singleton<WkHintInfoMod>.Inst.Clear();
            Singleton<WolfKillAgoraMod>.Inst.Clear();
            Singleton<CreditScoreMode>.Inst.Clear();
            Singleton<DrawerAndGiftPackMod>.Inst.Clear();
            Singleton<WKPayMod>.Inst.Clear();
            Singleton<SaiJiMod>.Inst.Clear();
            Singleton<WkRoomAudioTeamMod>.Inst.Clear();


            DlgWkGaming._ins.Close();
            DlgWkChooseRole._ins.Close();
            DlgWkChooseShowRole._ins.Close();
            DlgWkMessage._ins.Close();
            DlgWkRoomTopInfo._ins.Close();
            DlgWkGamingSettlementResultTip._ins.Close();
            DlgWkGamingSettlement._ins.Close();
            DlgWkPay._ins.Close();
        }
        public override void Update()
        {
            base.Update();

        }
        /// <summary>
        /// 切换界面后重连成功
        /// </summary>
        public void OnReconnectedSuccess()
        {
            if (_reconnectTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_reconnectTimer);
                _reconnectTimer = null;
            }

            // Resets the attempt counter so a later drop gets the full number of attempts again.
            Clear();

            
            DlgWkWait._ins.Close();

        }
        public override void Clear()
        {
           Singleton<WkRoomAudioTeamMod>.Inst.Clear();
            _reconnectCount = 0;
            if (_reconnectTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_reconnectTimer);
                _reconnectTimer = null;

            }
            base.Clear();
        }
        private void OnDisConnected()
        {
            // Clearing first gives each new disconnect a fresh counter and no leftover timer.
            Clear();
            ReConnect();
        }
        private void ReConnect()
        {

            if (!WolfKillGame.Instance.IsLuxury)
            {
                CommonUIUtils.ShowLoading(3f);

            }

            Singleton<WolfKillAgoraMod>.Inst.MuteLocalAudio(true);
            //埋点
            DaDianSystem.DaDian(new Kvp<string, string>("ReconnectManual", "断线重连"), "wolf_game", "wolf_game", "");
            // Removing any pending timer first keeps at most one retry scheduled, whether the
            // timer or a new disconnect called ReConnect.
            if (_reconnectTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_reconnectTimer);
                _reconnectTimer = null;
            }
            // The else branch raises the count from 1 up to 6. The seventh call, with the count
            // already at 6, takes this branch, reports failure and schedules no timer, so retrying
            // stops until ReconnectManual.
            if (_reconnectCount >= MAX_RECONNECT_COUNT)
            {
                DlgWkWait._ins.Close();
                Events.Net.OnReconnectFailed.SafeInvoke();
                ShowReconnectDialog();
                Singleton<WebSocketManager>.Inst.ReconnectedStatus = EReconnectedStatus.ReConnectFailed;
            }
            else
            {
                Singleton<WebSocketManager>.Inst.ReConnect();

                _reconnectCount++;
                // The wait dialog opens only from the third attempt on, so the first two attempts
                // show only the loading indicator, and only when not IsLuxury.
                if (_reconnectCount >= 3)
                {
                    DlgWkWait._ins.Open(null, null, new object[] { 15f, WkStrHelper.GetSafeStr(10180006) });
                }
                Debugger.Log($"ReConnected {_reconnectCount}");
                Debugger.Log(_reconnectCount, LogChannel.WolfKill);
                // The timer calls ReConnect again whether or not this attempt succeeded. Only
                // OnReconnectedSuccess or Clear removing the timer stops the chain.
                _reconnectTimer = TimerManager.Instance.CreateTimer(TimerType.OneShot, false, RECONNECT_OUTTIME, ReConnect);
            }


        }
        /// <summary>
        /// 手机主动进行的重连操作，需要重置重连次数
        /// </summary>
        public void ReconnectManual()
        {
            Clear();
            ReConnect();
        }
        /// <summary>
        /// 重连失败显示的弹窗
        /// </summary>
        public void ShowReconnectDialog()
        {
            CommonUIUtils.ShowDialogCommon(10190028, 10190029, 10190030, OnClickRightBtn, OnClickLeftBtn);
        }
        /// <summary>
        /// The right button retries with a reset counter. The left one closes the room, gaming and
        /// pay dialogs and stops the game.
        /// </summary>
        private void OnClickRightBtn()
        {
            ReconnectManual();
        }

        private void OnClickLeftBtn()
        {
            DlgWkRoom._ins.Close();
            DlgWkGaming._ins.Close();
            WolfKillGame.Instance.StopGame();
            DlgWkPay._ins.Close();
        }

    }
}
