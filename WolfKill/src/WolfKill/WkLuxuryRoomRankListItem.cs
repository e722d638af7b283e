/*
 * Renders one row of a luxury room ranking list. SetItem copies a LuxuryRoomRankListItemData into
 * the rank, name, area, stars, cover and member count. It also records the roomId and whether the
 * join button is shown. While enabled, the row listens for "LuxuryRoomApplyJoinSuccess" and, when
 * the event's room id matches, swaps the join button for an applied marker. The list index is
 * stored in both button values.
 */
using GameCode.Scripts.Manager;
using IxsaRa;
using System;
using Selrevio;
using UnityEngine;

namespace WolfKill
{
	public class WkLuxuryRoomRankListItem : MonoBehaviour
	{
		public GameObject rankNodeGo;
		public GameObject headIconGo;
		public GameObject defaultHeadIconGo;
		public UIText textRoomName;
		public GameObject flagNodeGo;
		public GameObject normalRoomNameArea;
		public UIText textFlag;

		public GameObject areaGo;
		public UIText textArea;

		public UIText textMember;
		//房间星级
		public GameObject starsGo;
		public UIButton btnBg;
		public UIButton btnJoin;
		public GameObject joinAppliedGo;
		//房间星级
		public GameObject oriStarsGo;

		public UICarouselText carouselTextRoomName;
		public GameObject carouselFlagNodeGo;
		public GameObject carouselRoomNameArea;

		int _roomId;
		int _pcid;
		int _index;
		bool _showJoinArea;

		private void OnEnable()
		{
			LE_Single<LE_Event_Mgr>.Get().AddEvent("LuxuryRoomApplyJoinSuccess", OnApplyJoinSuccess);
		}

		void OnDisable()
		{
			LE_Single<LE_Event_Mgr>.Get().DelEvent("LuxuryRoomApplyJoinSuccess", OnApplyJoinSuccess);
		}

		void OnApplyJoinSuccess(object b = null)
		{
			// The event argument goes through Convert.ToInt32; only a row for the same room that
			// showed a join button changes.
			int roomId = Convert.ToInt32(b);
			if (_roomId == roomId && _showJoinArea)
			{
				btnJoin.gameObject.SetActive(false);
				joinAppliedGo.SetActive(true);
			}
		}

		public void SetItem(int index, int rank, LuxuryRoomRankListItemData data)
		{
			_index = index;
			btnBg.value = index;
			btnJoin.value = index;
			SetRank(rank, data.newRoom);

			_roomId = data.roomId;
			SetName(data.roomName, data.hasFriend);
			textArea.SetText(data.cityName);
			// Both star widgets are filled from roomLevel, but only the DeluxeRoom_StarLevel one
			// stays visible.
			starsGo.GetComponent<LuxuryRoomStars>().SetStarCount(data.roomLevel);
			starsGo.SetActive(false);

			oriStarsGo.GetComponent<DeluxeRoom_StarLevel>().SetStarInfo(data.roomLevel, data.roomLevel);
			ShowIcon(data.imgCover);
			string memberCountStr = string.Format("{0}/{1}", data.playerCountNow.ToString(), data.playerCountMaX.ToString());
			textMember.SetText(memberCountStr);

			// Rooms already joined hide the join button, and the applied marker is reset so a
			// reused row does not keep a stale state.
			btnJoin.gameObject.SetActive(!data.hasJoinRoom);
			joinAppliedGo.SetActive(false);
			_showJoinArea = !data.hasJoinRoom;
			_pcid = data.pcid;
		}

		public void SetName(string nameStr, bool hasFriend)
		{
			normalRoomNameArea.SetActive(true);
			carouselRoomNameArea.SetActive(false);

			textRoomName.SetText(nameStr);
			//这里先简单处理：如果文字宽度超出textRoomName的rectTransf宽度325，则轮播

			if (textRoomName.preferredWidth < 325)
			{
				flagNodeGo.SetActive(hasFriend);
				normalRoomNameArea.SetActive(true);
				carouselRoomNameArea.SetActive(false);
			}
			else
			{
				normalRoomNameArea.SetActive(false);
				carouselRoomNameArea.SetActive(true);
				carouselTextRoomName.SetTextStr(nameStr);
				carouselFlagNodeGo.SetActive(hasFriend);
			}

		}

		public void SetRank(int rank, bool isNew = false)
		{
			rankNodeGo.GetComponent<LuxuryRoomRankNum>().SetRank(rank, isNew);
		}

		void ShowIcon(string url)
		{
			var uIimage = headIconGo.GetComponent<UIImage>();
			// The image is reset to a transparent sprite and its gif content cleared before
			// loading, so a reused row does not show the previous cover.
			uIimage.SetSprite("transparent_picture_wk");
			uIimage.GetComponent<GifTextureContent>().Clear();

			HttpLoad.inst.LoadGif(url, uIimage, () => { }, false);
		}
	}
}
