/*
 * Fills one row of an application list. Make walks the row's UIItem and collects its widgets into
 * a map keyed by name, and SetItem writes one applicant's avatar, name, rating, score text and
 * invite message into that map. Make returns null when the row has no UIItem, and SetItem then
 * does nothing.
 */
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using WolfKill;

public class ApplyListItem
{
	public static Dictionary<string, object> Make(Transform tr)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		UIItem component = tr.GetComponent<UIItem>();
		if (component == null)
		{
			return null;
		}
		// The slot order is fixed. Slot 0 is the head button and also carries its own UIItem,
		// whose slot 0 is the avatar image; slots 1 to 7 hold the other widgets in the order
		// assigned below.
		GameObject[] relatedGameObject = component.relatedGameObject;
		GameObject[] relatedGameObject2 = relatedGameObject[0].GetComponent<UIItem>().relatedGameObject;
		dictionary["RoleHeadImage"] = relatedGameObject2[0].GetComponent<UIImage>();
		dictionary["RoleHeadBtn"] = relatedGameObject[0].GetComponent<UIButton>();
		dictionary["RoleName"] = relatedGameObject[1].GetComponent<UIText>();
		dictionary["GenderTagImage"] = relatedGameObject[2].GetComponent<UIImage>();
		dictionary["UITextLevel"] = relatedGameObject[3].GetComponent<UIText>();
		dictionary["RejectBtn"] = relatedGameObject[4].GetComponent<UIButton>();
		dictionary["ApproveBtn"] = relatedGameObject[5].GetComponent<UIButton>();
		dictionary["UITextExp"] = relatedGameObject[6].GetComponent<UIText>();
		dictionary["UITextInviter"] = relatedGameObject[7].GetComponent<UIText>();
		return dictionary;
	}

	public static void SetItem(Dictionary<string, object> aItem, PermanentMembersGetApplyListMember data, int index, bool hasRemoveAuthority)
	{
		if (aItem == null)
		{
			return;
		}
		HttpLoad.inst.LoadGif(data.avatar, Tp<UIImage>.Get(aItem["RoleHeadImage"]), null, false);
		Tp<UIButton>.Get(aItem["RoleHeadBtn"]).value = data.uid;
		Tp<UIText>.Get(aItem["RoleName"]).SetText(data.name, new object[0]);
		UIButton uibutton = Tp<UIButton>.Get(aItem["RejectBtn"]);
		// Only sex 2 sets a sprite here; any other value leaves the gender image as it was.
		if (data.sex == 2)
		{
			Tp<UIImage>.Get(aItem["GenderTagImage"]).SetSprite("female");
		}
		Tp<UIText>.Get(aItem["UITextLevel"]).SetText(data.userRatingInfo.ratingName, new object[0]);
		// Both buttons hold the applicant's uid as their value, so each button identifies the row
		// it sits in.
		if (hasRemoveAuthority)
		{
			uibutton.gameObject.SetActive(true);
			uibutton.value = data.uid;
			Tp<UIButton>.Get(aItem["ApproveBtn"]).gameObject.SetActive(true);
			Tp<UIButton>.Get(aItem["ApproveBtn"]).value = data.uid;
		}
		else
		{
			uibutton.gameObject.SetActive(false);
			Tp<UIButton>.Get(aItem["ApproveBtn"]).gameObject.SetActive(false);
		}
		Tp<UIText>.Get(aItem["UITextExp"]).SetText(string.Format(WkStrHelper.GetSafeStr(10190418), data.giveScores), new object[0]);
		UIText uitext = Tp<UIText>.Get(aItem["UITextInviter"]);
		// The inviter line shows only for a non-empty message; null or empty hides it.
		if (!string.IsNullOrEmpty(data.inviteMessage))
		{
			uitext.gameObject.SetActive(true);
			uitext.SetText(data.inviteMessage, new object[0]);
			return;
		}
		uitext.gameObject.SetActive(false);
	}
}
