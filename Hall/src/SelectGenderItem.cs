/*
 * One role icon in the gender dialog: it shows an icon and marks itself selected by scaling its
 * button to 1.11 and showing the on object. setItem sets the first state. After that, the
 * OnGenderItemSelect event, subscribed only while the object is enabled, compares the sent index
 * with pos.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SelectGenderItem : MonoBehaviour
{
	private void Awake()
	{
		// Related slots 0 to 2 must be the button, the icon image and the on marker. setItem needs
		// these set first, which holds when AddComponent runs on an active object, since Awake
		// runs during that call.
		GameObject[] relatedGameObject = base.gameObject.GetComponent<UIItem>().relatedGameObject;
		this.btn = relatedGameObject[0].GetComponent<UIButton>();
		this.icon = relatedGameObject[1].GetComponent<UIImage>();
		this.on = relatedGameObject[2];
	}

	private void OnEnable()
	{
		LE_Single<LE_Event_Mgr>.Get().AddEvent("OnGenderItemSelect", new EventFunction(this.OnGenderItemSelect));
	}

	private void OnDisable()
	{
		LE_Single<LE_Event_Mgr>.Get().DelEvent("OnGenderItemSelect", new EventFunction(this.OnGenderItemSelect));
	}

	private void OnGenderItemSelect(object b = null)
	{
		int num = Convert.ToInt32(b);
		this.btn.transform.localScale = ((num == this.pos) ? new Vector3(1.11f, 1.11f, 1.11f) : Vector3.one);
		this.on.SetActive(num == this.pos);
	}

	public void setItem(string iconPath, int index, bool isOn)
	{
		// The index is stored both as the button's value and as pos, the number the select event
		// is compared against.
		this.btn.value = index;
		this.icon.SetSprite(iconPath);
		this.on.SetActive(isOn);
		this.btn.transform.localScale = (isOn ? new Vector3(1.11f, 1.11f, 1.11f) : Vector3.one);
		this.pos = index;
	}

	private UIButton btn;

	private UIImage icon;

	private GameObject on;

	private int pos;
}
