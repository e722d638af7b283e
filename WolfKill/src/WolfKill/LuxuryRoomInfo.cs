/*
 * Fills a luxury room's detail panel from a BaseInfo record and from data held in the
 * DeluxeRoomMod singleton. SetLuxuryRoomTextInfo writes the fixed labels by string id, and
 * SetLuxuryRoomInfo passes the BaseInfo to helpers for the honor badge, header, manager seats and
 * bottom buttons. SetActiveInfo and SetMemberNum read from DeluxeRoomMod instead, so they can be
 * called on their own once that data is stored. Secondary seats are filled in a fixed order:
 * deputy owners, then managers, then placeholder seats, then locked seats.
 */
using Const = Selrevio.Const;
using System.Collections.Generic;
using UnityEngine;
using GameCode.Scripts.Manager;
using IxsaRa;
using Selrevio;

namespace WolfKill
{
	public class LuxuryRoomInfo : MonoBehaviour
	{
		public UIImage imgHonorBg;
		public UIImage imgHead;
		public UIImage imgFrame;
		public UIText txtRoomName;
		public UIText txtRoomMember;
		public UIText txtRoomMemberNum;
		public UIText txtRoomZhuTing;
		public UIText txtRoomZhuTingName;
		public UIText txtStarGrade;
		public DeluxeRoom_StarLevel starLevel;

		public GameObject btnContribute;
		public UIText txtContribute;

		//榜单
		public GameObject panelRank;
		public UIText txtRank;
		public GameObject btnRankMore;

		public UIText txtTitleHY;
		public UIText txtHY;
		public UIText txtHYNum;
		public GameObject btnReward;
		public UIText txtBtnReward;
		public GameObject imgRewardRed;
		public UIText txtDiamond;
		public UIText txtDiamondNum;
		public UIText txtCoin;
		public UIText txtCoinNum;
		public UIText txtCost;
		public UIText txtCostNum;

		public UIText txtTitleJZ;
		public DeluxeRoom_Manager roomOwner;
		public DeluxeRoom_Manager roomManager1;
		public DeluxeRoom_Manager roomManager2;

		public UIText txtMemberList;
		public GameObject memberRed;

		public UIText txtTitleXY;
		public UIText txtDescXY;

		public GameObject btnFollowRoom;
		public UIText txtBtnFollowRoom;

		public GameObject btnApplyRoom;
		public UIText txtBtnApplyRoom;
		public GameObject btnEnterRoom;
		public UIText txtBtnEnterRoom;
		public GameObject btnExitRoom;
		public UIText txtBtnExitRoom;

		/// <summary>
		/// The two secondary seat widgets in display order, rebuilt each time SetRoomManagerInfo
		/// runs.
		/// </summary>
		List<DeluxeRoom_Manager> managerList = new List<DeluxeRoom_Manager>();

		public void SetLuxuryRoomTextInfo()
		{
			// Labels come from WkStrHelper.GetSafeStr by numeric id and do not depend on room
			// data, so this can run before any room is loaded.
			txtRoomMember.SetText(WkStrHelper.GetSafeStr(10201005));
			txtRoomZhuTing.SetText(WkStrHelper.GetSafeStr(10201006));
			txtStarGrade.SetText(WkStrHelper.GetSafeStr(10201007));
			txtContribute.SetText(WkStrHelper.GetSafeStr(10201008));
			txtTitleHY.SetText(WkStrHelper.GetSafeStr(10201017));
			txtHY.SetText(WkStrHelper.GetSafeStr(10201018));
			txtBtnReward.SetText(WkStrHelper.GetSafeStr(10191018));
			txtDiamond.SetText(WkStrHelper.GetSafeStr(10201009));
			txtCoin.SetText(WkStrHelper.GetSafeStr(10201010));
			txtCost.SetText(WkStrHelper.GetSafeStr(10201011));
			txtTitleJZ.SetText(WkStrHelper.GetSafeStr(10201012));
			txtMemberList.SetText(WkStrHelper.GetSafeStr(10201013));
			txtTitleXY.SetText(WkStrHelper.GetSafeStr(10201014));
			txtBtnFollowRoom.SetText(WkStrHelper.GetSafeStr(10201015));
			txtBtnEnterRoom.SetText(WkStrHelper.GetSafeStr(10201016));
			txtBtnExitRoom.SetText(WkStrHelper.GetSafeStr(10201019));
		}

