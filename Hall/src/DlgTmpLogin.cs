/*
 * Picks a temporary wolf server id and a room id, then hands off to DlgWolfLoad. Open itself loads
 * no prefab: it fills urlDic with five copies of AppConst.wolfservertmpUrl, sets the wolf platform
 * flag with sid 0 and opens DlgWolfLoad at once. ConnectServer maps the selected index to a server
 * id and stores the typed room number in AppConst._gameParamInfo before opening DlgWolfLoad.
 */
using System;
using System.Collections.Generic;
using LitJson;
using IxsaRa;
using UnityEngine;

public class DlgTmpLogin : DlgBase
{
	public override void Open(Action closeF, Transform trs, object param)
	{
		this.urlDic.Clear();
		this.urlDic.Add(0, AppConst.wolfservertmpUrl);
		this.urlDic.Add(1, AppConst.wolfservertmpUrl);
		this.urlDic.Add(2, AppConst.wolfservertmpUrl);
		this.urlDic.Add(3, AppConst.wolfservertmpUrl);
		this.urlDic.Add(4, AppConst.wolfservertmpUrl);
		AppConst.isUseWolfPlatform = true;
		AppConst.wolfservertmpSid = 0;
		DlgWolfLoad._ins.Open(null, null, null);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override void OnInit(GameObject Go)
	{
		GameObject[] relatedGameObject = this.m_Dlg.relatedGameObject;
		this.inputtxt = relatedGameObject[0].GetComponent<UIInputField>();
		base.SetEvent(22, 100, new Action<int, object>(this.OnServerSelect));
		base.SetEvent(10, 200, new Action<int, object>(this.ConnectServer));
	}

	public override void OnHide(int Code)
	{
		base.OnHide(Code);
	}

	public override void OnShow()
	{
	}

	private void OnServerSelect(int a, object b)
	{
		// b is unboxed directly, so the selection event must pass a boxed int.
		this.selectIndex = (int)b;
	}

	private void ConnectServer(int a, object b)
	{
		// Text not made only of ASCII digits, including empty text or -5, is replaced by 0.
		if (!this.checkTxtNum(this.inputtxt.text))
		{
			this.inputtxt.text = "0";
		}
		this.Close();
		AppConst.isUseWolfPlatform = true;
		AppConst.wolfservertmpSid = 0;
		AppConst.wolfservertmpUrl = this.urlDic[0];
		// Indexes 0 to 4 map to sid 10, 12, 13, 15 and 16; any other index keeps sid 0.
		if (this.selectIndex == 0)
		{
			AppConst.wolfservertmpSid = 10;
		}
		else if (this.selectIndex == 1)
		{
			AppConst.wolfservertmpSid = 12;
		}
		else if (this.selectIndex == 2)
		{
			AppConst.wolfservertmpSid = 13;
		}
		else if (this.selectIndex == 3)
		{
			AppConst.wolfservertmpSid = 15;
		}
		else if (this.selectIndex == 4)
		{
			AppConst.wolfservertmpSid = 16;
		}
		// A digit string beyond the int range, for example 3000000000, makes Convert.ToInt32 throw
		// OverflowException.
		AppConst._gameParamInfo["roomId"] = Convert.ToInt32(this.inputtxt.text);
		DlgWolfLoad._ins.Open(null, null, null);
	}

	/// <summary>
	/// Returns true only for non-empty text made of the characters 0 to 9; 12a gives false.
	/// </summary>
	private bool checkTxtNum(string txt)
	{
		if (string.IsNullOrEmpty(txt))
		{
			return false;
		}
		string value = "0123456789";
		for (int i = 0; i < txt.Length; i++)
		{
			bool flag = false;
			for (int j = 0; j < value.Length; j++)
			{
				if (txt[i] == value[j])
				{
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				return false;
			}
		}
		return true;
	}

	public static DlgTmpLogin _ins = new DlgTmpLogin();

	private UIInputField inputtxt;

	private Dictionary<int, string> urlDic = new Dictionary<int, string>();

	private int selectIndex;
}
