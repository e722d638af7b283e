/*
 * Maps each numeric message id to one generated protobuf message type, and decodes a raw body into
 * that type inside a single static method built around one switch. A caller that has already split
 * a frame into an id and its body passes both in. It gets back a new message object or null, then
 * casts or matches the result. Nothing is cached or shared between calls, and no setup call is
 * needed first. The ids are sparse and come in separate blocks from 1 up to 50210, and within this
 * file the switch is the only list of which ids are known.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;

/// <summary>
/// Static lookup from a numeric message id to the protobuf parser for that id. It holds no state,
/// so concurrent calls do not share anything held here.
/// </summary>
public class MsgPoolAll
{
    /// <summary>
    /// Decodes one message body into the protobuf type registered for its numeric id and returns it
    /// as object. The caller casts or pattern-matches the result against the type it expects. The
    /// buffer must hold only the serialized message for this id. Any framing, id or length prefix
    /// has to be removed first, because ParseFrom reads every byte as message fields. A buffer that
    /// is not valid protobuf makes ParseFrom throw, and that exception is not caught here. An empty
    /// buffer parses successfully into a message whose fields all have their default values.
    /// Protobuf keeps fields it does not recognise instead of failing, so bytes paired with the
    /// wrong id can still decode into the wrong type without an error.
    /// </summary>
    public static object GetMsg(int id, byte[] buffer)
    {
        // This stays null unless a case below matches. It is the only way the method signals an
        // unknown id.
        object obj = null;
        // Each id maps to exactly one type, and each branch creates a new message through that
        // type's static Parser. Types with both CS and SC prefixes are decoded here, so this one
        // table serves messages in both directions.
        switch (id)
        {
            // The id is compared by exact integer value, so zero, negative ids and ids above the
            // largest case all reach no branch. The buffer is only read inside a matching branch.
            // For example, GetMsg(0, anything) returns null without looking at the bytes at all. A
            // known id, by contrast, always hands the bytes to that type's parser.
            case 1:
                // Every branch follows the same pattern: parse with the type's Parser, store the
                // result in obj, then break. A new id needs its own case with a break, because C#
                // does not allow falling through from one non-empty case into the next.
                obj = CSAuth.Parser.ParseFrom(buffer);
                break;
            case 2:
                // Ids 1 and 2 give two different types. A caller that pattern-matches with "obj is
                // SCAuth a" gets false both for a CSAuth and for a null result, because a null
                // reference never matches a type pattern in C#. That single check therefore also
                // covers unknown ids.
                obj = SCAuth.Parser.ParseFrom(buffer);
                break;
            case 3:
                // The CS-prefixed type with the same base name as this one is decoded at id 34,
                // not next to it. Ids with related type names are not always adjacent, so the id
                // for a type has to be looked up in this switch and cannot be worked out from a
                // neighbouring number.
                obj = SCSnapshotData.Parser.ParseFrom(buffer);
                break;
            case 4:
                obj = SCTableInfo.Parser.ParseFrom(buffer);
                break;
            case 5:
                obj = SCTimeStageInfo.Parser.ParseFrom(buffer);
                break;
            case 6:
                obj = SCAllowUseSkillNotice.Parser.ParseFrom(buffer);
                break;
            case 7:
                obj = SCRoleBuffInfo.Parser.ParseFrom(buffer);
                break;
            case 8:
                // Ids 8 and 9 sit side by side and decode a request type and its matching response
                // type. Many later pairs follow the same odd-then-even or even-then-odd layout,
                // but not all of them.
                obj = CSUseSkillRequest.Parser.ParseFrom(buffer);
                break;
            case 9:
                obj = SCUseSkillResponse.Parser.ParseFrom(buffer);
                break;
            case 10:
                obj = SCRoleSkillEffectInfo.Parser.ParseFrom(buffer);
                break;
            case 11:
                obj = SCGameOver.Parser.ParseFrom(buffer);
                break;
            case 12:
                obj = SCSelectRoleNotice.Parser.ParseFrom(buffer);
                break;
            case 13:
                obj = CSSelectRoleRequest.Parser.ParseFrom(buffer);
                break;
            case 14:
                obj = SCSelectRoleResponse.Parser.ParseFrom(buffer);
                break;
            case 15:
                obj = CSVoteRequest.Parser.ParseFrom(buffer);
                break;
            case 16:
                obj = SCVoteResultNotice.Parser.ParseFrom(buffer);
                break;
            case 17:
                obj = SCPhaseInfo.Parser.ParseFrom(buffer);
                break;
            case 18:
                obj = SCSpeakNotice.Parser.ParseFrom(buffer);
                break;
            case 19:
                // Ids 19 and 20 are one heartbeat pair. Ids 10041 and 10042 decode two other,
                // separately named heartbeat types. A handler written for CSHeartbeat will not
                // match objects decoded from 10041.
                obj = CSHeartbeat.Parser.ParseFrom(buffer);
                break;
            case 20:
                obj = SCHeartbeat.Parser.ParseFrom(buffer);
                break;
            case 21:
                obj = SCLastWordNotice.Parser.ParseFrom(buffer);
                break;
            case 22:
                // The type names at ids 22 and 23 end in "SHow" with that exact capitalisation. C#
                // type names are case sensitive, so a caller's cast or type pattern has to use
                // this spelling exactly.
                obj = CSSkillSelectTargetSHow.Parser.ParseFrom(buffer);
                break;
            case 23:
                obj = SCSkillSelectTargetSHow.Parser.ParseFrom(buffer);
                break;
            // Ids 24 and 25 are not listed. Bytes arriving with either id fall through to the null
            // result.
            case 26:
                // SCRoleDeathNotice is decoded here, and SCRoleDeathNoticeList at id 74 is a
                // separate type. A caller checking only for one of them will not see objects of
                // the other.
                obj = SCRoleDeathNotice.Parser.ParseFrom(buffer);
                break;
            case 27:
                obj = SCPhaseEndTimeModifyNotice.Parser.ParseFrom(buffer);
                break;
            case 28:
                // Id 28 decodes SCVotableSeatIDs. Id 82 decodes a different type,
                // SCTrialVotableSeatIDs. Each vote-related message in the 83 to 86 block also has
                // its own type, separate from the ones at 15, 16, 31 and 38.
                obj = SCVotableSeatIDs.Parser.ParseFrom(buffer);
                break;
            case 29:
                obj = SCRoleInfo.Parser.ParseFrom(buffer);
                break;
            case 30:
                obj = CSEndOfSpeech.Parser.ParseFrom(buffer);
                break;
            case 31:
                obj = CSAbandonVote.Parser.ParseFrom(buffer);
                break;
            case 32:
                obj = SCPhaseStrDictionaryInfo.Parser.ParseFrom(buffer);
                break;
            // Id 33 is not listed and returns null.
            case 34:
                // CSSnapshotData at 34 is the CS-prefixed counterpart of SCSnapshotData at id 3.
                // This is an example of related types having ids far apart.
                obj = CSSnapshotData.Parser.ParseFrom(buffer);
                break;
            case 35:
                // SCEndOfSpeech at 35 pairs by name with CSEndOfSpeech at id 30, which is again
                // not an adjacent number.
                obj = SCEndOfSpeech.Parser.ParseFrom(buffer);
                break;
            case 36:
                // SCSpeechChannel here and SCSpeechChannelCocos at id 76 are two distinct types on
                // two ids. Whichever type the caller matches decides which of the two ids it
                // handles.
                obj = SCSpeechChannel.Parser.ParseFrom(buffer);
                break;
            case 37:
                obj = SCStrDictionaryHintInfo.Parser.ParseFrom(buffer);
                break;
            case 38:
                obj = SCVoteTicketTypeShow.Parser.ParseFrom(buffer);
                break;
            case 39:
                obj = SCPhaseEndInfo.Parser.ParseFrom(buffer);
                break;
            case 40:
                obj = CSBattleRecord.Parser.ParseFrom(buffer);
                break;
            case 41:
                obj = SCBattleRecord.Parser.ParseFrom(buffer);
                break;
            case 42:
                obj = SCDrawRoleInfo.Parser.ParseFrom(buffer);
                break;
            case 43:
                obj = CSSendBarrage2RoomReq.Parser.ParseFrom(buffer);
                break;
            case 44:
                obj = SCSendBarrage2RoomResp.Parser.ParseFrom(buffer);
                break;
            case 45:
                obj = CSGiveUpSkillRequest.Parser.ParseFrom(buffer);
                break;
            case 46:
                obj = SCGiveUpSkillResponse.Parser.ParseFrom(buffer);
                break;
            case 47:
                obj = CSPoliceSelectSpeakOrder.Parser.ParseFrom(buffer);
                break;
            case 48:
                obj = SCPoliceSelectSpeakOrder.Parser.ParseFrom(buffer);
                break;
            case 49:
                obj = SCNotifyPoliceInfo.Parser.ParseFrom(buffer);
                break;
            case 50:
                obj = CSPoliceWaterBreak.Parser.ParseFrom(buffer);
                break;
            case 51:
                obj = SCPoliceWaterBreak.Parser.ParseFrom(buffer);
                break;
            case 52:
                obj = SCPolicePKInfo.Parser.ParseFrom(buffer);
                break;
            case 53:
                obj = CSSuperiorPolice.Parser.ParseFrom(buffer);
                break;
            case 54:
                obj = SCSuperiorPolice.Parser.ParseFrom(buffer);
                break;
            case 55:
                obj = SCPublishPoliceInfo.Parser.ParseFrom(buffer);
                break;
            case 56:
                obj = SCBadgeLossInfo.Parser.ParseFrom(buffer);
                break;
            case 57:
                obj = CSTurnOverPolice.Parser.ParseFrom(buffer);
                break;
            case 58:
                obj = SCTurnOverPolice.Parser.ParseFrom(buffer);
                break;
            case 59:
                obj = CSCompelPolice.Parser.ParseFrom(buffer);
                break;
            case 60:
                obj = SCCompelPolice.Parser.ParseFrom(buffer);
                break;
            case 61:
                obj = SCUserLineNtf.Parser.ParseFrom(buffer);
                break;
            case 62:
                // Ids 62 and 63 decode the council info pair. Id 992 decodes SCCouncilInfoUpdate,
                // which is a third, separate type, so it must be matched on its own.
                obj = CSCouncilInfo.Parser.ParseFrom(buffer);
                break;
            case 63:
                obj = SCCouncilInfo.Parser.ParseFrom(buffer);
                break;
            case 64:
                obj = CSRoomComplaintReq.Parser.ParseFrom(buffer);
                break;
            case 65:
                obj = SCRoomComplaintResp.Parser.ParseFrom(buffer);
                break;
            case 66:
                obj = CSRoomToExamineComplaintReq.Parser.ParseFrom(buffer);
                break;
            case 67:
                obj = SCRoomToExamineComplaintResp.Parser.ParseFrom(buffer);
                break;
            // Id 68 is not listed and returns null.
            case 69:
                // CSIncrTimeRequest and SCIncrTimeResponse at 69 and 70 are not the same types as
                // SCIncrSpeakTimeResponse at id 104.
                obj = CSIncrTimeRequest.Parser.ParseFrom(buffer);
                break;
            case 70:
                obj = SCIncrTimeResponse.Parser.ParseFrom(buffer);
                break;
            case 71:
                obj = SCTableRoleInfoToWolf.Parser.ParseFrom(buffer);
                break;
            case 72:
                obj = CSSpeakStartReq.Parser.ParseFrom(buffer);
                break;
            case 73:
                obj = SCSpeakStartResp.Parser.ParseFrom(buffer);
                break;
            case 74:
                obj = SCRoleDeathNoticeList.Parser.ParseFrom(buffer);
                break;
            case 75:
                obj = SCRankLevelUp.Parser.ParseFrom(buffer);
                break;
            case 76:
                obj = SCSpeechChannelCocos.Parser.ParseFrom(buffer);
                break;
            case 77:
                obj = CSClickSpeakReq.Parser.ParseFrom(buffer);
                break;
            case 78:
                obj = SCClickSpeakResp.Parser.ParseFrom(buffer);
                break;
            case 79:
                obj = CSSetSpeakTypeReq.Parser.ParseFrom(buffer);
                break;
            case 80:
                obj = SCSetSpeakTypeResp.Parser.ParseFrom(buffer);
                break;
            case 81:
                obj = SCSeasonReward.Parser.ParseFrom(buffer);
                break;
            case 82:
                // Ids 82 to 86 form a block of trial-vote types. Each one is a separate type from
                // its non-trial namesake lower in the switch.
                obj = SCTrialVotableSeatIDs.Parser.ParseFrom(buffer);
                break;
            case 83:
                obj = CSTrialVoteRequest.Parser.ParseFrom(buffer);
                break;
            case 84:
                obj = CSTrialAbandonVote.Parser.ParseFrom(buffer);
                break;
            case 85:
                obj = SCTrialVoteResultNotice.Parser.ParseFrom(buffer);
                break;
            case 86:
                obj = SCTrialVoteTicketTypeShow.Parser.ParseFrom(buffer);
                break;
            case 87:
                // Ids 87 and 88 decode the animation request and response pair. Like every branch,
                // a valid parse returns the message even when all of its fields are at their
                // defaults.
                obj = CSPlayerAnim.Parser.ParseFrom(buffer);
                break;
            case 88:
                obj = SCPlayerAnim.Parser.ParseFrom(buffer);
                break;
            case 89:
                obj = CSContestComplaintReq.Parser.ParseFrom(buffer);
                break;
            case 90:
                obj = SCContestComplaintResp.Parser.ParseFrom(buffer);
                break;
            case 91:
                obj = CSNominateReq.Parser.ParseFrom(buffer);
                break;
            case 92:
                obj = SCNominateResp.Parser.ParseFrom(buffer);
                break;
            case 93:
                obj = SCNotifyFreeSpeech.Parser.ParseFrom(buffer);
                break;
            case 94:
                obj = SCEndFreeSpeech.Parser.ParseFrom(buffer);
                break;
            case 95:
                obj = SCNotifyMessage.Parser.ParseFrom(buffer);
                break;
            case 96:
                obj = CSPrivateChat.Parser.ParseFrom(buffer);
                break;
            case 97:
                obj = SCPrivateChat.Parser.ParseFrom(buffer);
                break;
            case 98:
                obj = CSRemoveChatRedPoint.Parser.ParseFrom(buffer);
                break;
            case 99:
                obj = SCRemoveChatRedPoint.Parser.ParseFrom(buffer);
                break;
            case 100:
                obj = SCTableGoodRoleNoSelect.Parser.ParseFrom(buffer);
                break;
            case 101:
                obj = SCHandingResultShow.Parser.ParseFrom(buffer);
                break;
            case 102:
                // Ids 102 and 103 decode CSWWUserOutGame and SCWWUserOutGame. The WW prefix is
                // part of the type name and is kept as written.
                obj = CSWWUserOutGame.Parser.ParseFrom(buffer);
                break;
            case 103:
                obj = SCWWUserOutGame.Parser.ParseFrom(buffer);
                break;
            case 104:
                obj = SCIncrSpeakTimeResponse.Parser.ParseFrom(buffer);
                break;
            case 105:
                obj = SCRoleInviteResponse.Parser.ParseFrom(buffer);
                // Id 105 is the last case of the low block. The next case is 501.
                break;
            // The ids jump from 105 to 501 here. Every number in between returns null.
            case 501:
                // After 501 the next listed ids are 503 and 504, then 506. This leaves 502 and 505
                // unlisted, and both return null.
                obj = SCRoleNotify.Parser.ParseFrom(buffer);
                break;
            case 503:
                obj = SCXunfeiInfo.Parser.ParseFrom(buffer);
                break;
            case 504:
                obj = CSVoiceRecognize.Parser.ParseFrom(buffer);
                break;
            case 506:
                obj = CSOnBackGround.Parser.ParseFrom(buffer);
                break;
            case 507:
                obj = SCGamePopUp.Parser.ParseFrom(buffer);
                break;
            case 508:
                obj = SCGameNotifyMsg.Parser.ParseFrom(buffer);
                break;
            case 901:
                // Ids 901 to 903 come next, and 904 through 982 are all unlisted and return null.
                obj = CSQuitRoom2LobbyRequest.Parser.ParseFrom(buffer);
                break;
            case 902:
                obj = SCQuitRoom2LobbyResponse.Parser.ParseFrom(buffer);
                break;
            case 903:
                obj = CSClientSettingsRequest.Parser.ParseFrom(buffer);
                break;
            case 983:
                obj = CSWWReportOpenVoice.Parser.ParseFrom(buffer);
                break;
            case 984:
                // From 984 to 989 the two result types (984 and 985) come first, followed by the
                // quick-game-over request and response (986 and 987) and the restart request and
                // response (988 and 989). Each request, response and result has its own id.
                obj = SCQuickGameOverResult.Parser.ParseFrom(buffer);
                break;

            case 985:
                obj = SCRestartGameResult.Parser.ParseFrom(buffer);
                break;
            case 986:
                obj = CSQuickGameOverRequest.Parser.ParseFrom(buffer);
                break;

            case 987:
                obj = SCQuickGameOverResponse.Parser.ParseFrom(buffer);
                break;
            case 988:
                obj = CSRestartGameRequest.Parser.ParseFrom(buffer);
                break;

            case 989:
                obj = SCRestartGameResponse.Parser.ParseFrom(buffer);
                break;
            case 990:
                obj = CSWWReportVoice.Parser.ParseFrom(buffer);
                break;
            case 991:
                obj = SCWWAvatarUpdate.Parser.ParseFrom(buffer);
                break;
            case 992:
                obj = SCCouncilInfoUpdate.Parser.ParseFrom(buffer);
                break;
            case 993:
                obj = SCWWFeedBackEffectID.Parser.ParseFrom(buffer);
                break;
            case 994:
                obj = SCGameDestroy.Parser.ParseFrom(buffer);
                break;
            case 995:
                obj = SCPermanentRedTip.Parser.ParseFrom(buffer);
                break;
            case 996:
                obj = SCNoticeStage.Parser.ParseFrom(buffer);
                break;
            case 997:
                obj = SCToast.Parser.ParseFrom(buffer);
                break;
            case 998:
                obj = CSOnlineRequest.Parser.ParseFrom(buffer);
                break;
            case 999:
                obj = CSRoomStartGame.Parser.ParseFrom(buffer);
                break;
            case 1001:
                // Id 1000 and everything from 1003 through 5000 are unlisted. Only 1001 and 1002
                // are decoded in this range.
                obj = SCNtfNewBarrage.Parser.ParseFrom(buffer);
                break;
            case 1002:
                obj = SCBroadcastQuitRoom2Lobby.Parser.ParseFrom(buffer);
                break;
            case 5001:
                // Ids 5001 and 5002 start the 5000s block, which runs without gaps up to 5042.
                obj = CSPlatformLogin.Parser.ParseFrom(buffer);
                break;
            case 5002:
                obj = SCPlatformLogin.Parser.ParseFrom(buffer);
                break;
            case 5003:
                obj = SCRoomOwnerChange.Parser.ParseFrom(buffer);
                break;
            case 5004:
                // SCSitDown at 5004 and CSSitDown at 5010 are different types on different ids,
                // even though their names share the same base.
                obj = SCSitDown.Parser.ParseFrom(buffer);
                break;
            case 5005:
                obj = SCStandUp.Parser.ParseFrom(buffer);
                break;
            case 5006:
                obj = SCStateChange.Parser.ParseFrom(buffer);
                break;
            case 5007:
                obj = SCReady.Parser.ParseFrom(buffer);
                break;
            case 5008:
                obj = SCUnReady.Parser.ParseFrom(buffer);
                break;
            case 5009:
                obj = SCStartGame.Parser.ParseFrom(buffer);
                break;
            // This is the first of six ids whose types are reused by 5031 to 5036. Changing the
            // type for one id here does not change it for its twin.
            case 5010:
                obj = CSSitDown.Parser.ParseFrom(buffer);
                break;
            case 5011:
                obj = CSStandUp.Parser.ParseFrom(buffer);
                break;
            case 5012:
                obj = CSReady.Parser.ParseFrom(buffer);
                break;
            case 5013:
                obj = CSUnReady.Parser.ParseFrom(buffer);
                break;
            case 5014:
                obj = CSStartGame.Parser.ParseFrom(buffer);
                break;
            case 5015:
                obj = CSOnConnect.Parser.ParseFrom(buffer);
                break;
            case 5016:
                obj = SCOnConnect.Parser.ParseFrom(buffer);
                break;
            case 5017:
                obj = CSMeteRoom.Parser.ParseFrom(buffer);
                break;
            case 5018:
                obj = SCMeteRoom.Parser.ParseFrom(buffer);
                break;
            case 5019:
                obj = CSVoiceStatus.Parser.ParseFrom(buffer);
                break;
            case 5020:
                obj = SCVoiceStatus.Parser.ParseFrom(buffer);
                break;
            case 5021:
                obj = SCOnNewGame.Parser.ParseFrom(buffer);

                break;
            case 5022:
                // CStToStandUp and SCtToStandUp, at 5022 and 5023, are types distinct from
                // CSStandUp at 5011 and SCStandUp at 5005. The lowercase t is part of each name
                // and a type match has to use it.
                obj = CStToStandUp.Parser.ParseFrom(buffer);
                break;
            case 5023:
                obj = SCtToStandUp.Parser.ParseFrom(buffer);

                break;
            case 5024:
                obj = SCAudienceCount.Parser.ParseFrom(buffer);
                break;
            case 5025:
                obj = CSAudienceList.Parser.ParseFrom(buffer);
                break;
            case 5026:
                obj = SCAudienceList.Parser.ParseFrom(buffer);
                break;
            case 5027:
                obj = CSCreateRoom.Parser.ParseFrom(buffer);
                break;
            case 5028:
                obj = SCCreateRoom.Parser.ParseFrom(buffer);
                break;
            case 5029:
                obj = SCGameTypeChange.Parser.ParseFrom(buffer);
                break;
            case 5030:
                // CSMeteRoomV2 at 5030 is a separate type from CSMeteRoom at 5017. Both ids stay
                // decodable, so a caller may receive either one.
                obj = CSMeteRoomV2.Parser.ParseFrom(buffer);
                break;
            // Ids 5031 to 5036 decode into the same six types as ids 5010 to 5015, in the same
            // order. For example, both 5010 and 5031 give a CSSitDown. The returned type alone
            // cannot tell these ids apart, so a caller that must react to one of them differently
            // has to keep the id it passed in.
            case 5031:
                obj = CSSitDown.Parser.ParseFrom(buffer);
                break;
            case 5032:
                obj = CSStandUp.Parser.ParseFrom(buffer);
                break;
            case 5033:
                obj = CSReady.Parser.ParseFrom(buffer);
                break;
            case 5034:
                obj = CSUnReady.Parser.ParseFrom(buffer);
                break;
            case 5035:
                obj = CSStartGame.Parser.ParseFrom(buffer);
                break;
            case 5036:
                obj = CSOnConnect.Parser.ParseFrom(buffer);
                break;
            case 5037:
                // Ids 5037 to 5040 decode two request and response pairs, and 5041 and 5042
                // follow. Ids 5043 to 5049 are unlisted and return null.
                obj = CSFetchTaskData.Parser.ParseFrom(buffer);
                break;
            case 5038:
                obj = SCFetchTaskData.Parser.ParseFrom(buffer);
                break;
            case 5039:
                obj = CSTakeTaskReward.Parser.ParseFrom(buffer);
                break;
            case 5040:
                obj = SCTakeTaskReward.Parser.ParseFrom(buffer);
                break;
            case 5041:
                // SCErrorCode is decoded and returned like any other message. This method does not
                // throw or react differently when it is received, so any reaction is up to the
                // caller.
                obj = SCErrorCode.Parser.ParseFrom(buffer);
                break;
            case 5042:
                obj = SCServerBroad.Parser.ParseFrom(buffer);
                break;
            case 5050:
                // Id 5050 is followed by 5051 to 5055. After that, 5056 through 5063 are unlisted.
                obj = SCGameOverBatchUpdateScore.Parser.ParseFrom(buffer);
                break;
            case 5051:
                obj = CSDreamSpiritUseSkillRequest.Parser.ParseFrom(buffer);
                break;
            case 5052:
                obj = CSBattleRecordInfoRequest.Parser.ParseFrom(buffer);
                break;
            case 5053:
                obj = SCBattleRecordInfoResponse.Parser.ParseFrom(buffer);
                break;
            case 5054:
                obj = CSBattleRecordById.Parser.ParseFrom(buffer);
                break;
            case 5055:
                obj = SCBattleRecordById.Parser.ParseFrom(buffer);
                break;
            case 5064:
                // Ids 5064 and 5065 form a pair. Id 5066 is unlisted and returns null, and 5067 to
                // 5070 follow it.
                obj = CSPlatformBuyCreditScoreReq.Parser.ParseFrom(buffer);
                break;
            case 5065:
                obj = SCPlatformBuyCreditScoreResp.Parser.ParseFrom(buffer);
                break;
            case 5067:
                obj = SCShowGoodEffect.Parser.ParseFrom(buffer);
                break;
            case 5068:
                obj = SCShowEmojiEffect.Parser.ParseFrom(buffer);
                break;
            case 5069:
                obj = CSKickRequest.Parser.ParseFrom(buffer);
                break;
            case 5070:
                obj = SCKickResponse.Parser.ParseFrom(buffer);
                break;
            case 5100:
                // Ids 5071 to 5099 are unlisted, and this short block covers 5100 to 5103.
                obj = SCTWEnterRoomRet.Parser.ParseFrom(buffer);
                break;
            case 5101:
                obj = SCWWRoomInvitation.Parser.ParseFrom(buffer);
                break;
            case 5102:
                obj = SCWWRoomQuickMatch.Parser.ParseFrom(buffer);
                break;
            case 5103:
                obj = SCWWUserCjBtn.Parser.ParseFrom(buffer);
                break;
            case 5901:
                // The next block starts at 5901. Everything from 5104 through 5900 returns null.
                obj = SCKickNotify.Parser.ParseFrom(buffer);
                break;
            case 5902:
                obj = SCPermanentRoomScore.Parser.ParseFrom(buffer);
                break;
            case 5903:
                obj = SCInsufficientCreditScore.Parser.ParseFrom(buffer);
                break;
            case 5904:
                obj = SCCDTime.Parser.ParseFrom(buffer);
                break;
            case 5905:
                obj = SCGameEndShowPackage.Parser.ParseFrom(buffer);
                break;
            case 5906:
                obj = SCWWDiamondExCoinID.Parser.ParseFrom(buffer);
                break;
            case 5907:
                obj = SCWWShowActivityBtn.Parser.ParseFrom(buffer);
                break;
            case 5908:
                obj = SCWWCoinChangeID.Parser.ParseFrom(buffer);
                break;
            case 5909:
                obj = SCWWChangeServer.Parser.ParseFrom(buffer);
                break;
            case 5910:
                obj = SCWWPutOnDressID.Parser.ParseFrom(buffer);
                break;
            case 5911:
                obj = SCWWAchievementResult.Parser.ParseFrom(buffer);
                break;
            case 5912:
                obj = SCWWGradingUpdate.Parser.ParseFrom(buffer);
                break;
            case 5913:
                obj = SCTWOnlineID.Parser.ParseFrom(buffer);
                break;
            case 5914:
                obj = SCWWRefreshTaskId.Parser.ParseFrom(buffer);
                break;
            case 5915:
                // CSTWLeave is a CS-prefixed type in the middle of a run of SC-prefixed ones. The
                // prefix does not follow from where an id sits in the list.
                obj = CSTWLeave.Parser.ParseFrom(buffer);
                break;
            case 5916:
                obj = SCWWSitDownRet.Parser.ParseFrom(buffer);
                break;
            case 5917:
                obj = SCWWBossInfoID.Parser.ParseFrom(buffer);
                break;
            case 5918:
                obj = CSWWJumpToRoom.Parser.ParseFrom(buffer);
                break;
            case 5919:
                obj = SCWWUserPlayRoleInfo.Parser.ParseFrom(buffer);
                break;
            case 5920:
                obj = SCGetChestSkill.Parser.ParseFrom(buffer);
                break;
            case 5921:
                obj = SCMuteUser.Parser.ParseFrom(buffer);
                break;
            case 5922:
                obj = SCHeadIconMiniText.Parser.ParseFrom(buffer);
                break;
            // Id 8000 sits between 5922 and 6001 in the list. The order of case labels has no
            // effect on which branch runs, because a switch on an int matches by value. New ids
            // can go anywhere, but the same id twice in one switch will not compile.
            case 8000:
                // This is decoded as binary protobuf like every other id, whatever its name
                // suggests. Any further decoding of its contents is left to whoever receives the
                // object.
                obj = SCJsonMessage.Parser.ParseFrom(buffer);
                break;
            case 6001:
                // Ids 6001 and 6002 come after case 8000 in the list but are matched by value all
                // the same. Ids 5923 to 5999, 6003 to 7999 and 8001 upward have no case.
                obj = CSPlatformVersion.Parser.ParseFrom(buffer);
                break;
            case 6002:
                obj = SCPlatformVersion.Parser.ParseFrom(buffer);
                break;
            case 10041:
                obj = CSPlatformHeartbeatRequest.Parser.ParseFrom(buffer);
                break;
            case 10042:
                obj = SCPlatformHeartbeatResponse.Parser.ParseFrom(buffer);
                break;
            case 10104:
                // Ids 10104 to 10107 decode four separately named types that share the
                // WWBossCreateDesk stem, and each one must be matched on its own.
                obj = CSWWBossCreateDeskID.Parser.ParseFrom(buffer);
                break;
            case 10105:
                obj = SCWWBossCreateDeskID.Parser.ParseFrom(buffer);
                break;
            case 10106:
                obj = SCWWBossCreateDeskIDRet.Parser.ParseFrom(buffer);
                break;
            case 10107:
                obj = SCWWBossCreateDeskReward.Parser.ParseFrom(buffer);
                break;
            case 10125:
                // Ids 10125 to 10128 form two request and response pairs. The BCD part of the
                // names is used here as written.
                obj = CSWWBCDGetInterruptRewardTxt.Parser.ParseFrom(buffer);
                break;
            case 10126:
                obj = SCWWBCDGetInterruptRewardTxt.Parser.ParseFrom(buffer);
                break;
            case 10127:
                obj = CSWWBCDInterruptReward.Parser.ParseFrom(buffer);
                break;
            case 10128:
                obj = SCWWBCDInterruptReward.Parser.ParseFrom(buffer);
                break;
            case 10177:
                // Id 10177 stands alone, and the ids between it and 30000 are unlisted.
                obj = SCWWBeLikedResult.Parser.ParseFrom(buffer);
                break;
            case 30000:
                // Ids 30000 to 30006 decode the audio-team messages and one room-info change.
                // Destroy has both a CS type and an SC type, at 30004 and 30005.
                obj = CSWWRoomAudioTeamInvite.Parser.ParseFrom(buffer);
                break;
            case 30001:
                obj = SCWWRoomAudioTeamInvite.Parser.ParseFrom(buffer);
                break;
            case 30002:
                obj = CSWWRoomAudioTeamInviteAnswer.Parser.ParseFrom(buffer);
                break;
            case 30003:
                obj = SCWWRoomAudioTeamStatus.Parser.ParseFrom(buffer);
                break;
            case 30004:
                obj = CSWWRoomAudioTeamDestroy.Parser.ParseFrom(buffer);
                break;
            case 30005:
                obj = SCWWRoomAudioTeamDestroy.Parser.ParseFrom(buffer);
                break;
            case 30006:
                obj = SCWWRoomInfoChange.Parser.ParseFrom(buffer);
                break;
            case 40000:
                // Ids 40000 to 40017 run without gaps. Only 40002 to 40003 and 40010 to 40011 are
                // pairs by name, and the other types stand alone.
                obj = SCWWRoomChatInfo.Parser.ParseFrom(buffer);
                break;
            case 40001:
                obj = SCWWMateInfo.Parser.ParseFrom(buffer);
                break;
            case 40002:
                obj = CSWWReturnChatroom.Parser.ParseFrom(buffer);
                break;
            case 40003:
                obj = SCWWReturnChatroom.Parser.ParseFrom(buffer);
                break;
            case 40004:
                obj = SCWWRouteTo.Parser.ParseFrom(buffer);
                break;
            case 40005:
                obj = SCWWContestMateInfo.Parser.ParseFrom(buffer);
                break;
            case 40006:
                obj = SCWWContestMateStart.Parser.ParseFrom(buffer);
                break;
            case 40007:
                obj = SCWWChampionships.Parser.ParseFrom(buffer);
                break;
            case 40008:
                obj = SCWWMatchRoomChatInfo.Parser.ParseFrom(buffer);
                break;
            case 40009:
                obj = SCWWCSPromoted.Parser.ParseFrom(buffer);
                break;
            case 40010:
                obj = CSWWCancelMate.Parser.ParseFrom(buffer);
                break;
            case 40011:
                obj = SCWWCancelMateRet.Parser.ParseFrom(buffer);
                break;
            case 40012:
                obj = CSWWCSContiune.Parser.ParseFrom(buffer);
                break;
            case 40013:
                obj = SCWWFightStarUpdate.Parser.ParseFrom(buffer);
                break;
            case 40014:
                obj = SCWWChatroomWxCodeInfo.Parser.ParseFrom(buffer);
                break;
            case 40015:
                obj = SCPopupTips.Parser.ParseFrom(buffer);
                break;
            case 40016:
                obj = SCNewSeasonPopWindow.Parser.ParseFrom(buffer);
                break;
            case 40017:
                obj = SCWWMatchRuleInfo.Parser.ParseFrom(buffer);
                break;
            case 50000:
                // Id 50000 is followed by 50100 and 50101. The ids in between return null.
                obj = SCWWClientVersionUpdate.Parser.ParseFrom(buffer);
                break;
            case 50100:
                obj = SCGameShare.Parser.ParseFrom(buffer);
                break;
            case 50101:
                obj = SCGameShareInfo.Parser.ParseFrom(buffer);
                break;
            case 50200:
                obj = SCRoomAiButtonShow.Parser.ParseFrom(buffer);
                break;
            case 50202:
                obj = SCWWRatingPassportRedDot.Parser.ParseFrom(buffer);
                break;
            case 50210:
                // Id 50210 is the largest id with a case. Every larger int, and 50201 and 50203 to
                // 50209 below it, leaves obj null.
                obj = SCGameOpenMic.Parser.ParseFrom(buffer);
                break;
        }
        // Ids with no case leave obj null, so callers must handle null for any id not listed. This
        // includes the gaps inside the ranges, such as 24, 25, 33, 68, 500 and 502.
        return obj;
    }
}