		public void SetLuxuryRoomInfo(BaseInfo baseInfo)
		{
			SetHonorInfo(baseInfo);

			HttpLoad.inst.LoadGif(baseInfo.roomAvatar, imgHead);
			// The room name passes through Utils.SubString with a limit of 12 before display.
			txtRoomName.SetText(Utils.SubString(baseInfo.roomName, 12));
			SetZhuTingInfo(baseInfo.chatName);
			starLevel.SetStarInfo(baseInfo.roomLevel, baseInfo.tempStarLevel);

			txtHYNum.SetText(baseInfo.hlzScore.ToString());
			imgRewardRed.SetActive(baseInfo.hasHlzReward);

			SetRoomManagerInfo(baseInfo);
			txtDescXY.SetText(baseInfo.roomClaim);
			SetBottomBtns(baseInfo);

			memberRed.SetActive(baseInfo.hasApplyMember);//红点
		}

		//房间榜单排名和火炬荣耀
		public void SetHonorInfo(BaseInfo baseInfo)
		{
			// Only the first achievement with type 2, rankIndex at most 7 and homeShow 1 is used;
			// List.Find returns null when none match.
			Achievement honorInfo = baseInfo.achievements.Find(o => o.type == 2 && o.rankIndex <= 7 && o.homeShow == 1);
			if (honorInfo != null)
			{
				imgHonorBg.gameObject.SetActive(true);
				// Ranks 4 and above share one sprite: rankIndex 2 gives "room_honor_2", and
				// rankIndex 6 gives "room_honor_4".
				string imgPath = "room_honor_" + (honorInfo.rankIndex >= 4 ? 4 : honorInfo.rankIndex);
				imgHonorBg.SetSprite(imgPath);
				txtRank.SetText(honorInfo.matchName);
			}
			else
			{
				imgHonorBg.gameObject.SetActive(false);
				// With no qualifying achievement the badge is hidden and a fixed default title is
				// shown.
				txtRank.SetText("初露锋芒");
			}
		}

		void SetZhuTingInfo(string tName)
		{
			//IP属地 + 丨 + 主厅名称
			string[] nameList = tName.Split('丨');
			// The name is split on '丨' and only the second segment is shown, so "A丨B" shows "B";
			// without the separator the whole string is shown.
			if (nameList.Length >= 2)
			{
				txtRoomZhuTingName.SetText(nameList[1]);
			}
			else
			{
				txtRoomZhuTingName.SetText(tName);
			}
		}

		public void SetActiveInfo()
		{
			// Shows whatever daily task scores DeluxeRoomMod last stored.
			var dailyTaskDetailData = IxsaRa.Singleton<DeluxeRoomMod>.Inst.DailyTaskRewardsData.dailyTaskDetailData;
			txtDiamondNum.SetText(dailyTaskDetailData.diamondScore.ToString());
			txtCoinNum.SetText(dailyTaskDetailData.coinScore.ToString());
			// Only gameScore goes through CommonUIUtils.FormatNumber; the other two counts are
			// shown as raw integers.
			txtCostNum.SetText(CommonUIUtils.FormatNumber(dailyTaskDetailData.gameScore));
		}

		public void SetMemberNum()
		{
			var permanentMembersGetData = IxsaRa.Singleton<DeluxeRoomMod>.Inst.PermanentMembersGetData;
			// Shows current members over the maximum, so 18 and 30 give "18/30".
			string memberNumStr = string.Format("{0}/{1}", permanentMembersGetData.currentRoomMembersSize, permanentMembersGetData.maxRoomMembers);
			txtRoomMemberNum.SetText(memberNumStr);
		}

