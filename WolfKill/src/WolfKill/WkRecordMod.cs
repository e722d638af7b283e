/*
 * Turns the game's council log and vote messages into display rows for the record and vote-result
 * dialogs, and pages through battle-record history over HTTP. Council messages pass through
 * GetRecords, which builds a text row for each log entry and adds rows for vote and trial-vote
 * data. FormatRecord then splits long or special rows into separate lines. Vote-show messages are
 * cached in fields, and the result dialog reads them back through GetVoteData and
 * GetTrialVoteData. In luxury games the socket listeners are neither registered nor removed, so
 * Init and Dispose must keep the same check.
 */
using Const = Selrevio.Const;
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using LitJson;
using Newtonsoft.Json;
using Selrevio;

namespace WolfKill
{
    /// <summary>
    /// Module singleton, reached as Inst in the test helpers below.
    /// </summary>
    public class WkRecordMod : IxsaRa.ModuleBase<WkRecordMod>
    {
        /// <summary>
        /// Last vote-show message stored by OnSCVoteTargetShow; GetVoteData dereferences it without
        /// a null check, so it must be set before that call.
        /// </summary>
        private SCVoteTicketTypeShow _scVoteTicketTypeShow;
        /// <summary>
        /// Last trial vote message, returned as is by GetTrialVoteData; null until
        /// OnScTrialVoteTargetShow runs.
        /// </summary>
        private SCTrialVoteTicketTypeShow _trialVoteTicketTypeShow;
        /// <summary>
        /// Paging cursor for battle records: -1 before any request, 0 while a request is pending or
        /// once the server reports no more pages, otherwise the id of the last entry received.
        /// </summary>
        private int _pageCursor = -1;

        public override void Init()
        {
            base.Init();
            // Luxury games skip the council listeners; Dispose has the same early return so it
            // never unregisters handlers that were never added.
            if (WolfKillGame.Instance.IsLuxury) return;
            
            MsgHandler.RegisterListener(MsgId.SccouncilInfo, OnSccouncilInfo);
            MsgHandler.RegisterListener(MsgId.SccouncilInfoUpdate, OnSccouncilInfoUpdate);
        }

        public override void Dispose()
        {
            if (WolfKillGame.Instance.IsLuxury) return;
            
            MsgHandler.UnRegisterListener(MsgId.SccouncilInfo, OnSccouncilInfo);
            MsgHandler.UnRegisterListener(MsgId.SccouncilInfoUpdate, OnSccouncilInfoUpdate);
            // base.Dispose runs last and is skipped entirely in luxury games, while base.Init
            // always runs.
            base.Dispose();
        }

        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Loads one page of battle records and opens the record dialog with it. Passing first
        /// restarts from cursor -1; otherwise the call does nothing while the cursor is 0, which
        /// covers both an unanswered request and a finished history.
        /// </summary>
        public void SendCsBattleRecordInfoRequest(bool first = false)
        {
            int uid = Const.Store.userData.uid;
            if (!first && _pageCursor == 0)
            {
                return;
            }
            
            // The format arguments are the cursor and then the user id, so the endpoint template
            // must expect them in that order.
            string url = string.Format(LE_API_WolfKill.BattleRecordInfo, first ? -1 : _pageCursor, uid);
            // Zeroing the cursor before the reply blocks repeat calls until the response sets a
            // new value; if the reply fails or has no more pages it stays 0, and only a call with
            // first resumes paging.
            _pageCursor = 0;
            HttpRequestUtil.AsyncGet(url, "", data =>
            {
                Debugger.Log("BattleRecordInfo response:" + data);
                BattleRecordResponse response = JsonConvert.DeserializeObject<BattleRecordResponse>(data);
                if (response == null || response.code != 0)
                {
                    return;
                }
                // The next cursor is the id of the last entry in this page, e.g. a page ending
                // with id 18 and hasMore set gives cursor 18 for the next call.
                if (response.data.hasMore > 0)
                {
                    _pageCursor = response.data.outComeList[response.data.outComeList.Count - 1].id;
                }
                // The dialog is opened for every successful page, first or later.
                DlgWkBattleRecord.Ins.Open(response);
            });
            Debugger.Log("BattleRecordInfo request:" + url);
        }

