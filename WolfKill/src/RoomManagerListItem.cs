/*
 * Fills one slot of a room manager list; a slot can be locked, waiting to be filled, or held by a
 * member. Make maps the row's UIItem slots to named widgets. SetItem first hides every optional
 * widget and clears the avatar, then chooses a branch from data.Uid, and SetItemTagInfo draws the
 * role tag. The approve and recall buttons take values built from uid and selectType, and the
 * format of those values depends on the branch taken.
 */
using System;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using WolfKill;

public class RoomManagerListItem
{
	public static Dictionary<string, object> Make(Transform tr)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		UIItem component = tr.GetComponent<UIItem>();
		if (component == null)
		{
			return null;
		}
		GameObject[] relatedGameObject = component.relatedGameObject;
		GameObject[] relatedGameObject2 = relatedGameObject[0].GetComponent<UIItem>().relatedGameObject;
		dictionary["RoleHeadImage"] = relatedGameObject2[0].GetComponent<UIImage>();
		dictionary["GameStateTagImage"] = relatedGameObject2[1].GetComponent<UIImage>();
		dictionary["GameStateTagText"] = relatedGameObject2[2].GetComponent<UIText>();
		dictionary["RoleHeadBtn"] = relatedGameObject[0].GetComponent<UIButton>();
		dictionary["RoleName"] = relatedGameObject[1].GetComponent<UIText>();
		dictionary["GenderTagImage"] = relatedGameObject[2].GetComponent<UIImage>();
		dictionary["UITextLevel"] = relatedGameObject[3].GetComponent<UIText>();
		dictionary["UITextTime"] = relatedGameObject[4].GetComponent<UIText>();
		dictionary["ApproveBtn"] = relatedGameObject[5].GetComponent<UIButton>();
		dictionary["RecallBtn"] = relatedGameObject[6].GetComponent<UIButton>();
		dictionary["UITextWaitToApprove"] = relatedGameObject[7].GetComponent<UIText>();
		dictionary["CanNotApprove"] = relatedGameObject[8].GetComponent<UIText>();
		dictionary["managerImgTag"] = relatedGameObject[9].GetComponent<UIImage>();
		dictionary["tagText"] = relatedGameObject[10].GetComponent<UIText>();
		return dictionary;
	}

	public static void SetItem(Dictionary<string, object> aItem, RoomManagerItemData data, int index, bool hasAuthority)
	{
		if (aItem == null)
		{
			return;
		}
		int uid = data.Uid;
		// Name and gender show only for a positive uid; uid 0 goes through the member branch below
		// with both hidden.
		bool flag = uid > 0;
		// Everything optional is hidden first so that widgets shown by an earlier SetItem on the
		// same row do not linger. Each branch below turns on only what it needs.
		UIImage uiimage = Tp<UIImage>.Get(aItem["GameStateTagImage"]);
		uiimage.gameObject.SetActive(false);
		UIImage uiimage2 = Tp<UIImage>.Get(aItem["RoleHeadImage"]);
		UIText uitext = Tp<UIText>.Get(aItem["RoleName"]);
		uitext.gameObject.SetActive(flag);
		UIImage uiimage3 = Tp<UIImage>.Get(aItem["GenderTagImage"]);
		uiimage3.gameObject.SetActive(flag);
		UIText uitext2 = Tp<UIText>.Get(aItem["UITextTime"]);
		uitext2.gameObject.SetActive(false);
		UIText uitext3 = Tp<UIText>.Get(aItem["UITextLevel"]);
		uitext3.gameObject.SetActive(false);
		UIButton uibutton = Tp<UIButton>.Get(aItem["ApproveBtn"]);
		uibutton.gameObject.SetActive(false);
		UIButton uibutton2 = Tp<UIButton>.Get(aItem["RecallBtn"]);
		uibutton2.gameObject.SetActive(false);
		UIText uitext4 = Tp<UIText>.Get(aItem["CanNotApprove"]);
		uitext4.gameObject.SetActive(false);
		UIText uitext5 = Tp<UIText>.Get(aItem["UITextWaitToApprove"]);
		uitext5.gameObject.SetActive(false);
		UIText uitext6 = Tp<UIText>.Get(aItem["GameStateTagText"]);
		uitext6.gameObject.SetActive(false);
		Tp<UIImage>.Get(aItem["managerImgTag"]).gameObject.SetActive(false);
		// Locked and waiting slots set a sprite instead of loading an avatar, so clearing the GIF
		// content here keeps an avatar from an earlier call from showing on them.
		uiimage2.GetComponent<GifTextureContent>().Clear();
		Tp<UIButton>.Get(aItem["RoleHeadBtn"]).value = uid;
		int slotState = data.Uid;
		// Uid -2 is a locked slot and -1 a waiting one. Both return early after setting the tag,
		// and every other uid falls through to the member display.
		if (slotState != -2)
		{
			if (slotState == -1)
			{
				uiimage2.SetSprite("room_setting_manager_wait_bg");
				if (hasAuthority)
				{
					uibutton.gameObject.SetActive(true);
					// The waiting slot's approve value is selectType negated: for example,
					// selectType 3 gives -3, which is negative for any positive selectType.
					uibutton.value = data.selectType * -1;
				}
				uitext5.gameObject.SetActive(true);
				uitext5.SetText(WkStrHelper.GetSafeStr(10190408), new object[0]);
				SetItemTagInfo(aItem, data.RoleType);
				return;
			}
		}
		else
		{
			uiimage2.SetSprite("room_setting_manager_lock_bg");
			uitext5.gameObject.SetActive(true);
			uitext5.SetText(data.Name, new object[0]);
			SetItemTagInfo(aItem, data.RoleType);
			return;
		}
		HttpLoad.inst.LoadGif(data.Avatar, uiimage2, null, false);
		switch (data.State)
		{
		case 0:
			uiimage.gameObject.SetActive(true);
			uiimage.SetSprite("member_game_state_offline");
			uitext6.gameObject.SetActive(true);
			uitext6.SetText(WkStrHelper.GetSafeStr(10190409), new object[0]);
			uitext2.gameObject.SetActive(true);
			string text = TimeUtil.FormatTimeAgo(TimeUtil.FromTimetag((long)data.LastLogin, true));
			uitext2.SetText(text, new object[0]);
			break;
		case 1:
			uiimage.gameObject.SetActive(true);
			uiimage.SetSprite("member_game_state_no_gaming");
			uitext6.gameObject.SetActive(true);
			uitext6.SetText(WkStrHelper.GetSafeStr(10190410), new object[0]);
			break;
		case 2:
			uiimage.gameObject.SetActive(false);
			break;
		}
		uitext.SetText(data.Name, new object[0]);
		uiimage3.SetSprite((data.Sex == 2) ? "female" : "male");
		uitext3.gameObject.SetActive(true);
		uitext3.SetText(data.LevelName, new object[0]);
		// On a member slot, only managers and second owners get the tag; locked and waiting slots
		// set it whatever the role.
		bool flag2 = data.RoleType == RoleType.Manager || data.RoleType == RoleType.SecondOwner;
		if (flag2)
		{
			SetItemTagInfo(aItem, data.RoleType);
		}
		if (hasAuthority)
		{
			// With authority on the choose page, a manager or second owner gets the cannot-approve
			// text instead of a button. Outside the choose page, every member gets the recall
			// button. Its value is the bare uid for those two roles and the joined uid and
			// selectType for others.
			if (data.isChoosePage)
			{
				if (flag2)
				{
					uitext4.gameObject.SetActive(true);
					return;
				}
				uibutton.gameObject.SetActive(true);
				// The value is uid and selectType joined as digits; for example, uid 1234 and
				// selectType 2 give 12342.
				uibutton.value = Convert.ToInt64(data.Uid.ToString() + data.selectType.ToString());
				return;
			}
			else if (flag2)
			{
				uibutton2.gameObject.SetActive(true);
				uibutton2.value = data.Uid;
				return;
			}
			else
			{
				uibutton2.gameObject.SetActive(true);
				uibutton2.value = Convert.ToInt64(data.Uid.ToString() + data.selectType.ToString());
			}
		}
	}

	/// <summary>
	/// Manager gets the blue tag and text 10190416; any other role, not only SecondOwner, gets
	/// orange and text 10190417.
	/// </summary>
	public static void SetItemTagInfo(Dictionary<string, object> aItem, RoleType roleType)
	{
		Tp<UIImage>.Get(aItem["managerImgTag"]).gameObject.SetActive(true);
		string sprite = (roleType == RoleType.Manager) ? "room_setting_blue_tag" : "room_setting_orange_tag";
		Tp<UIImage>.Get(aItem["managerImgTag"]).SetSprite(sprite);
		string safeStr = (roleType == RoleType.Manager) ? WkStrHelper.GetSafeStr(10190416) : WkStrHelper.GetSafeStr(10190417);
		Tp<UIText>.Get(aItem["tagText"]).SetText(safeStr, new object[0]);
	}
}
