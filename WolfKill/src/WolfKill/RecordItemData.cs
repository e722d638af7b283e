using System.Collections.Generic;

namespace WolfKill
{
    /// <summary>
    /// One row of the game record (WkRecordMod.GetRecords, shown by RecordInfo): a title, a line
    /// of text parts, the tickets of a vote, or the tickets of a trial vote. PoliceSeat and bossSeat
    /// mark those seats in the row.
    /// </summary>
    public class RecordItemData
    {
        public bool BTitle;
        public List<string> Contents;
        public int PoliceSeat;
        public int bossSeat;
        public List<SkillMod.VoteTicket> Tickets;
        public List<SkillMod.TrialVoteTicket> TrialVotes;
    }

    /// <summary>
    /// A vote as the record tells it (WkRecordMod.GetRecordVoteInfo): its tickets, its title and
    /// the conclusion's parts.
    /// </summary>
    public class VoteData
    {
        public int PoliceSeatId;
        public int bossSeat;
        public List<SkillMod.VoteTicket> Tickets;
        public string Title;
        public List<string> TitleContents;
    }
}
