using System;
using Google.Protobuf;
using Xunit;

/// <summary>
/// Part 002 (WolfKill): the game's jobs through its own code, then the rules they rest on.
/// </summary>
public class Part002Tests
{
    // A snapshot as the game server sends it (id 3) is parsed by the game's message pool with
    // every part the table shows: the table, the stage, the speaker and the vote.
    [Fact]
    public void SnapshotFromTheServerIsParsedWhole()
    {
        var sent = new SCSnapshotData
        {
            TableInfo = new SCTableInfo { TableId = 7, BoardID = 9, SelfId = 3 },
            TimeStageInfo = new SCTimeStageInfo { TimeStageEnum = PBTimeStageEnum.Night, Days = 2 },
            ScSpeakNotice = new SCSpeakNotice { SpeakerSeatID = 4, EndTime = 1000 },
            VoteShow = new SCVoteTicketTypeShow { Type = 1, OutSeatID = 5 },
            PoliceSeatId = 0,
            GameId = "g-1",
        };
        sent.TableInfo.PlayerInfos.Add(new PBPlayerInfo { SeatID = 3 });

        var got = (SCSnapshotData)MsgPool.GetMsg(3, sent.ToByteArray());

        Assert.Equal(sent, got);
        Assert.Equal(9, got.TableInfo.BoardID);
        Assert.Equal(PBTimeStageEnum.Night, got.TimeStageInfo.TimeStageEnum);
        Assert.Equal(4, got.ScSpeakNotice.SpeakerSeatID);
        Assert.True(got.HasPoliceSeatId); // an optional field set to its zero value still counts
        Assert.Null(got.XunfeiInfo);
    }

    // The ids the pool knows map to their own message types; an id in a gap has no message, and
    // a payload that is not the message is refused rather than read as an empty one.
    [Fact]
    public void MessagePoolMapsIdsAndRefusesBadPayloads()
    {
        Assert.IsType<SCPhaseInfo>(MsgPool.GetMsg((int)MsgId.ScphaseInfo, new SCPhaseInfo { PhaseTableID = 12 }.ToByteArray()));
        Assert.IsType<SCUseSkillResponse>(MsgPool.GetMsg(9, new SCUseSkillResponse { SkillID = 3 }.ToByteArray()));
        Assert.Null(MsgPool.GetMsg(8, Array.Empty<byte>()));
        Assert.ThrowsAny<InvalidProtocolBufferException>(() => MsgPool.GetMsg(3, new byte[] { 0x0a, 0x05, 0x01 }));
    }
}
