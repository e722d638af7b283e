/// <summary>
///  网络协议id池.
/// </summary>
public class MsgPool
{
    /// <summary>
    /// 根据id获取对应协议
    /// </summary>
    public static object GetMsg(int id, byte[] buffer)
    {

        // Stays null unless a case below matches. There is no default branch, so any unlisted id
        // (for example 1, 8 or 13) falls through the switch and the method returns null instead of
        // throwing. Callers have to test for null before using the result.
        object msg = null;
        // Each case maps the numeric id to one concrete message type and hands the whole buffer to
        // that type's static Parser. The result comes back typed as object, so the caller recovers
        // the type with a cast or pattern match; for example, GetMsg(2, bytes) yields an SCAuth.
        // Nothing is cached or stored between calls, and the method touches no shared state, so
        // every call builds a new instance from the bytes it is given.
        switch (id)
        {
			// The id alone decides the type; nothing here checks the bytes for a type tag. If the
			// sender and this table disagree on an id, the wrong parser runs. A protobuf parser
			// can often read another message's bytes without error, filling fields from the wrong
			// message instead of failing, so an id mismatch may show up only as odd values later.
			case 2:
        		msg = SCAuth.Parser.ParseFrom(buffer);
        		break;
			// ParseFrom is not wrapped in any try/catch here. Bytes that are not a valid encoding
			// of the chosen type raise an exception that leaves GetMsg; only unknown ids are
			// turned into null, not bad payloads.
			case 3:
        		msg = SCSnapshotData.Parser.ParseFrom(buffer);
        		break;
			case 4:
        		msg = SCTableInfo.Parser.ParseFrom(buffer);
        		break;
			case 5:
        		msg = SCTimeStageInfo.Parser.ParseFrom(buffer);
        		break;
			case 6:
        		msg = SCAllowUseSkillNotice.Parser.ParseFrom(buffer);
        		break;
			case 7:
        		msg = SCRoleBuffInfo.Parser.ParseFrom(buffer);
        		break;
			// Ids are not contiguous. 8 falls between the cases for 7 and 9 but has no case of its
			// own, so GetMsg(8, bytes) returns null like any other unlisted id.
			case 9:
        		msg = SCUseSkillResponse.Parser.ParseFrom(buffer);
        		break;
			case 10:
        		msg = SCRoleSkillEffectInfo.Parser.ParseFrom(buffer);
        		break;
			case 11:
        		msg = SCGameOver.Parser.ParseFrom(buffer);
        		break;
			case 12:
        		msg = SCSelectRoleNotice.Parser.ParseFrom(buffer);
        		break;
			case 14:
        		msg = SCSelectRoleResponse.Parser.ParseFrom(buffer);
        		break;
			case 16:
        		msg = SCVoteResultNotice.Parser.ParseFrom(buffer);
        		break;
			case 17:
        		msg = SCPhaseInfo.Parser.ParseFrom(buffer);
        		break;
			case 18:
        		msg = SCSpeakNotice.Parser.ParseFrom(buffer);
        		break;
			// A zero-length buffer is valid protobuf input and parses to a message with every
			// field at its default value. An empty payload under a listed id such as 20 therefore
			// gives a non-null object, not null.
			case 20:
        		msg = SCHeartbeat.Parser.ParseFrom(buffer);
        		break;
			case 21:
        		msg = SCLastWordNotice.Parser.ParseFrom(buffer);
        		break;
			case 23:
        		msg = SCSkillSelectTargetSHow.Parser.ParseFrom(buffer);
        		break;
			// Similar types still have separate ids: 26 parses SCRoleDeathNotice and 74 parses
			// SCRoleDeathNoticeList. Passing the neighbouring id runs the other parser on the same
			// bytes, which falls under the mismatch case noted at the top of the switch.
			case 26:
        		msg = SCRoleDeathNotice.Parser.ParseFrom(buffer);
        		break;
			case 27:
        		msg = SCPhaseEndTimeModifyNotice.Parser.ParseFrom(buffer);
        		break;
			case 28:
        		msg = SCVotableSeatIDs.Parser.ParseFrom(buffer);
        		break;
			case 29:
        		msg = SCRoleInfo.Parser.ParseFrom(buffer);
        		break;
			case 32:
        		msg = SCPhaseStrDictionaryInfo.Parser.ParseFrom(buffer);
        		break;
			case 35:
        		msg = SCEndOfSpeech.Parser.ParseFrom(buffer);
        		break;
			case 36:
        		msg = SCSpeechChannel.Parser.ParseFrom(buffer);
        		break;
			case 37:
        		msg = SCStrDictionaryHintInfo.Parser.ParseFrom(buffer);
        		break;
			case 38:
        		msg = SCVoteTicketTypeShow.Parser.ParseFrom(buffer);
        		break;
			case 39:
        		msg = SCPhaseEndInfo.Parser.ParseFrom(buffer);
        		break;
			case 41:
        		msg = SCBattleRecord.Parser.ParseFrom(buffer);
        		break;
			case 42:
        		msg = SCDrawRoleInfo.Parser.ParseFrom(buffer);
        		break;
			case 44:
        		msg = SCSendBarrage2RoomResp.Parser.ParseFrom(buffer);
        		break;
			case 46:
        		msg = SCGiveUpSkillResponse.Parser.ParseFrom(buffer);
        		break;
			case 48:
        		msg = SCPoliceSelectSpeakOrder.Parser.ParseFrom(buffer);
        		break;
			case 49:
        		msg = SCNotifyPoliceInfo.Parser.ParseFrom(buffer);
        		break;
			case 51:
        		msg = SCPoliceWaterBreak.Parser.ParseFrom(buffer);
        		break;
			case 52:
        		msg = SCPolicePKInfo.Parser.ParseFrom(buffer);
        		break;
			// The buffer is parsed whole and is not trimmed or length-checked here. The caller
			// must hand over exactly this message's bytes: extra trailing bytes are read as
			// further fields of the same message or make parsing fail, and a cut-off buffer makes
			// ParseFrom throw.
			case 54:
        		msg = SCSuperiorPolice.Parser.ParseFrom(buffer);
        		break;
			case 55:
        		msg = SCPublishPoliceInfo.Parser.ParseFrom(buffer);
        		break;
			case 56:
        		msg = SCBadgeLossInfo.Parser.ParseFrom(buffer);
        		break;
			case 58:
        		msg = SCTurnOverPolice.Parser.ParseFrom(buffer);
        		break;
			case 60:
        		msg = SCCompelPolice.Parser.ParseFrom(buffer);
        		break;
			case 61:
        		msg = SCUserLineNtf.Parser.ParseFrom(buffer);
        		break;
			case 63:
        		msg = SCCouncilInfo.Parser.ParseFrom(buffer);
        		break;
			case 65:
        		msg = SCRoomComplaintResp.Parser.ParseFrom(buffer);
        		break;
			case 67:
        		msg = SCRoomToExamineComplaintResp.Parser.ParseFrom(buffer);
        		break;
			case 70:
        		msg = SCIncrTimeResponse.Parser.ParseFrom(buffer);
        		break;
			case 71:
        		msg = SCTableRoleInfoToWolf.Parser.ParseFrom(buffer);
        		break;
			case 73:
        		msg = SCSpeakStartResp.Parser.ParseFrom(buffer);
        		break;
			case 74:
        		msg = SCRoleDeathNoticeList.Parser.ParseFrom(buffer);
        		break;
			case 75:
        		msg = SCRankLevelUp.Parser.ParseFrom(buffer);
        		break;
			case 76:
        		msg = SCSpeechChannelCocos.Parser.ParseFrom(buffer);
        		break;
			case 78:
        		msg = SCClickSpeakResp.Parser.ParseFrom(buffer);
        		break;
			case 80:
        		msg = SCSetSpeakTypeResp.Parser.ParseFrom(buffer);
        		break;
			case 81:
        		msg = SCSeasonReward.Parser.ParseFrom(buffer);
        		break;
			case 82:
        		msg = SCTrialVotableSeatIDs.Parser.ParseFrom(buffer);
        		break;
			case 85:
        		msg = SCTrialVoteResultNotice.Parser.ParseFrom(buffer);
        		break;
			case 86:
        		msg = SCTrialVoteTicketTypeShow.Parser.ParseFrom(buffer);
        		break;
			case 88:
        		msg = SCPlayerAnim.Parser.ParseFrom(buffer);
        		break;
			case 90:
        		msg = SCContestComplaintResp.Parser.ParseFrom(buffer);
        		break;
			case 92:
        		msg = SCNominateResp.Parser.ParseFrom(buffer);
        		break;
			case 93:
        		msg = SCNotifyFreeSpeech.Parser.ParseFrom(buffer);
        		break;
			case 94:
        		msg = SCEndFreeSpeech.Parser.ParseFrom(buffer);
        		break;
			case 95:
        		msg = SCNotifyMessage.Parser.ParseFrom(buffer);
        		break;
			case 97:
        		msg = SCPrivateChat.Parser.ParseFrom(buffer);
        		break;
			case 99:
        		msg = SCRemoveChatRedPoint.Parser.ParseFrom(buffer);
        		break;
			case 100:
        		msg = SCTableGoodRoleNoSelect.Parser.ParseFrom(buffer);
        		break;
			case 101:
        		msg = SCHandingResultShow.Parser.ParseFrom(buffer);
        		break;
			case 103:
        		msg = SCWWUserOutGame.Parser.ParseFrom(buffer);
        		break;
			case 104:
        		msg = SCIncrSpeakTimeResponse.Parser.ParseFrom(buffer);
        		break;
			case 105:
        		msg = SCRoleInviteResponse.Parser.ParseFrom(buffer);
        		break;
			// Listed ids jump from 105 to 501 here. The numbers are case labels only, not array
			// indexes, so the switch handles sparse values up to 50210 without any table sized to
			// the largest id.
			case 501:
        		msg = SCRoleNotify.Parser.ParseFrom(buffer);
        		break;
			case 503:
        		msg = SCXunfeiInfo.Parser.ParseFrom(buffer);
        		break;
			case 507:
        		msg = SCGamePopUp.Parser.ParseFrom(buffer);
        		break;
			case 508:
        		msg = SCGameNotifyMsg.Parser.ParseFrom(buffer);
        		break;
			// Adding a message means adding one case with its id and parser call. C# rejects two
			// case labels with the same constant value, so a repeated id fails at compile time
			// rather than silently shadowing an earlier mapping.
			case 902:
        		msg = SCQuitRoom2LobbyResponse.Parser.ParseFrom(buffer);
        		break;
			case 984:
        		msg = SCQuickGameOverResult.Parser.ParseFrom(buffer);
        		break;
			case 985:
        		msg = SCRestartGameResult.Parser.ParseFrom(buffer);
        		break;
			case 987:
        		msg = SCQuickGameOverResponse.Parser.ParseFrom(buffer);
        		break;
			case 989:
        		msg = SCRestartGameResponse.Parser.ParseFrom(buffer);
        		break;
			case 991:
        		msg = SCWWAvatarUpdate.Parser.ParseFrom(buffer);
        		break;
			case 992:
        		msg = SCCouncilInfoUpdate.Parser.ParseFrom(buffer);
        		break;
			case 993:
        		msg = SCWWFeedBackEffectID.Parser.ParseFrom(buffer);
        		break;
			case 994:
        		msg = SCGameDestroy.Parser.ParseFrom(buffer);
        		break;
			case 995:
        		msg = SCPermanentRedTip.Parser.ParseFrom(buffer);
        		break;
			case 996:
        		msg = SCNoticeStage.Parser.ParseFrom(buffer);
        		break;
			case 997:
        		msg = SCToast.Parser.ParseFrom(buffer);
        		break;
			case 1001:
        		msg = SCNtfNewBarrage.Parser.ParseFrom(buffer);
        		break;
			case 1002:
        		msg = SCBroadcastQuitRoom2Lobby.Parser.ParseFrom(buffer);
        		break;
			// Each case assigns msg and then breaks, so control always reaches the single return
			// at the end. No case can fall into the next one, and no case returns early.
			case 5002:
        		msg = SCPlatformLogin.Parser.ParseFrom(buffer);
        		break;
			case 5003:
        		msg = SCRoomOwnerChange.Parser.ParseFrom(buffer);
        		break;
			case 5004:
        		msg = SCSitDown.Parser.ParseFrom(buffer);
        		break;
			case 5005:
        		msg = SCStandUp.Parser.ParseFrom(buffer);
        		break;
			case 5006:
        		msg = SCStateChange.Parser.ParseFrom(buffer);
        		break;
			case 5007:
        		msg = SCReady.Parser.ParseFrom(buffer);
        		break;
			case 5008:
        		msg = SCUnReady.Parser.ParseFrom(buffer);
        		break;
			case 5009:
        		msg = SCStartGame.Parser.ParseFrom(buffer);
        		break;
			case 5016:
        		msg = SCOnConnect.Parser.ParseFrom(buffer);
        		break;
			case 5018:
        		msg = SCMeteRoom.Parser.ParseFrom(buffer);
        		break;
			case 5020:
        		msg = SCVoiceStatus.Parser.ParseFrom(buffer);
        		break;
			case 5021:
        		msg = SCOnNewGame.Parser.ParseFrom(buffer);
        		break;
			case 5023:
        		msg = SCtToStandUp.Parser.ParseFrom(buffer);
        		break;
			case 5024:
        		msg = SCAudienceCount.Parser.ParseFrom(buffer);
        		break;
			case 5026:
        		msg = SCAudienceList.Parser.ParseFrom(buffer);
        		break;
			case 5028:
        		msg = SCCreateRoom.Parser.ParseFrom(buffer);
        		break;
			case 5029:
        		msg = SCGameTypeChange.Parser.ParseFrom(buffer);
        		break;
			case 5038:
        		msg = SCFetchTaskData.Parser.ParseFrom(buffer);
        		break;
			case 5040:
        		msg = SCTakeTaskReward.Parser.ParseFrom(buffer);
        		break;
			case 5041:
        		msg = SCErrorCode.Parser.ParseFrom(buffer);
        		break;
			case 5042:
        		msg = SCServerBroad.Parser.ParseFrom(buffer);
        		break;
			case 5050:
        		msg = SCGameOverBatchUpdateScore.Parser.ParseFrom(buffer);
        		break;
			case 5053:
        		msg = SCBattleRecordInfoResponse.Parser.ParseFrom(buffer);
        		break;
			case 5055:
        		msg = SCBattleRecordById.Parser.ParseFrom(buffer);
        		break;
			case 5065:
        		msg = SCPlatformBuyCreditScoreResp.Parser.ParseFrom(buffer);
        		break;
			case 5067:
        		msg = SCShowGoodEffect.Parser.ParseFrom(buffer);
        		break;
			case 5068:
        		msg = SCShowEmojiEffect.Parser.ParseFrom(buffer);
        		break;
			case 5070:
        		msg = SCKickResponse.Parser.ParseFrom(buffer);
        		break;
			case 5100:
        		msg = SCTWEnterRoomRet.Parser.ParseFrom(buffer);
        		break;
			case 5101:
        		msg = SCWWRoomInvitation.Parser.ParseFrom(buffer);
        		break;
			case 5102:
        		msg = SCWWRoomQuickMatch.Parser.ParseFrom(buffer);
        		break;
			case 5103:
        		msg = SCWWUserCjBtn.Parser.ParseFrom(buffer);
        		break;
			case 5901:
        		msg = SCKickNotify.Parser.ParseFrom(buffer);
        		break;
			case 5902:
        		msg = SCPermanentRoomScore.Parser.ParseFrom(buffer);
        		break;
			case 5903:
        		msg = SCInsufficientCreditScore.Parser.ParseFrom(buffer);
        		break;
			case 5904:
        		msg = SCCDTime.Parser.ParseFrom(buffer);
        		break;
			case 5905:
        		msg = SCGameEndShowPackage.Parser.ParseFrom(buffer);
        		break;
			case 5906:
        		msg = SCWWDiamondExCoinID.Parser.ParseFrom(buffer);
        		break;
			case 5907:
        		msg = SCWWShowActivityBtn.Parser.ParseFrom(buffer);
        		break;
			case 5908:
        		msg = SCWWCoinChangeID.Parser.ParseFrom(buffer);
        		break;
			case 5909:
        		msg = SCWWChangeServer.Parser.ParseFrom(buffer);
        		break;
			case 5910:
        		msg = SCWWPutOnDressID.Parser.ParseFrom(buffer);
        		break;
			case 5911:
        		msg = SCWWAchievementResult.Parser.ParseFrom(buffer);
        		break;
			case 5912:
        		msg = SCWWGradingUpdate.Parser.ParseFrom(buffer);
        		break;
			case 5913:
        		msg = SCTWOnlineID.Parser.ParseFrom(buffer);
        		break;
			case 5914:
        		msg = SCWWRefreshTaskId.Parser.ParseFrom(buffer);
        		break;
			case 5916:
        		msg = SCWWSitDownRet.Parser.ParseFrom(buffer);
        		break;
			case 5917:
        		msg = SCWWBossInfoID.Parser.ParseFrom(buffer);
        		break;
			case 5919:
        		msg = SCWWUserPlayRoleInfo.Parser.ParseFrom(buffer);
        		break;
			case 5920:
        		msg = SCGetChestSkill.Parser.ParseFrom(buffer);
        		break;
			case 5921:
        		msg = SCMuteUser.Parser.ParseFrom(buffer);
        		break;
			case 5922:
        		msg = SCHeadIconMiniText.Parser.ParseFrom(buffer);
        		break;
			// Case 8000 is written before 6002. The order of case labels has no effect on which
			// one runs, since each label is a distinct constant and only the label equal to id is
			// taken.
			case 8000:
        		msg = SCJsonMessage.Parser.ParseFrom(buffer);
        		break;
			case 6002:
        		msg = SCPlatformVersion.Parser.ParseFrom(buffer);
        		break;
			// The id parameter is a full int and is not range-checked. Large ids such as 10042 or
			// 40000 match directly, while negative ids or ids beyond the last case simply miss
			// every label and return null.
			case 10042:
        		msg = SCPlatformHeartbeatResponse.Parser.ParseFrom(buffer);
        		break;
			case 10105:
        		msg = SCWWBossCreateDeskID.Parser.ParseFrom(buffer);
        		break;
			case 10106:
        		msg = SCWWBossCreateDeskIDRet.Parser.ParseFrom(buffer);
        		break;
			case 10107:
        		msg = SCWWBossCreateDeskReward.Parser.ParseFrom(buffer);
        		break;
			case 10126:
        		msg = SCWWBCDGetInterruptRewardTxt.Parser.ParseFrom(buffer);
        		break;
			case 10128:
        		msg = SCWWBCDInterruptReward.Parser.ParseFrom(buffer);
        		break;
			case 10177:
        		msg = SCWWBeLikedResult.Parser.ParseFrom(buffer);
        		break;
			// Every case in this switch follows the same pattern. The ParseFrom call comes from
			// the generated message class, so a type listed here must exist as a generated
			// protobuf message with a static Parser, or the file does not compile.
			case 30001:
        		msg = SCWWRoomAudioTeamInvite.Parser.ParseFrom(buffer);
        		break;
			case 30003:
        		msg = SCWWRoomAudioTeamStatus.Parser.ParseFrom(buffer);
        		break;
			case 30005:
        		msg = SCWWRoomAudioTeamDestroy.Parser.ParseFrom(buffer);
        		break;
			case 30006:
        		msg = SCWWRoomInfoChange.Parser.ParseFrom(buffer);
        		break;
			case 40000:
        		msg = SCWWRoomChatInfo.Parser.ParseFrom(buffer);
        		break;
			case 40001:
        		msg = SCWWMateInfo.Parser.ParseFrom(buffer);
        		break;
			case 40003:
        		msg = SCWWReturnChatroom.Parser.ParseFrom(buffer);
        		break;
			case 40004:
        		msg = SCWWRouteTo.Parser.ParseFrom(buffer);
        		break;
			case 40005:
        		msg = SCWWContestMateInfo.Parser.ParseFrom(buffer);
        		break;
			case 40006:
        		msg = SCWWContestMateStart.Parser.ParseFrom(buffer);
        		break;
			case 40007:
        		msg = SCWWChampionships.Parser.ParseFrom(buffer);
        		break;
			case 40008:
        		msg = SCWWMatchRoomChatInfo.Parser.ParseFrom(buffer);
        		break;
			case 40009:
        		msg = SCWWCSPromoted.Parser.ParseFrom(buffer);
        		break;
			case 40011:
        		msg = SCWWCancelMateRet.Parser.ParseFrom(buffer);
        		break;
			case 40013:
        		msg = SCWWFightStarUpdate.Parser.ParseFrom(buffer);
        		break;
			case 40014:
        		msg = SCWWChatroomWxCodeInfo.Parser.ParseFrom(buffer);
        		break;
			case 40015:
        		msg = SCPopupTips.Parser.ParseFrom(buffer);
        		break;
			case 40016:
        		msg = SCNewSeasonPopWindow.Parser.ParseFrom(buffer);
        		break;
			case 40017:
        		msg = SCWWMatchRuleInfo.Parser.ParseFrom(buffer);
        		break;
			// The result's runtime type is fixed by the case taken. For example, id 50000 always
			// yields an SCWWClientVersionUpdate or an exception, never null, whatever the buffer
			// holds.
			case 50000:
        		msg = SCWWClientVersionUpdate.Parser.ParseFrom(buffer);
        		break;
			case 50100:
        		msg = SCGameShare.Parser.ParseFrom(buffer);
        		break;
			case 50101:
        		msg = SCGameShareInfo.Parser.ParseFrom(buffer);
        		break;
			case 50200:
        		msg = SCRoomAiButtonShow.Parser.ParseFrom(buffer);
        		break;
			case 50202:
        		msg = SCWWRatingPassportRedDot.Parser.ParseFrom(buffer);
        		break;
			// This is the last mapped id. Ids above 50210 that are not listed, for example 50211,
			// reach the end of the switch with msg still null.
			case 50210:
        		msg = SCGameOpenMic.Parser.ParseFrom(buffer);
        		break;
        }

        // Reached both for matched ids, carrying the freshly parsed message, and for unmatched
        // ids, carrying the null set at the start. A parse failure never gets here, because its
        // exception leaves the method first. A null result therefore means only that the id had no
        // case.
        return msg;
    }
}