        /// <summary>
        /// Sends an empty council info request; the reply arrives in OnSccouncilInfo through the
        /// listener registered in Init.
        /// </summary>
        public void SendCsCouncilInfo()
        {
            CSCouncilInfo retMsg = new CSCouncilInfo();
            WebSocketManager.Inst.Send((int) MsgId.CscouncilInfo, retMsg.ToByteArray());
        }

        public void OnSccouncilInfo(object obj)
        {
            if (obj is SCCouncilInfo msg)
            {
                // In normal mode the dialog opens directly with the message; in low-memory mode
                // the message is only stored on the dialog and a ShowRecordDlg event is raised for
                // another handler to open it.
                if (!AppConst.isLowMemMode)
                {
                    DlgWkRecord._ins.Open(null, null, msg);
                }
                else
                {
                    DlgWkRecord._ins.SetInfo(msg);
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ShowRecordDlg", null);
                }
            }
        }

        public void OnSccouncilInfoUpdate(object obj)
        {
            if (!(obj is SCCouncilInfoUpdate msg))
            {
                return;
            }
            
            // Wrapping the single entry in a fresh SCCouncilInfo lets GetRecords apply the same
            // filtering and line formatting as the full log; the resulting rows are the payload of
            // the RecordInfoUpdate event.
            SCCouncilInfo info = new SCCouncilInfo();
            info.Info.Add(msg.Info);
            var records = GetRecords(info);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RecordInfoUpdate", records);
        }
        
        #region 投票

        /// <summary>
        /// Caches the message for GetVoteData, then opens the result dialog in mode 1 for both
        /// normal and revote types; any other type is stored but opens nothing.
        /// </summary>
        public void OnSCVoteTargetShow(SCVoteTicketTypeShow msg)
        {
            _scVoteTicketTypeShow = msg;
            switch (msg.Type)
            {
                case (int) EVoteTargetType.EVoteTargetType_Normal:
                    DlgWKVoteResult.Ins.Open(null, null, 1);
                    break;
                case (int) EVoteTargetType.EVoteTargetType_ReVote:
                    DlgWKVoteResult.Ins.Open(null, null, 1);
                    break;
            }
        }

        /// <summary>
        /// Trial votes always open the result dialog in mode 2, which reads the data back through
        /// GetTrialVoteData.
        /// </summary>
        public void OnScTrialVoteTargetShow(SCTrialVoteTicketTypeShow msg)
        {
            _trialVoteTicketTypeShow = msg;
            DlgWKVoteResult.Ins.Open(null, null, 2);
        }

        public SCTrialVoteTicketTypeShow GetTrialVoteData()
        {
            return _trialVoteTicketTypeShow;
        }

        /// <summary>
        /// Builds one ticket per voted seat, with seatId as the target and castSeatId as its
        /// voters, weights the votes, sorts the tickets, and appends a marker ticket for SeatIDs.
        /// </summary>
        private List<SkillMod.VoteTicket> GetVoteTicket(SCVoteTicketTypeShow tickInfo, int policeSeatId, int bossSeatId = 0)
        {
            var tickets = new List<SkillMod.VoteTicket>();
            for (int i = 0; i < tickInfo.SelectSHow.Count; i++)
            {
                SkillMod.VoteTicket ticket = new SkillMod.VoteTicket();
                ticket.seatId = tickInfo.SelectSHow[i].SeatID;
                for (int j = 0; j < tickInfo.SelectSHow[i].CastSeatID.Count; j++)
                {
                    ticket.castSeatId.Add(tickInfo.SelectSHow[i].CastSeatID[j]);
                }

                // Voter seats sort ascending, with negative ids shifted by 100 so they land after
                // normal seats; e.g. voters 7, -1, 3 sort as 3, 7, -1 because -1 compares as 99.
                ticket.castSeatId.Sort((a, b) =>
                {
                    if (a < 0)
                    {
                        a += 100;
                    }

                    if (b < 0)
                    {
                        b += 100;
                    }

                    return a - b;
                });
                // Each voter adds 1 to the target, or 1.5 if the voter holds the police or boss
                // seat; a police or boss id of 0 or below disables that bonus. Example: police
                // seat 5, voters 3 and 5 give 2.5.
                foreach (int seatId in ticket.castSeatId)
                {
                    float weight = 1;
                    if (policeSeatId == seatId && policeSeatId > 0)
                    {
                        weight = 1.5f;
                    }
                    else if (bossSeatId == seatId && bossSeatId > 0)
                    {
                        weight = 1.5f;
                    }
                    
                    ticket.TicketValue += weight;
                }

                tickets.Add(ticket);
            }

            // Highest total comes first; equal totals fall back to ascending seat id so the order
            // is stable.
            tickets.Sort((a, b) =>
            {
                int res = b.TicketValue.CompareTo(a.TicketValue);
                if (res != 0)
                {
                    return res;
                }

                return a.seatId.CompareTo(b.seatId);
            });
            // SeatIDs become one extra ticket with seatId -100, added after sorting so it stays
            // last; GetVoteResultByTickets ignores this seat when picking winners.
            if (tickInfo.SeatIDs.Count > 0)
            {
                SkillMod.VoteTicket ticket = new SkillMod.VoteTicket();
                ticket.seatId = -100;
                for (int i = 0; i < tickInfo.SeatIDs.Count; i++)
                {
                    ticket.castSeatId.Add(tickInfo.SeatIDs[i]);
                }
                tickets.Add(ticket);
            }
            return tickets;
        }
        
