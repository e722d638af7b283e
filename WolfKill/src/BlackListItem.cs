/*
 * Fills one row of a blacklist. Make maps the row's UIItem slots to named widgets and returns null
 * when the row has no UIItem; SetItem writes a member's avatar, name, rating and remaining time
 * into that map.
 */
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;

public class BlackListItem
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
		// The avatar image sits one level down, in slot 0 of the UIItem on the head button's
		// object.
		GameObject[] relatedGameObject2 = relatedGameObject[0].GetComponent<UIItem>().relatedGameObject;
		dictionary["RoleHeadImage"] = relatedGameObject2[0].GetComponent<UIImage>();
		dictionary["RoleHeadBtn"] = relatedGameObject[0].GetComponent<UIButton>();
		dictionary["RoleName"] = relatedGameObject[1].GetComponent<UIText>();
		dictionary["GenderTagImage"] = relatedGameObject[2].GetComponent<UIImage>();
		dictionary["UITextLevel"] = relatedGameObject[3].GetComponent<UIText>();
		dictionary["UITextTime"] = relatedGameObject[4].GetComponent<UIText>();
		dictionary["RemoveBtn"] = relatedGameObject[5].GetComponent<UIButton>();
		return dictionary;
	}

	public static void SetItem(Dictionary<string, object> aItem, BlackListMember data, int index, bool hasRemoveAuthority)
	{
		if (aItem == null)
		{
			return;
		}
		HttpLoad.inst.LoadGif(data.avatar, Tp<UIImage>.Get(aItem["RoleHeadImage"]), null, false);
		Tp<UIButton>.Get(aItem["RoleHeadBtn"]).value = data.uid;
		Tp<UIText>.Get(aItem["RoleName"]).SetText(data.name, new object[0]);
		// Only sex 2 changes the gender sprite; other values keep whatever sprite the image
		// already has.
		if (data.sex == 2)
		{
			Tp<UIImage>.Get(aItem["GenderTagImage"]).SetSprite("female");
		}
		Tp<UIText>.Get(aItem["UITextLevel"]).SetText(data.userRatingInfo.ratingName, new object[0]);
		Tp<UIText>.Get(aItem["UITextTime"]).SetText(data.remainTime, new object[0]);
		// The remove button shows only with authority, and then holds the member's uid.
		if (hasRemoveAuthority)
		{
			Tp<UIButton>.Get(aItem["RemoveBtn"]).gameObject.SetActive(true);
			Tp<UIButton>.Get(aItem["RemoveBtn"]).value = data.uid;
		}
		else
		{
			Tp<UIButton>.Get(aItem["RemoveBtn"]).gameObject.SetActive(false);
		}
	}
}