		void SetRoomManagerInfo(BaseInfo baseInfo)
		{
			managerList.Clear();
			managerList.Add(roomManager1);
			managerList.Add(roomManager2);

			// The owner is roleType 0 and has its own widget; when no owner is found, roomOwner
			// keeps what it showed before.
			PermanentRoomRole owner = baseInfo.permanentRoomRoles.Find(a => a.roleType == 0);
			if (owner != null)
			{
				roomOwner.SetPlayerInfo(owner);
			}

			// numTotal is the number of secondary seats; info counts the seats already taken or
			// reserved.
			const int numTotal = 2;
			int info = 0;
			List<PermanentRoomRole> deputyOwnerList = baseInfo.permanentRoomRoles.FindAll(a => a.roleType == 5);
			int deputyOwnerNum = baseInfo.memberLimits.currentLevelSecondOwnerSize;//仙玉权益数 副房主
			int deputyOwnerAdd = 0;//补位数 副房主
			if (deputyOwnerList != null)
			{
				// deputyOwnerAdd is the unused deputy quota, so a quota of 2 with one deputy
				// leaves 1 placeholder seat.
				deputyOwnerAdd = deputyOwnerNum - deputyOwnerList.Count;
				info += deputyOwnerList.Count;
				// Deputies (roleType 5) take seats from index 0, at most two of them.
				int tempTotalNum = Mathf.Min(deputyOwnerList.Count, numTotal);
				for (int i = 0; i < tempTotalNum; i++)
				{
					PermanentRoomRole temp = deputyOwnerList[i];
					managerList[i].SetPlayerInfo(temp);
				}
			}

			List<PermanentRoomRole> managerTypeList = baseInfo.permanentRoomRoles.FindAll(a => a.roleType == 1);
			int managerTypeNum = baseInfo.memberLimits.currentLevelManagerSize;//玩家等级权益数 房管
			int managerTypeAdd = 0;//补位数 房管
			if (managerTypeList != null)
			{
				int j = 0;
				// Managers (roleType 1) continue after the deputies; with one deputy and three
				// managers, info is 1 and tempTotalNum is min(4, 2) = 2, so one manager fills seat
				// 1.
				int tempTotalNum = Mathf.Min(managerTypeList.Count + info, numTotal);
				for (int i = info; i < tempTotalNum; i++)
				{
					PermanentRoomRole temp = managerTypeList[j];
					managerList[i].SetPlayerInfo(temp);
					j++;
				}

				info += managerTypeList.Count;
				managerTypeAdd = managerTypeNum - managerTypeList.Count;
			}

			// When real members fill both seats, no placeholder or lock is drawn.
			if (info >= numTotal)
			{
				return;
			}

			//补位，先补副官，再补房管
			if (deputyOwnerAdd > 0)
			{
				// Deputy placeholders come first via SetDefaultInfo(5); with no members and a
				// deputy quota of 1, seat 0 gets a placeholder and info becomes 1.
				int tempTotalNum = Mathf.Min(deputyOwnerAdd + info, numTotal);//仙玉权益数 副房主补位数 副房主
				for (int i = info; i < tempTotalNum; i++)
				{
					var temp = managerList[i];
					temp.SetDefaultInfo(5);
				}
				info += deputyOwnerAdd;
			}

			if (info >= 3)
			{
				return;
			}

			// Manager placeholders via SetDefaultInfo(1) then take the seats from info onward.
			if (managerTypeAdd > 0)
			{
				int tempTotalNum = Mathf.Min(managerTypeAdd + info, numTotal);
				for (int i = info; i < tempTotalNum; i++)
				{
					DeluxeRoom_Manager temp = managerList[i];
					temp.SetDefaultInfo(1);
				}
				info += managerTypeAdd;
			}

			if (info >= numTotal)
			{
				return;
			}

			// Any seat not covered by a member or a quota is locked and given its seat index.
			for (int i = info; i < numTotal; i++)
			{
				DeluxeRoom_Manager temp = managerList[i];
				temp.SetLockInfo(i);
			}
		}

		void SetBottomBtns(BaseInfo baseInfo)
		{
			// The local user is looked up by uid in the role list; a member sees only the exit
			// button, which stays hidden for the owner (roleType 0).
			PermanentRoomRole temp = baseInfo.permanentRoomRoles.Find(a => a.userId == Const.Store.userData.uid);
			if (temp != null)
			{
				btnFollowRoom.SetActive(false);
				btnApplyRoom.SetActive(false);
				btnEnterRoom.SetActive(false);
				btnExitRoom.SetActive(temp.roleType != 0);
			}
			else
			{
				// Non-members see the follow and apply buttons; the enter button is hidden in both
				// branches.
				btnFollowRoom.SetActive(true);
				btnApplyRoom.SetActive(true);
				btnEnterRoom.SetActive(false);
				btnExitRoom.SetActive(false);
			}
		}

		public void SetBtnFollowText(int followState)
		{
			// followState 1 means the room is followed, so the button offers to unfollow; any
			// other value offers to follow.
			string btnStr = followState == 1 ? "取消关注" : "关注房间";
			txtBtnFollowRoom.SetText(btnStr);
		}

		public void SetClaimInfo(string claimStr)
		{
			// Replaces only the claim text, which is the same field SetLuxuryRoomInfo fills from
			// roomClaim.
			txtDescXY.SetText(claimStr);
		}
	}
}
