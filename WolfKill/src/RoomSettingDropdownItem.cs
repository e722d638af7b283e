/*
 * Wraps a dropdown row's widgets in a string-keyed dictionary, then fills them from a data entry
 * for a given row index.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RoomSettingDropdownItem
{
	/// <summary>
	/// Needs at least four related objects, in order: text, chosen mark, unchosen mark, button.
	/// </summary>
	public static Dictionary<string, object> Make(Transform tr)
	{
		return new Dictionary<string, object>
		{
			{
				"trs",
				tr
			},
			{
				"Value",
				tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>()
			},
			{
				"ChooseMark",
				tr.GetComponent<UIItem>().relatedGameObject[1]
			},
			{
				"UnChooseMark",
				tr.GetComponent<UIItem>().relatedGameObject[2]
			},
			{
				"DrItemBtn",
				tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIButton>()
			}
		};
	}

	public static void SetItem(Dictionary<string, object> aItem, int index, RoomSettingDropdownData data)
	{
		Tp<UIText>.Get(aItem["Value"]).SetText(data.Value);
		// The two marks are set opposite, so exactly one shows.
		Tp<GameObject>.Get(aItem["ChooseMark"]).SetActive(data.IsChoose);
		Tp<GameObject>.Get(aItem["UnChooseMark"]).SetActive(!data.IsChoose);
		// Stores the row index on the button.
		Tp<UIButton>.Get(aItem["DrItemBtn"]).value = index;
	}
}
