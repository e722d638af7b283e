/*
 * Keeps the sheriff (警长) state of the table and passes sheriff messages between server and UI.
 * Init registers a handler for each server message, and Dispose removes them, both skipping this
 * when IsLuxury is set, so the two only match if that flag stays the same in between. Handlers
 * turn protobuf messages into Events.WkPolice events, and some first write the badge holder to
 * TableBoardMod's PoliceSeat so listeners read the updated board. Parsing handlers record notes in
 * an err string and report any exception through the "OnILCodeMainException" event rather than
 * throwing. The CS methods build request messages and send them over WebSocketManager with fixed
 * ids.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// 警长相关的数据、操作
    /// </summary>
    public class WkPoliceMod : IxsaRa.ModuleBase<WolfKill.WkPoliceMod>
    {
        /// <summary>
        /// 可选择的座位ID
        /// </summary>
        public List<int> CanChooseSeatIds = new List<int>();
        /// <summary>
        /// -1 means no seat is chosen; it is reset on every notify message.
        /// </summary>
        public int ChooseSeat = -1;
        public override void Init()
        {
            base.Init();
            if (WolfKillGame.Instance.IsLuxury)
                return;
            MsgHandler.RegisterListener(MsgId.ScpoliceSelectSpeakOrder, OnScpoliceSelectSpeakOrder);
            MsgHandler.RegisterListener(MsgId.ScnotifyPoliceInfo, OnScnotifyPoliceInfo);
            MsgHandler.RegisterListener(MsgId.ScpoliceWaterBreak, OnSCPoliceWaterBreak);
            MsgHandler.RegisterListener(MsgId.ScpolicePkinfo, OnScPolicePkInfo);
            MsgHandler.RegisterListener(MsgId.ScsuperiorPolice, OnSCSuperiorPolice);
            MsgHandler.RegisterListener(MsgId.ScpublishPoliceInfo, OnSCPublishPoliceInfo);
            MsgHandler.RegisterListener(MsgId.ScbadgeLossInfo, OnSCBadgeLossInfo);
            MsgHandler.RegisterListener(MsgId.ScturnOverPolice, OnSCTurnOverPolice);
            MsgHandler.RegisterListener(MsgId.SccompelPolice, OnSCCompelPolice);
        }

        public override void Dispose()
        {
            base.Dispose();
            if (WolfKillGame.Instance.IsLuxury)
                return;
            MsgHandler.UnRegisterListener(MsgId.ScpoliceSelectSpeakOrder, OnScpoliceSelectSpeakOrder);
            MsgHandler.UnRegisterListener(MsgId.ScnotifyPoliceInfo, OnScnotifyPoliceInfo);
            MsgHandler.UnRegisterListener(MsgId.ScpoliceWaterBreak, OnSCPoliceWaterBreak);
            MsgHandler.UnRegisterListener(MsgId.ScpolicePkinfo, OnScPolicePkInfo);
            MsgHandler.UnRegisterListener(MsgId.ScsuperiorPolice, OnSCSuperiorPolice);
            MsgHandler.UnRegisterListener(MsgId.ScpublishPoliceInfo, OnSCPublishPoliceInfo);
            MsgHandler.UnRegisterListener(MsgId.ScbadgeLossInfo, OnSCBadgeLossInfo);
            MsgHandler.UnRegisterListener(MsgId.ScturnOverPolice, OnSCTurnOverPolice);
            MsgHandler.UnRegisterListener(MsgId.SccompelPolice, OnSCCompelPolice);
        }

        private void OnScpoliceSelectSpeakOrder(object obj)
        {

        }

        /// <summary>
        /// Example: a message with Type 2 whose SeatIds is null leaves err as "msg.Type=2
        /// msg.SeatIds == null,", then ToList throws and the report reads "OnScnotifyPoliceInfo
        /// err== msg.Type=2 msg.SeatIds == null," followed by the exception text.
        /// </summary>
        private void OnScnotifyPoliceInfo(object obj)
        {
            string err = "";
            try
            {
                // The previous seat choices are dropped before the new message is read, so stale
                // seats do not survive even if parsing fails.
                if (CanChooseSeatIds == null)
                    err += $"CanChooseSeatIds front ==null,";
                else
                    CanChooseSeatIds.Clear();
                ChooseSeat = -1;
                SCNotifyPoliceInfo msg = obj as SCNotifyPoliceInfo;
                Debugger.LogError("OnScnotifyPoliceInfo: " + msg.Type);
                if (msg!=null)
                {
                    if (msg.SeatIds == null)
                        err += $"msg.Type={msg.Type} msg.SeatIds == null,";
                    // The seat list is replaced by a new List copied from the message.
                    CanChooseSeatIds = msg.SeatIds.ToList();
                    if (CanChooseSeatIds == null)
                    {
                        err += $"msg.Type={msg.Type} CanChooseSeatIds behind ==null,";
                        CanChooseSeatIds = new List<int>();
                    }
                    // Types other than 0 to 3 still update CanChooseSeatIds but raise no event.
                    switch (msg.Type)
                    {
                        //发言顺序选择
                        case 0: Events.WkPolice.PoliceChooseSpeakSort.SafeInvoke(); break;
                        //退水选择
                        case 1: Events.WkPolice.AbandonChoosePolice.SafeInvoke(); break;
                        //警上投票
                        case 2: Events.WkPolice.CanJoinChoosePolice.SafeInvoke(); break;
                        //撕毁/移交警徽
                        case 3: Events.WkPolice.DestroyOrGivePolice.SafeInvoke(); break;
                    }
                }
            }
            catch (Exception e)
            {
                var desc = "OnScnotifyPoliceInfo err== " + err + e.ToString();
                LE_Event_Mgr.Get().DispatchEvent("OnILCodeMainException", desc);
            }
        }

        private void OnSCPoliceWaterBreak(object obj)
        {
        }

        /// <summary>
        /// 上警列表，警上投票 显示头像
        /// </summary>
        /// <param name="obj"></param>
        private void OnScPolicePkInfo(object obj)
        {
            string err = "";
            try
            {
                SCPolicePKInfo msg = obj as SCPolicePKInfo;
                if(msg!=null)
                {
                    if (msg.SeatId == null)
                        err += "msg.SeatId == null,";
                    // The repeated field is copied into a List before it is handed to listeners.
                    var idList = msg.SeatId.ToList();
                    Events.WkPolice.OnScPolicePkInfo.SafeInvoke(idList);
                }
            }
            catch (Exception e)
            {
                var desc = "OnScPolicePkInfo err== "+err + e.ToString();
                LE_Event_Mgr.Get().DispatchEvent("OnILCodeMainException", desc);
            }
        }

        /// <summary>
        /// 投票结果，某些人进行了身份展示  可能上警成功  也可能投死对手
        /// </summary>
        /// <param name="obj"></param>
        private void OnSCSuperiorPolice(object obj)
        {
            string err = "";
            try
            {
                SCSuperiorPolice msg = obj as SCSuperiorPolice;
                if (msg != null)
                {
                    Debugger.LogError("OnSCSuperiorPolice");
                    if (msg.SeatId == null)
                        err += "msg.SeatId == null,";
                    var info1 = msg.SeatId.ToList();
                    if (msg.WaterBreakSeatId == null)
                        err += "msg.WaterBreakSeatId == null,";
                    var info2 = msg.WaterBreakSeatId.ToList();
                    // Example: SeatId [1,4] and WaterBreakSeatId [7] give OnSCSuperiorPolice the
                    // list [1,4,7] and SCPoliceWaterBreak the list [7], raised in that order.
                    info1.AddRange(info2);
                    Events.WkPolice.OnSCSuperiorPolice.SafeInvoke(info1);
                    Events.WkPolice.SCPoliceWaterBreak.SafeInvoke(info2);
                }
            }
            catch (Exception e)
            {
                var desc = "OnSCSuperiorPolice err== "+err + e.ToString();
                LE_Event_Mgr.Get().DispatchEvent("OnILCodeMainException", desc);
            }
        }

        /// <summary>
        /// 警长结果，广播警徽持有人
        /// </summary>
        /// <param name="obj"></param>
        private void OnSCPublishPoliceInfo(object obj)
        {
            SCPublishPoliceInfo msg = obj as SCPublishPoliceInfo;
            if (msg != null)
            {
                // The board is updated before the event is raised so listeners see the new holder.
                TableBoardMod.Inst.CurTableBoard.PoliceSeat = msg.PoliceSeatId;
                Events.WkPolice.SCPublishPoliceInfo.SafeInvoke(msg.PoliceSeatId);
            }
        }
        /// <summary>
        /// 通知警徽花费流失
        /// </summary>
        /// <param name="obj"></param>
        private void OnSCBadgeLossInfo(object obj)
        {
            SCBadgeLossInfo msg = obj as SCBadgeLossInfo;
            if (msg != null)
            {
                // -100 is written here and in OnSCCompelPolice, the two handlers that raise
                // SCBadgeLossInfo.
                TableBoardMod.Inst.CurTableBoard.PoliceSeat = -100;
                Events.WkPolice.SCBadgeLossInfo.SafeInvoke();
            }
        }

        /// <summary>
        /// 警长移交警徽
        /// </summary>
        /// <param name="obj"></param>
        private void OnSCTurnOverPolice(object obj)
        {
            SCTurnOverPolice msg = obj as SCTurnOverPolice;
            if (msg != null)
            {
                TableBoardMod.Inst.CurTableBoard.PoliceSeat = msg.SeatId;
                // A transfer raises the same event as an election result, so listeners treat the
                // new holder the same way.
                Events.WkPolice.SCPublishPoliceInfo.SafeInvoke(msg.SeatId);
            }
        }

        /// <summary>
        /// 强制撕警徽
        /// </summary>
        /// <param name="obj"></param>
        private void OnSCCompelPolice(object obj)
        {
            SCCompelPolice msg = obj as SCCompelPolice;
            if (msg != null)
            {
                TableBoardMod.Inst.CurTableBoard.PoliceSeat = -100;
                // A forced tearing is reported through the same event as an ordinary badge loss.
                Events.WkPolice.SCBadgeLossInfo.SafeInvoke();
            }
        }

        public void CSPoliceSelectSpeakOrder(int seatId, bool resver)
        {
            CSPoliceSelectSpeakOrder msg = new CSPoliceSelectSpeakOrder();
            msg.SeatId = seatId;
            msg.Reverse = resver;
            // The numbers passed to Send are fixed message ids, one per request type.
            WebSocketManager.Inst.Send(47, msg.ToByteArray());
        }

        public void CSPoliceWaterBrea()
        {
            CSPoliceWaterBreak msg = new CSPoliceWaterBreak();
            // The message carries no fields; sending it is the whole request.
            WebSocketManager.Inst.Send(50, msg.ToByteArray());
        }

        public void CCSSuperiorPolice()
        {
            CSSuperiorPolice msg = new CSSuperiorPolice();
            WebSocketManager.Inst.Send(53, msg.ToByteArray());
        }

        public void CSTurnOverPolice(int seatId)
        {
            CSTurnOverPolice msg = new CSTurnOverPolice();
            msg.SeatId = seatId;
            WebSocketManager.Inst.Send(57, msg.ToByteArray());
        }

        public void CSCompelPolice()
        {
            CSCompelPolice msg = new CSCompelPolice();
            WebSocketManager.Inst.Send(59, msg.ToByteArray());
        }
    }
}
