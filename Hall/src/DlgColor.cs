/*
 * Runs a colour chooser for one avatar part. Open takes {ConfAvatarParts, colour id, callback},
 * resolves the colour's hex code with a black fallback when the id is unknown, and copies the
 * part's allowed colour ids. On show, one toggle per id is created, tinted with its UI colour, and
 * checked when its colour matches the current one. Toggling previews the colour through DlgAvatar
 * and records it as pending. Saving commits the pending id and passes it to the callback. Hiding
 * reapplies the committed id, so an unsaved preview is undone.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.Config;
using UnityEngine;
using UnityEngine.UI;

public class AvatarColorUI : MonoBehaviour
{
	public GameObject customizeMode;

	public ColorRGB CRGB;
	public ColorPanel CP;
	public ColorCircle CC;

	public UIImage colorShow;
	public Slider sliderCRGB;
	public ToggleGroup colorItemLayout;

	public GameObject prefab_Color;


	public UIScrollView bigColorScrollView;
	public ToggleGroup bigColorItemLayout;
	public GameObject bigColorItem;

	public int scrollViewCount = 24;
}

public class DlgColor : DlgBase
{
	public static DlgColor _ins = new DlgColor();


	AvatarColorUI UI;

	List<int> colorList;
	ConfAvatarParts conf;
	bool isCustomizeMode;

	string m_currentColor = "";

	/// <summary>
	/// ci receives the id given to Open and is reapplied in OnHide; ctci follows the last toggled
	/// id and is copied into ci on save.
	/// </summary>
	int ci;
	int ctci;

	System.Action<int> ac;

	void OnBtnSaveClick(int a, object b)
	{
		if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
		{
			DlgBase.UINameStack.Pop();
			if (DlgBase.UINameStack.Count > 0)
			{
				DlgBase.TopUIName = DlgBase.UINameStack.Peek();
			}
		}
		// Committing before Close means the ChangeColor call in OnHide reapplies the saved choice.
		ci = ctci;
		ac?.Invoke(ci);

		Close();
	}

	private void ChangeColor(int id)
	{
		DlgAvatar._ins.ChangeColor(id);
	}
	void OnColorToggleClick(int a, object b)
	{
		var id = (int)b;
		ctci = id;
		ChangeColor(id);
	}

	public static Color HexToColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
		return new Color(r / 255f, g / 255f, b / 255f);
	}

	List<UIToggle> toggles = new List<UIToggle>();
	/// <summary>
	/// Each toggle gets controlID 101, the id that OnColorToggleClick is registered for, and its
	/// value is the colour id that handler receives.
	/// </summary>
	void InitColorItem()
	{
		toggles.Clear();
		for (int i = 0; i < colorList.Count; i++)
		{
			GameObject obj = GameObject.Instantiate(UI.bigColorItem);
			UIToggle toggle = obj.GetComponent<UIToggle>();

			toggles.Add(toggle);

			var objs = obj.GetComponent<UIItem>().relatedGameObject;
			var colorConf = ConfChangeColor.Get(colorList[i]);
			Color color;
			// The tint comes from color_UI and is applied only when it parses, but the checked
			// state compares against the color field.
			if (ColorUtility.TryParseHtmlString("#" + colorConf.color_UI, out color))
			{
				objs[0].GetComponent<UIImage>().color = color;
			}

			toggle.controlID = 101;
			toggle.value = colorList[i];
			toggle.group = UI.bigColorItemLayout;

			obj.transform.parent = UI.bigColorItemLayout.transform;
			obj.transform.localScale = Vector3.one;

			toggle.isOn = m_currentColor == "#" + colorConf.color;
		}

		// Vertical scrolling is enabled only when there are more colours than scrollViewCount,
		// which defaults to 24.
		UI.bigColorScrollView.vertical = colorList.Count > UI.scrollViewCount;
	}

	void SwitchOffToggle() {
		foreach (var item in toggles)
		{
			item.isOn = false;
		}
	}

	void SliderOnValueChanged(float value)
	{
		SwitchOffToggle();
		Color color = UI.CRGB.GetColorBySliderValue(value);
		Debugger.Log(value.ToString());
		UI.CP.SetColorPanel(color);
		UI.CC.setShowColor(true);
	}


	void CC_getPos(Vector2 pos, bool changeColor)
	{
	}

	IEnumerator SetDefaultColor()
	{
		yield return new WaitForEndOfFrame();
		Color color;
		if (ColorUtility.TryParseHtmlString(m_currentColor, out color))
		{
			UI.colorShow.color = color;
			
			if (isCustomizeMode)
			{
				UI.CP.SetColorPanel(color);
				UI.CC.setShowColor(false);
			}
			
			for (int i = 0; i < toggles.Count; i++)
			{
				toggles[i].isOn = m_currentColor == "#" + ConfChangeColor.Get(colorList[i]).color;
			}
			
			DlgAvatar._ins.SetDefaultColor(conf.sn);
		}
	}



	void SetColorMode()
	{
		// Only the part's first cloth type decides the mode. LECM_Customize turns on custom mode,
		// and every other value leaves it off.
		var confTabs = ConfAvatarTabs.Get(conf.cloth_type[0]);
		var mod = confTabs.color_show;
		isCustomizeMode = false;

		switch (mod)
		{
			case (int)LE_Color_Mode.LECM_Default:
				{
					break;
				}

			case (int)LE_Color_Mode.LECM_Customize:
				{
					isCustomizeMode = true;
					break;
				}
			default:
				break;
		}
	}

	public override void NativeBackBtnEvent(object b)
	{
		if (TopUIName == mz_Name)
		{
			OnBtnSaveClick(0, null);
		}
	}

	public override void Open(System.Action closeF, Transform trs, object param)
	{
		var arr = param as object[];
		conf = (ConfAvatarParts)arr[0];
		ci = (int)arr[1];
		ctci = ci;
		var ccConf = ConfChangeColor.Get(ci);
		// An unknown colour id falls back to black and logs an error.
		m_currentColor = "#000000";
		if (ccConf != null)
		{
			m_currentColor = "#" + ccConf.color;
		}
		else
		{
			Debugger.LogError($"颜色错误{ci}");
		}
		colorList = conf.change_color.ToList();

		ac = (System.Action<int>)arr[2];

		base.LoadPrefab("DlgColor", closeF, trs);

		DlgBase.UINameStack.Push(mz_Name);
		DlgBase.TopUIName = DlgBase.UINameStack.Peek();
	}

	public override void Clear()
	{
		base.Clear();
		colorList.Clear();
		m_currentColor = "";
	}

	public override void OnInit(GameObject Go)
	{
		UI = Go.GetComponent<AvatarColorUI>();

		SetColorMode();
		
		// Pressing the colour panel unchecks every preset toggle.
		UI.CP.onPointerDown = SwitchOffToggle;

		SetEvent(10, 100, OnBtnSaveClick);
		SetEvent(22, 101, OnColorToggleClick);
	}

	public override void OnShow()
	{
		base.OnShow();
		// The same handler is removed in OnHide. Delegates built from the same method and target
		// compare equal, so the removal succeeds.
		UI.CC.getPos += new ColorCircle.RetureTextuePosition(CC_getPos);
		InitColorItem();
	}
	public override void OnHide(int Code)
	{
		base.OnHide(Code);
		UI.CC.getPos -= new ColorCircle.RetureTextuePosition(CC_getPos);
		// Reverts the avatar to the committed colour when the dialog hides.
		ChangeColor(ci);
	}
}