        #endregion

        #region 回放记录
        
        /// <summary>
        /// Builds result data from the cached vote-show message, taking the police, idiot and boss
        /// seats from that same message.
        /// </summary>
        public VoteData GetVoteData() {
            return GetRecordVoteInfo(_scVoteTicketTypeShow, _scVoteTicketTypeShow.PoliceSeatID, _scVoteTicketTypeShow.IdiotSeatID, _scVoteTicketTypeShow.BossSeatID);
        }
        
        /// <summary>
        /// Converts the council log into display rows and returns an empty list on null input. Each
        /// log entry can yield a text row, then vote rows, then a trial-vote row, in that order.
        /// </summary>
        public List<RecordItemData> GetRecords(SCCouncilInfo sCCouncilInfo)
        {
            var records = new List<RecordItemData>();
            if (sCCouncilInfo == null) return records;
            
            // Stays -1 when no board config applies, so only text with a board's configured id is
            // filtered out.
            int tinyJudgeTxt = -1;
            // The board id comes from the luxury module in luxury games and from the current table
            // board otherwise; with neither, nothing is filtered.
            if (WolfKillGame.Instance.IsLuxury)
            {
                var tableBoard = Config.ConfTableBoardBase.Get(LuxuryGameMod.Inst.BoardId);
                tinyJudgeTxt = tableBoard.tinyJudgeTxt;
            }
            else if (TableBoardMod.Inst.CurTableBoard != null) 
            {
                var tableBoard = Config.ConfTableBoardBase.Get(TableBoardMod.Inst.CurTableBoard.BoardId);
                tinyJudgeTxt = tableBoard.tinyJudgeTxt; 
            }
            
            foreach (var item in sCCouncilInfo.Info)
            {
                if (item.Info != null && item.Info.StrSn != tinyJudgeTxt) //过滤法官秘言
                {
                    // Rows with StrType 1 are titles; the seats are copied so the row view can
                    // mark police and boss.
                    var record = new RecordItemData
                    {
                        BTitle = item.Info.StrType == 1,
                        Contents = WkStrHelper.GetSplitStr(item.Info),
                        PoliceSeat = item.PoliceSeatId,
                        bossSeat = item.BossSeatId,
                    };

                    records.Add(record);
                }

                if (item.VoteShow != null)
                {
                    ParseTicket(item, records);
                }
                if (item.TrialVoteShow != null)
                {
                    ParseTrialVoteTicket(item, records);
                }
            }
            
            return FormatRecord(records);
        }

        /// <summary>
        /// Passes titles and ticket rows through unchanged, sends single-part text through
        /// SpecialFormat, and breaks multi-part text into wrapped lines. Rows with no title flag,
        /// no tickets and no contents are dropped, including ParseTicket's result row whenever its
        /// TitleContents is null or empty.
        /// </summary>
        private static List<RecordItemData> FormatRecord(List<RecordItemData> records)
        {
            List<RecordItemData> newRecords = new List<RecordItemData>(); 
            foreach (var item in records)
            {
                if (item.BTitle)
                {
                    newRecords.Add(item);
                    continue;
                }

                if (item.Tickets is {Count: > 0})
                {
                    newRecords.Add(item);
                    continue;
                }

                if (item.Contents is {Count: > 0})
                {
                    if (item.Contents.Count == 1)
                    {
                        if (!SpecialFormat(item, newRecords))
                        {
                            newRecords.Add(item);
                        }
                    }
                    else
                    {
                        // A blank row is opened first because FormatMutLine always appends to the
                        // last row in newRecords; these wrapped rows carry only the police seat,
                        // not the boss seat.
                        newRecords.Add(new RecordItemData() {Contents = new List<string>(), PoliceSeat = item.PoliceSeat});
                        FormatMutLine(item, newRecords);
                    }
                }
            }

            return newRecords;
        }

