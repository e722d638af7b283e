/*
 * Listens for three server messages about a trial vote and turns them into local events, and sends
 * the player's own vote back. A seat-list message starts the vote UI only when the local player's
 * seat is among the listed voters. A result notice raises a result event, and a ticket-type
 * message is handed to the record module. Two send methods put a guilty/not-guilty choice or an
 * abstention on the socket. In luxury games no listener is registered and none is removed.
 */
using Google.Protobuf;
using IxsaRa;
using UnityEngine;

namespace WolfKill
{
    public class WkTrialVotableMod : ModuleBase<WkTrialVotableMod>
    {
        public override void Init()
        {
            base.Init();
            // Dispose checks the same flag, so registration and removal stay paired as long as
            // IsLuxury does not change between the two calls.
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            MsgHandler.RegisterListener(MsgId.SctrialVotableSeatIds, this.OnSctrialVotableSeatIds);
            MsgHandler.RegisterListener(MsgId.SctrialVoteResultNotice, this.OnSctrialVoteResultNotice);
            MsgHandler.RegisterListener(MsgId.SctrialVoteTicketTypeShow, OnSctrialVoteTicketTypeShow);
        }

        public override void Dispose()
        {
            base.Dispose();
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            MsgHandler.UnRegisterListener(MsgId.SctrialVotableSeatIds, this.OnSctrialVotableSeatIds);
            MsgHandler.UnRegisterListener(MsgId.SctrialVoteResultNotice, this.OnSctrialVoteResultNotice);
            MsgHandler.UnRegisterListener(MsgId.SctrialVoteTicketTypeShow, OnSctrialVoteTicketTypeShow);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public void OnSctrialVotableSeatIds(object obj)
        {
            SCTrialVotableSeatIDs body = obj as SCTrialVotableSeatIDs;
            if (body != null)
            {
                Google.Protobuf.Collections.RepeatedField<int> SeatIDs = body.VoteSeatIDs;
                TablePlayer self = TablePlayerMod.Inst.GetSelf();
                // No start event is raised when the local player is not seated (self is null) or
                // is seated but not among the voters.
                if (self != null && SeatIDs.Contains(self.SeatID))
                {
                    // Listeners receive the seat number of the player on trial, not the voter
                    // list.
                    Events.TableBoard.OnTrialVoteStart.SafeInvoke(body.TrialSeatID);
                }
            }
        }

        public void SendCSTrialVoteRequest(bool isGuilty)
        {
            CSTrialVoteRequest body = new CSTrialVoteRequest();
            // True sends a guilty vote and false a not-guilty one; abstaining uses the separate
            // message below.
            body.Result = isGuilty;
            WebSocketManager.Inst.Send(83, body.ToByteArray(), -100);
        }

        public void SendCsTrialAbandonVote()
        {
            CSTrialAbandonVote body = new CSTrialAbandonVote();
            WebSocketManager.Inst.Send(84, body.ToByteArray(), -100);
        }

        public void OnSctrialVoteResultNotice(object obj)
        {
            // Only the message type is checked; nothing is read from the body.
            if (obj is SCTrialVoteResultNotice)
            {
                Events.TableBoard.OnTrialVoteResult.SafeInvoke();
            }
        }

        void OnSctrialVoteTicketTypeShow(object obj)
        {
            SCTrialVoteTicketTypeShow e = obj as SCTrialVoteTicketTypeShow;
            if (e != null)
            {
                // The whole message is forwarded unchanged.
                WkRecordMod.Inst.OnScTrialVoteTargetShow(e);
            }
        }
    }
}
