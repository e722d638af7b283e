/*
 * Handles the server messages for BCT free speech and nomination. Init registers four listeners
 * unless the game is luxury, and Dispose removes them under the same check. The handlers forward
 * free-speech start and end, nomination responses and notify messages to TableBoard events, the
 * audio module and the message dialog. SendMsgNominate sends the selected seat, and Clear resets
 * the nomination state.
 */
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;

namespace WolfKill
{
    public class BctGameMod : ModuleBase<BctGameMod>
    {
        /// <summary> 当前缓存的可提名的人员messageType SCNotifyFreeSpeech.CanNominateSeatIds </summary>
        public List<int> CanNominateSeatIds = new List<int>();
        public int _currentSelectNominateSeatId;
        /// <summary>
        /// Set from CanNominateStartTime when free speech starts and reset to 0 when it ends.
        /// </summary>
        public long _currentSelectNominateTime;
        /// <summary>
        /// The pending delayed reminder audio; a new reminder removes it so only the latest plays.
        /// </summary>
        private GmTimer mNetCheckTm;
        /// <summary>
        /// In this file only Clear writes this flag.
        /// </summary>
        public bool isHasVote;

        public override void Init()
        {
            base.Init();
            // Dispose checks the same flag, so listeners are removed only when they were
            // registered.
            if (WolfKillGame.Instance.IsLuxury) return;
            MsgHandler.RegisterListener(MsgId.ScnotifyFreeSpeech, OnSCStartTotalNotice);
            MsgHandler.RegisterListener(MsgId.ScendFreeSpeech, OnSCEndTotalNotice);
            MsgHandler.RegisterListener(MsgId.ScnominateResp, OnRecNominate);
            MsgHandler.RegisterListener(MsgId.ScnotifyMessage, OnRecMessage);
        }

        public override void Clear()
        {
            isHasVote = false;
            CanNominateSeatIds.Clear();
            _currentSelectNominateSeatId = 0;
            base.Clear();
        }

        public override void Dispose()
        {
            if (WolfKillGame.Instance.IsLuxury) return;
            MsgHandler.UnRegisterListener(MsgId.ScnotifyFreeSpeech, OnSCStartTotalNotice);
            MsgHandler.UnRegisterListener(MsgId.ScendFreeSpeech, OnSCEndTotalNotice);
            MsgHandler.UnRegisterListener(MsgId.ScnominateResp, OnRecNominate);
            MsgHandler.UnRegisterListener(MsgId.ScnotifyMessage, OnRecMessage);
            base.Dispose();
        }

        /// <summary>
        /// Lets callers feed a message directly through the same path the network listener uses.
        /// </summary>
        public void DoSCStartTotalNotice(SCNotifyFreeSpeech obj)
        {
            OnSCStartTotalNotice(obj);
        }

        //自由发言开始
        public void OnSCStartTotalNotice(object obj)
        {
            var msg = obj as SCNotifyFreeSpeech;
            _currentSelectNominateTime = msg.CanNominateStartTime;
            Events.TableBoard.OnSpeakStartTotalAgoraNotice.SafeInvoke();
            Events.TableBoard.OnNominateStart.SafeInvoke(msg);
            // The nomination infos are passed as a list copy together with -1.
            Events.TableBoard.OnNominateTip.SafeInvoke(msg.NominateInfos.ToList(), -1);
            WkAudioMod.Inst.CheckAndPlayWkAudio("Bct_EnterFreeSpeak_1");
        }

        //自由发言结束
        public void OnSCEndTotalNotice(object obj)
        {
            var msg = obj as SCNotifyFreeSpeech;
            _currentSelectNominateTime = 0;
            Events.TableBoard.OnSpeakEndTotalAgoraNotice.SafeInvoke();
            Events.TableBoard.OnNominateEnd.SafeInvoke(msg);
        }


        /// <summary>
        /// 发起提名
        /// </summary>
        public void SendMsgNominate()
        {
            // 0 means no seat is selected, so a toast is shown and nothing is sent.
            if (_currentSelectNominateSeatId == 0)
            {
                CommonUIUtils.ShowToast(WkStrHelper.GetStrDictionary(10160210));
                return;
            }

            var msg = new CSNominateReq();
            msg.TargetSeatId = _currentSelectNominateSeatId;
            // The protobuf request is serialized to bytes and sent with the CsnominateReq id.
            WebSocketManager.Inst.Send((int)MsgId.CsnominateReq, msg.ToByteArray());
        }

        //提名
        public void OnRecNominate(object obj)
        {
            var msg = obj as SCNominateResp;
            Events.TableBoard.OnNominateResp.SafeInvoke(msg);
            // Plays the nomination audio for the nominating seat and its target.
            WkAudioMod.Inst.PlayNominateAudio(msg.SeatId, msg.TargetSeatId);
        }

        public void OnRecMessage(object obj)
        {
            var msg = obj as SCNotifyMessage;
            var showDuration = msg.Seconds;
            var paramInfo = WkStrHelper.GenPhaseParamInfo(msg.Info);
            ConfStrDictionary cfg = ConfStrDictionary.Get(msg.Info.StrSn);
            // An unknown string id shows no dialog and plays no audio.
            if (cfg == null) return;
            var text = WkStrHelper.GetStrDictionary(msg.Info.StrSn, paramInfo);
            // The dialog opens only for non-empty text that does not start with "unknown text". A
            // Seconds value of 0 falls back to 8.
            if (!string.IsNullOrEmpty(text) && !text.StartsWith("unknown text"))
                DlgWkMessage._ins.Open(null, null, new object[]
                {
                    text,
                    0,
                    showDuration == 0 ? 8 : showDuration,
                    cfg.location
                });

            if (!string.IsNullOrEmpty(cfg.AudioWithString))
            {
                // The total-speak reminder plays its audio after a 2.5 delay on a real-time timer.
                // Other strings play theirs at once.
                if (msg.Info.StrSn == (int)WKStrDictionary.REMIND_BCT_TOTAL_SPEAK)
                {
                    if (mNetCheckTm != null) TimerManager.Instance.RemoveTimer(mNetCheckTm);
                    mNetCheckTm = TimerManager.Instance.CreateTimer(TimerType.RealTime, false, 2.5f, () =>
            {
                        WkAudioMod.Inst.CheckAndPlayWkAudio(cfg.AudioWithString);
                    });
            }
                else
            {
                    WkAudioMod.Inst.CheckAndPlayWkAudio(cfg.AudioWithString);
            }
            }
        }
    }
}