        /// <summary>
        /// Packs the parts of one row into lines with a budget of 520 per line: each numeric part
        /// costs 65 and each character of a text part costs 42.
        /// </summary>
        private static void FormatMutLine(RecordItemData item, List<RecordItemData> newRecords)
        {
            int lineLen = 0;
            var contents = item.Contents;
            int count = contents.Count;
            for (int i = 0; i < count; ++i)
            {
                var content = contents[i];
                RecordItemData temp = newRecords[newRecords.Count - 1];
                // Numeric parts are never split; a ninth number on one line (9 × 65 = 585) starts
                // a new row whose running length restarts at 65.
                if (int.TryParse(content, out _))
                {
                    lineLen += 65;
                    if (lineLen <= 520)
                    {
                        temp.Contents.Add(content);
                    }
                    else
                    {
                        newRecords.Add(new RecordItemData() { Contents = new List<string>(), PoliceSeat = item.PoliceSeat});
                        lineLen = 65;
                        newRecords[newRecords.Count - 1].Contents.Add(content);
                    }
                }
                else
                {
                    int length = content.Length;
                    int allLen = length * 42;
                    lineLen += allLen;
                    if (lineLen <= 520)
                    {
                        temp.Contents.Add(content);
                    }
                    else
                    {
                        // Overflowing text keeps as many characters as fit on the current line,
                        // then continues in 12-character rows (12 × 42 = 504 fits) and ends with a
                        // row for the remainder. Example: at length 130, a 20-character part gives
                        // firstNums (520 − 130) / 42 = 9, then no full rows and one 11-character
                        // row, leaving lineLen 462.
                        int firstNums = (520 - (lineLen - allLen))/ 42;
                        temp.Contents.Add(content.Substring(0, firstNums));
                        int lineNums = (length - firstNums)/ 12;
                        for (int j = 0; j < lineNums; j++)
                        {
                            newRecords.Add(new RecordItemData() { Contents = new List<string>(), PoliceSeat = item.PoliceSeat});
                            newRecords[newRecords.Count - 1].Contents.Add(content.Substring(firstNums + j * 12, 12));
                        }

                        // The remainder row is added even when it is empty, and the running length
                        // restarts from that row alone.
                        int endNums = (length - firstNums) % 12;
                        newRecords.Add(new RecordItemData() { Contents = new List<string>(), PoliceSeat = item.PoliceSeat});
                        newRecords[newRecords.Count - 1].Contents.Add(content.Substring(firstNums + lineNums * 12, endNums));
                        lineLen = endNums * 42;
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether the text, with markup tags removed, starts with the first 11 characters
        /// of a fixed string, and if so splits it into two rows: that prefix and the rest. On no
        /// match it returns false and leaves the row as it was. The string id switches for the BCT
        /// game type.
        /// </summary>
        private static bool SpecialFormat(RecordItemData item, List<RecordItemData> newRecords)
        {
            int id = 10160074; 
            if (RoomMod.Inst.GetGameTypeIsBct())
            {
                 id = 10160184;
            }
            var mixStr = WkStrHelper.GetSafeStr(id);
            // The lazy pattern matches each <...> tag on its own, so the text between tags is
            // kept.
            string pattern = @"<.*?>";
            mixStr = System.Text.RegularExpressions.Regex.Replace(mixStr, pattern,"");
            string test = System.Text.RegularExpressions.Regex.Replace(item.Contents[0], pattern,"");
            var testStr = mixStr.Substring(0, 11);
            if (!test.StartsWith(testStr))
            {
                return false;
            }
            // Only after a match is the stored content replaced by its tag-free form, so the
            // prefix length used below lines up with it.
            item.Contents[0] = System.Text.RegularExpressions.Regex.Replace(item.Contents[0], pattern,"");
            var roleKillStr = mixStr.Substring(0, 11);
            
            if (!item.Contents[0].StartsWith(roleKillStr))
            {
                return false;
            }

            // Both new rows keep the police and boss seats; the original item itself is not added.
            newRecords.Add(new RecordItemData() {Contents = new List<string>(), PoliceSeat = item.PoliceSeat, bossSeat = item.bossSeat});
            newRecords[newRecords.Count - 1].Contents.Add(roleKillStr);

            newRecords.Add(new RecordItemData() {Contents = new List<string>(), PoliceSeat = item.PoliceSeat, bossSeat = item.bossSeat});
            var exceptDead = item.Contents[0];
            int length = roleKillStr.Length;
            newRecords[newRecords.Count - 1].Contents.Add(exceptDead.Substring(length, exceptDead.Length - length));

            return true;
        }

        /// <summary>
        /// Expands a vote into three rows: a fixed header line, the weighted ticket list, and the
        /// result text from GetRecordVoteInfo. Police and boss seats come from the log entry, while
        /// the idiot seat comes from the vote message.
        /// </summary>
        private void ParseTicket(CouncilInfo item, List<RecordItemData> list)
        {
            var voteData = GetRecordVoteInfo(item.VoteShow, item.PoliceSeatId, item.VoteShow.IdiotSeatID, item.BossSeatId);
            RecordItemData pre = new RecordItemData()
            {
                Contents = new List<string>() { "投票结果：" },
            };
            list.Add(pre);
            
            RecordItemData votes = new RecordItemData()
            {
                Tickets = voteData.Tickets,
                PoliceSeat = item.PoliceSeatId,
                bossSeat = item.BossSeatId
            };
            list.Add(votes);
            
           
            RecordItemData contents = new RecordItemData()
            {
                Contents = voteData.TitleContents,
                PoliceSeat = item.PoliceSeatId,
                bossSeat = item.BossSeatId,
            };
            list.Add(contents);
        }
        
        /// <summary>
        /// Groups trial voters as guilty 1 for yes, 2 for no and 0 for abandon, in that order,
        /// skipping empty groups, and puts them on one row under a verdict line naming the tried
        /// seat.
        /// </summary>
        private void ParseTrialVoteTicket(CouncilInfo item, List<RecordItemData> list)
        {
            var voteShow = item.TrialVoteShow;
            var seatId = voteShow.TrialSeatID;
            List<SkillMod.TrialVoteTicket> tickets = new List<SkillMod.TrialVoteTicket>();
            if (voteShow.TrialYesSeatIds.Count > 0)
            {
                List<int> seatIds = new List<int>();
                for (int i = 0; i < voteShow.TrialYesSeatIds.Count; i++)
                {
                    seatIds.Add(voteShow.TrialYesSeatIds[i]);
                }
                tickets.Add(new SkillMod.TrialVoteTicket(){guilty = 1, votes = seatIds, wardenSeatID = voteShow.WardenSeatID});
            }
            
            if (voteShow.TrialNoSeatIds.Count > 0)
            {
                List<int> seatIds = new List<int>();
                for (int i = 0; i < voteShow.TrialNoSeatIds.Count; i++)
                {
                    seatIds.Add(voteShow.TrialNoSeatIds[i]);
                }
                tickets.Add(new SkillMod.TrialVoteTicket(){guilty = 2, votes = seatIds, wardenSeatID = voteShow.WardenSeatID});
            }
            
            if (voteShow.TrialAbandonSeatIds.Count > 0)
            {
                List<int> seatIds = new List<int>();
                for (int i = 0; i < voteShow.TrialAbandonSeatIds.Count; i++)
                {
                    seatIds.Add(voteShow.TrialAbandonSeatIds[i]);
                }
                tickets.Add(new SkillMod.TrialVoteTicket(){guilty = 0, votes = seatIds, wardenSeatID = voteShow.WardenSeatID});
            }

            RecordItemData content = new RecordItemData()
            {
                Contents = new List<string>(){voteShow.Result ? $"{seatId}号玩家有罪" : $"{seatId}号玩家无罪"},
                TrialVotes = tickets,
            };
          
            list.Add(content);
        }
        
        /// <summary>
        /// Computes the vote winners and the result text. A negative idiot seat sets isTrueIdiot
        /// and its absolute value is used for matching, e.g. -4 means seat 4 with the alternate
        /// idiot text. A null message returns an empty VoteData.
        /// </summary>
        private VoteData GetRecordVoteInfo(SCVoteTicketTypeShow voteShow, int policeSeatId, int idiotSeatID, int bossSeatId)
        {
            var isTrueIdiot = idiotSeatID < 0;
            idiotSeatID = Math.Abs(idiotSeatID);
            VoteData voteData = new VoteData();
            if (voteShow == null)
            {
                return voteData;
            }

            voteData.PoliceSeatId = policeSeatId;
            voteData.bossSeat = bossSeatId;
            var tickets = GetVoteTicket(voteShow, policeSeatId, bossSeatId);
            voteData.Tickets = tickets;
            var targets = GetVoteResultByTickets(tickets);
            string title = "";
            bool hasIdiot = false;
            var voteContents = new List<string>();
            
            // Joins the winners into the title as "3号、5号" and also keeps each number as a separate
            // content entry.
            for (int i = 0; i < targets.Count; i++)
            {
                string temp = $"{targets[i]}号";
                title += i > 0 ? "、" + temp : temp;
                voteContents.Add(targets[i].ToString());
                if (targets[i] == idiotSeatID)
                {
                    hasIdiot = true;
                }
            }

            string seatStr = WkStrHelper.GetSafeStr(10160076);
            string idiotStr = WkStrHelper.GetSafeStr(10160077);
            if (isTrueIdiot)
            {
                idiotStr = WkStrHelper.GetSafeStr(10160181);
            }
            string followStr = WkStrHelper.GetSafeStr(10160085);
            string multiStr = WkStrHelper.GetSafeStr(10160078);
            string unVoteStr = WkStrHelper.GetSafeStr(10160079);
            string ruleStr = WkStrHelper.GetSafeStr(10170002);
            string voteRes = WkStrHelper.GetSafeStr(10160038);
            // canceled is idiotStr without its first character, used when the single winner sits
            // in the idiot seat.
            string canceled = idiotStr[1..];
            string killOtherIdiot = WkStrHelper.GetSafeStr(10160165);
            bool isReVotePkStage = voteShow.Type == (int) EVoteTargetType.EVoteTargetType_ReVote;
            string titleContent = "";

            if (RoomMod.Inst.GetGameTypeIsBct())
            {
                unVoteStr = WkStrHelper.GetSafeStr(10160166);
                ruleStr = WkStrHelper.GetSafeStr(10160164);
                // A positive OutSeatID collapses to case 1, while 0 and negatives keep their
                // value: 6 → 1, 0 → 0, -1 → -1, -2 → default.
                int outId  = voteShow.OutSeatID > 0 ? 1 : voteShow.OutSeatID;
                // When OutSeatID is 0 or above, the seat-number contents are dropped so only the
                // result text shows.
                if (voteShow.OutSeatID >= 0)
                {
                    voteContents.Clear();
                }
                
                switch (outId)
                {
                    case -1:
                        title = title + ruleStr;
                        break;
                    case 0:
                        title = unVoteStr;
                        break;
                    case 1:
                        title = $"{voteShow.OutSeatID}{killOtherIdiot}";
                        break;
                    default:
                        title = isReVotePkStage ? voteRes : unVoteStr;
                        break;
                }

                voteData.Title = title;
                
                switch (outId)
                {
                    case -1:
                        titleContent = "";
                        break;
                    case 0:
                        titleContent = unVoteStr;
                        break;
                    case 1:
                        titleContent = $"{voteShow.OutSeatID}{killOtherIdiot}";
                        break;
                    default:
                        titleContent = isReVotePkStage ? "" : unVoteStr;
                        break;
                }
            }
            else
            {
                // Outside BCT the result depends on the winner count. Several winners use the
                // multi text, one winner gets text that differs for revote, idiot and normal
                // votes, and none gets the no-vote or revote text.
                switch (targets.Count)
                {
                    case > 1:
                        title = title + multiStr;
                        break;
                    case 1:
                        title = isReVotePkStage ? title + seatStr : hasIdiot ? title + canceled : title + ruleStr;
                        break;
                    default:
                        title = isReVotePkStage ? voteRes : unVoteStr;
                        break;
                }
                voteData.Title = title;

                // In a revote the several-winner and no-winner cases add no extra text.
                switch (targets.Count)
                {
                    case > 1:
                        titleContent = isReVotePkStage ? "" : multiStr;
                        break;
                    case 1:
                        titleContent = isReVotePkStage ? seatStr : hasIdiot ? idiotStr : followStr;                            
                        break;
                    default:
                        titleContent = isReVotePkStage ? "" : unVoteStr;
                        break;
                }
            }
            
            // When there is no extra text, voteContents with its seat numbers is discarded and
            // TitleContents keeps VoteData's default.
            if (!string.IsNullOrEmpty(titleContent))
            {
                voteContents.Add(titleContent);
                voteData.TitleContents = voteContents;
            }

            return voteData;
        }

        /// <summary>
        /// Returns every non-marker seat whose weighted total matches the highest total, so ties
        /// yield several seats; an empty ticket list yields an empty list.
        /// </summary>
        private List<int> GetVoteResultByTickets(List<SkillMod.VoteTicket> tickets)
        {
            var voteRes = tickets
                .OrderByDescending(v => v.TicketValue)
                .FirstOrDefault();
            
            List<int> voteTargets = new List<int>();
            if (voteRes == null)
            {
                return voteTargets;
            }
            foreach (var ticket in tickets)
            {
                // Approximately compares within float tolerance, since the 1.5 weights make the
                // totals floats.
                if (UnityEngine.Mathf.Approximately(ticket.TicketValue, voteRes.TicketValue) && ticket.seatId != -100)
                {
                    voteTargets.Add(ticket.seatId);
                }
            }

            return voteTargets;
        }
        #endregion

        #region Test

        /// <summary>
        /// Shared cursor that TestAddRecord uses to cycle through the sample entries.
        /// </summary>
        private static int _index = 0;
        
        /// <summary>
        /// Builds a fixed sample log of 14 entries. It holds text entries of both StrTypes, a
        /// weighted vote with police seat 5 and idiot seat 2, a type-2 vote, and entries with long
        /// seat lists. It also has a role-kill entry for SpecialFormat and a vote with only
        /// SeatIDs.
        /// </summary>
        private static SCCouncilInfo GenerateMsg()
        {
            SCCouncilInfo info = new SCCouncilInfo();
            CouncilInfo item = new CouncilInfo()
            {
                Info = new StrDictionaryInfo()
                {
                    StrType = 1,
                    StrSn = 10120001,
                }
            };
            CouncilInfo item2 = new CouncilInfo()
            {
                Info = new StrDictionaryInfo()
                {
                    StrType = 0,
                    StrSn = 10120003,
                    ActorName = "女巫",
                }
            };
            CouncilInfo item3 = new CouncilInfo()
            {
                Info = new StrDictionaryInfo()
                {
                    StrType = 1,
                    StrSn = 10120004,
                    DayNum = 1
                }
            };
            CouncilInfo item4 = new CouncilInfo()
            {
                Info = new StrDictionaryInfo()
                {
                    StrType = 0,
                    StrSn = 10160008,
                    AimSeatId = 4
                }
            };
            CouncilInfo item5 = new CouncilInfo()
            {
                Info = new StrDictionaryInfo()
                {
                    StrType = 0,
                    StrSn = 10150006,
                }
            };
            // Replaced below before it is added.
            CouncilInfo item6 = new CouncilInfo()
            {
                
            };
            SCVoteTicketTypeShow tickInfo = new SCVoteTicketTypeShow();

            for (int i = 1; i < 3; i++)
            {
                SkillSelectSHow info2 = new SkillSelectSHow();
                info2.SeatID = i;
                info2.CastSeatID.Add(3);

                if (i == 2)
                {
                    // Unity's integer Range excludes the upper bound, so seat 2 gets a second
                    // voter from seats 2 to 9.
                    info2.CastSeatID.Add(UnityEngine.Random.Range(2, 10));
                }
                
                tickInfo.SelectSHow.Add(info2);
                tickInfo.IdiotSeatID = 2;
            }

            item6 = new CouncilInfo()
            {
                PoliceSeatId = 5,
                BossSeatId = 0,
                VoteShow = tickInfo
            };
            
            CouncilInfo item7 = new CouncilInfo();
            
            SCVoteTicketTypeShow tickInfo2 = new SCVoteTicketTypeShow();
            for (int i = 1; i < 3; i++)
            {
                SkillSelectSHow info2 = new SkillSelectSHow();
                info2.SeatID = i;
                for (int j = 1; j < 2; j++)
                {
                    info2.CastSeatID.Add(j);
                }
                tickInfo2.SelectSHow.Add(info2);
            }

            tickInfo2.Type = 2;
            item7.VoteShow = tickInfo2;

            CouncilInfo item8 = new CouncilInfo();
            StrDictionaryInfo tbMembers = new StrDictionaryInfo();
            tbMembers.StrType = 0;
            tbMembers.StrSn = 10160054;
            tbMembers.PoliceSeatID.Add(1);
            tbMembers.PoliceSeatID.Add(2);
            tbMembers.PoliceSeatID.Add(3);
            tbMembers.PoliceSeatID.Add(4);
            tbMembers.PoliceSeatID.Add(5);
            tbMembers.PoliceSeatID.Add(6);
            tbMembers.PoliceSeatID.Add(7);
            tbMembers.PoliceSeatID.Add(8);
            tbMembers.PoliceSeatID.Add(9);
            tbMembers.PoliceSeatID.Add(10);
            tbMembers.PoliceSeatID.Add(11);
            tbMembers.PoliceSeatID.Add(12);
            item8.Info = tbMembers;

            CouncilInfo item111 = new CouncilInfo();
            StrDictionaryInfo dead111 = new StrDictionaryInfo();
            dead111.StrType = 0;
            dead111.StrSn = 10160015;
            dead111.OutSeatID.Add(1);
            dead111.OutSeatID.Add(2);
            dead111.OutSeatID.Add(3);
            dead111.OutSeatID.Add(4);
            dead111.OutSeatID.Add(5);
            dead111.OutSeatID.Add(6);
            dead111.OutSeatID.Add(7);
            dead111.OutSeatID.Add(8);
            item111.Info = dead111;

            CouncilInfo item9 = new CouncilInfo();
            StrDictionaryInfo banishMent = new StrDictionaryInfo();
            banishMent.StrType = 0;
            banishMent.StrSn = 10160022;
            banishMent.ActSeatId = 2;
            banishMent.AimSeatId = 3;
            item9.Info = banishMent;
            
            CouncilInfo item10 = new CouncilInfo();
            StrDictionaryInfo bannedDecide = new StrDictionaryInfo();
            bannedDecide.StrType = 0;
            bannedDecide.StrSn = 12210001;
            item10.Info = bannedDecide;

            CouncilInfo item11 = new CouncilInfo();
            StrDictionaryInfo roleKilled = new StrDictionaryInfo();
            roleKilled.StrType = 0;
            roleKilled.StrSn = 10160074;
            if (RoomMod.Inst.GetGameTypeIsBct())
            {
                roleKilled.StrSn = 10160184;
            }
            roleKilled.ActorRoleName.Add("女巫");
            roleKilled.ActorRoleName.Add("猎人");
            item11.Info = roleKilled;
            
            CouncilInfo item12 = new CouncilInfo();
            StrDictionaryInfo roleKilled2 = new StrDictionaryInfo();
            roleKilled2.StrType = 0;
            roleKilled2.StrSn = 10160066;
            roleKilled2.AimSeatsId.Add(1);
            roleKilled2.AimSeatsId.Add(2);
            item12.Info = roleKilled2;
            
            CouncilInfo voteTarget2 = new CouncilInfo();
            SCVoteTicketTypeShow tickInfo3 = new SCVoteTicketTypeShow();
            tickInfo3.SeatIDs.Add(1);
            tickInfo3.SeatIDs.Add(2);
            tickInfo3.Type = 2;
            voteTarget2.VoteShow = tickInfo3;

            info.Info.Add(item);
            info.Info.Add(item2);
            info.Info.Add(item3);
            info.Info.Add(item4);
            info.Info.Add(item5);
            info.Info.Add(item6);
            info.Info.Add(item7);
            info.Info.Add(item8);
            info.Info.Add(item111);
            info.Info.Add(item9);
            info.Info.Add(item10);
            info.Info.Add(item11);
            info.Info.Add(item12);
            info.Info.Add(voteTarget2);
            return info;
        }

        private static void TestAddRecord()
        {
            var info = GenerateMsg();
            // Each call feeds the next sample entry and wraps around at the end of the list.
            Inst.OnSccouncilInfoUpdate(info.Info[_index++ % info.Info.Count]);
        }

        public static void TestGetRecord()
        {
            var info = GenerateMsg();
            Inst.OnSccouncilInfo(info);
        }
        
        public static void TestVoteResult()
        {
            var info = GenerateMsg();
            // Index 13 is voteTarget2, the last entry, whose vote has only SeatIDs and type 2.
            Inst.OnSCVoteTargetShow(info.Info[13].VoteShow);
        }
        
        #endregion
    }
}
