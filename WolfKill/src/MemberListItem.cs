/*
 * Fills one row of a room member list from a Member record. Make gathers the row's widgets into a
 * name-keyed map, or returns null when the row has no UIItem. SetItem then writes the avatar,
 * online state, name, rating and role tag. Removal rights are asked of DeluxeRoomMod for each
 * member uid, and the role tag step runs last so it can override the remove button.
 */
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using WolfKill;

public class MemberListItem
{
	/// <summary>
	/// Make must run once per row before SetItem. SetItem looks widgets up by these key strings, so
	/// a key renamed here must be renamed there too.
	/// </summary>
	public static Dictionary<string, object> Make(Transform tr)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		UIItem component = tr.GetComponent<UIItem>();
		if (component == null)
		{
			return null;
		}
		GameObject[] relatedGameObject = component.relatedGameObject;
		// Slot 0 of the row is the head button and also carries a nested UIItem. That UIItem's
		// slots 0 to 4 hold the avatar, the role tag image and text, and the game state tag image
		// and text.
		GameObject[] relatedGameObject2 = relatedGameObject[0].GetComponent<UIItem>().relatedGameObject;
		dictionary["RoleHeadImage"] = relatedGameObject2[0].GetComponent<UIImage>();
		dictionary["RoomManagerTagImage"] = relatedGameObject2[1].GetComponent<UIImage>();
		dictionary["RoomManagerTagText"] = relatedGameObject2[2].GetComponent<UIText>();
		dictionary["GameStateTagImage"] = relatedGameObject2[3].GetComponent<UIImage>();
		dictionary["GameStateTagText"] = relatedGameObject2[4].GetComponent<UIText>();
		dictionary["RoleHeadBtn"] = relatedGameObject[0].GetComponent<UIButton>();
		dictionary["RoleName"] = relatedGameObject[1].GetComponent<UIText>();
		dictionary["GenderTagImage"] = relatedGameObject[2].GetComponent<UIImage>();
		dictionary["UITextLevel"] = relatedGameObject[3].GetComponent<UIText>();
		dictionary["UITextTime"] = relatedGameObject[4].GetComponent<UIText>();
		dictionary["RemoveBtn"] = relatedGameObject[5].GetComponent<UIButton>();
		dictionary["FollowTheRoomBtn"] = relatedGameObject[6].GetComponent<UIButton>();
		return dictionary;
	}

	public static void SetItem(Dictionary<string, object> aItem, Member data, int index, bool hasRemoveAuthority)
	{
		if (aItem == null)
		{
			return;
		}
		HttpLoad.inst.LoadGif(data.avatar, Tp<UIImage>.Get(aItem["RoleHeadImage"]), null, false);
		Tp<UIButton>.Get(aItem["RoleHeadBtn"]).value = data.uid;
		// The follow button is hidden for every member, and nothing below shows it again.
		Tp<UIButton>.Get(aItem["FollowTheRoomBtn"]).gameObject.SetActive(false);
		Debug.Log("MemberListItem:" + data.status);
		// Status 0 shows offline plus time since last login. Statuses 1 and 2 show createTime
		// through text 10190415; status 1 sets the idle tag, and status 2 (busy) shows no state tag,
		// as on the room manager list. Other values leave the tag and time text as they were.
		Tp<UIImage>.Get(aItem["GameStateTagImage"]).gameObject.SetActive(data.status != 2);
		Tp<UIText>.Get(aItem["GameStateTagText"]).gameObject.SetActive(data.status != 2);
		switch (data.status)
		{
		case 0:
			Tp<UIImage>.Get(aItem["GameStateTagImage"]).SetSprite("member_game_state_offline");
			Tp<UIText>.Get(aItem["GameStateTagText"]).SetText(WkStrHelper.GetSafeStr(10190409), new object[0]);
			Tp<UIText>.Get(aItem["UITextTime"]).gameObject.SetActive(true);
			string text = TimeUtil.FormatTimeAgo(TimeUtil.FromTimetag(data.lastLogin, true));
			Tp<UIText>.Get(aItem["UITextTime"]).SetText(text, new object[0]);
			break;
		case 1:
			Tp<UIImage>.Get(aItem["GameStateTagImage"]).SetSprite("member_game_state_no_gaming");
			Tp<UIText>.Get(aItem["GameStateTagText"]).SetText(WkStrHelper.GetSafeStr(10190410), new object[0]);
			Tp<UIText>.Get(aItem["UITextTime"]).gameObject.SetActive(false);
			Tp<UIText>.Get(aItem["UITextTime"]).gameObject.SetActive(true);
			Tp<UIText>.Get(aItem["UITextTime"]).SetText(string.Format(WkStrHelper.GetSafeStr(10190415), data.createTime), new object[0]);
			break;
		case 2:
			Tp<UIText>.Get(aItem["UITextTime"]).gameObject.SetActive(false);
			Tp<UIText>.Get(aItem["UITextTime"]).gameObject.SetActive(true);
			Tp<UIText>.Get(aItem["UITextTime"]).SetText(string.Format(WkStrHelper.GetSafeStr(10190415), data.createTime), new object[0]);
			break;
		}
		Tp<UIText>.Get(aItem["RoleName"]).SetText(data.name, new object[0]);
		// Only sex 2 sets a sprite; other values leave the gender image unchanged.
		if (data.sex == 2)
		{
			Tp<UIImage>.Get(aItem["GenderTagImage"]).SetSprite("female");
		}
		Tp<UIText>.Get(aItem["UITextLevel"]).SetText(data.userRatingInfo.ratingName, new object[0]);
		// Whether the remove button shows depends on DeluxeRoomMod's answer for this uid. When
		// shown, its value is the uid, so the button identifies the member.
		if (DeluxeRoomMod.Inst.IsHavaRemoveAuthority(data.uid))
		{
			Tp<UIButton>.Get(aItem["RemoveBtn"]).gameObject.SetActive(true);
			Tp<UIButton>.Get(aItem["RemoveBtn"]).value = data.uid;
		}
		else
		{
			Tp<UIButton>.Get(aItem["RemoveBtn"]).gameObject.SetActive(false);
		}
		// This switch must stay after the remove button step, because roleType 0 hides that button
		// even when removal was allowed. RoleTypes 1 and 5 show a blue or orange tag with text
		// 10190416 or 10190417, both in the same yellow colour. Any other value hides the tag.
		switch ((int)data.roleType)
		{
		case 0:
			Tp<UIImage>.Get(aItem["RoomManagerTagImage"]).gameObject.SetActive(true);
			Tp<UIButton>.Get(aItem["RemoveBtn"]).gameObject.SetActive(false);
			break;
		case 1:
			Tp<UIImage>.Get(aItem["RoomManagerTagImage"]).gameObject.SetActive(true);
			Tp<UIImage>.Get(aItem["RoomManagerTagImage"]).SetSprite("room_setting_blue_tag");
			Tp<UIText>.Get(aItem["RoomManagerTagText"]).SetText(WkStrHelper.GetSafeStr(10190416), new object[0]);
			Tp<UIText>.Get(aItem["RoomManagerTagText"]).color = new Color32(251, 239, 100, byte.MaxValue);
			break;
		case 5:
			Tp<UIImage>.Get(aItem["RoomManagerTagImage"]).gameObject.SetActive(true);
			Tp<UIImage>.Get(aItem["RoomManagerTagImage"]).SetSprite("room_setting_orange_tag");
			Tp<UIText>.Get(aItem["RoomManagerTagText"]).SetText(WkStrHelper.GetSafeStr(10190417), new object[0]);
			Tp<UIText>.Get(aItem["RoomManagerTagText"]).color = new Color32(251, 239, 100, byte.MaxValue);
			break;
		default:
			Tp<UIImage>.Get(aItem["RoomManagerTagImage"]).gameObject.SetActive(false);
			break;
		}
	}
}
