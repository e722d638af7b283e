/*
 * Lets the player pick gender 1 or 2, where 2 uses the woman assets, and one of three roles,
 * showing the matching preview object and role icons. The six previews are stored in m_Cmp under
 * Prefab_Man0..2 and Prefab_WoMan0..2; each change hides the old key's object and shows the new
 * one. The role icons are SelectGenderItem components created in OnInit, and their highlight
 * follows the OnGenderItemSelect event. Confirm sends the gender and role id to TW_LoginMod, and
 * the SelectGenderFinish event, heard only while the dialog is shown, moves on to the home page.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

public class DlgSelectGender : DlgBase
{
	public override void Open(Action closeF, Transform trs, object param)
	{
		base.LoadPrefab("DlgSelectGender", closeF, trs, "");
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override void OnInit(GameObject Go)
	{
		// The icon list is emptied before new items are added. The item at index 1 starts
		// highlighted, matching _curRole 1.
		this._genderList.Clear();
		GameObject[] relatedGameObject = this.m_Dlg.relatedGameObject;
		this.m_Cmp["gender_man"] = relatedGameObject[0];
		this.m_Cmp["gender_woman"] = relatedGameObject[1];
		GameObject[] relatedGameObject2 = relatedGameObject[2].GetComponent<UIItem>().relatedGameObject;
		for (int i = 0; i < relatedGameObject2.Length; i++)
		{
			SelectGenderItem selectGenderItem = relatedGameObject2[i].AddComponent<SelectGenderItem>();
			this._genderList.Add(selectGenderItem);
			// Icon names are 1-based: gender 2 with i 0 gives woman_creatrole_1.
			string text = (this._curGender == 2) ? "woman_creatrole_" : "man_creatrole_";
			selectGenderItem.setItem(string.Format("{0}{1}", text, i + 1), i, i == 1);
		}
		this._Role = relatedGameObject[3].transform;
		this.m_Cmp["Prefab_Man0"] = relatedGameObject[4];
		this.m_Cmp["Prefab_Man1"] = relatedGameObject[5];
		this.m_Cmp["Prefab_Man2"] = relatedGameObject[6];
		this.m_Cmp["Prefab_WoMan0"] = relatedGameObject[7];
		this.m_Cmp["Prefab_WoMan1"] = relatedGameObject[8];
		this.m_Cmp["Prefab_WoMan2"] = relatedGameObject[9];
		base.SetEvent(10, 1001, new Action<int, object>(this.OnGenderButtonClick));
		base.SetEvent(10, 2001, new Action<int, object>(this.OnGenderSelectClick));
		base.SetEvent(10, 3001, new Action<int, object>(this.OnConfimGenderSelectClick));
	}

	private void OnConfimGenderSelectClick(int a, object b)
	{
		// One row per gender and one column per role. Gender 2 with role 1 gives index 4, id 202;
		// gender 1 with role 0 gives 101.
		int roleId = this._RoleArr[3 * (this._curGender - 1) + this._curRole];
		IxsaRa.Singleton<TW_LoginMod>.Inst.SelectGender(this._curGender, roleId);
	}

	private void OnGenderSelectClick(int a, object b)
	{
		// b is the icon index; choosing the role already selected does nothing.
		int num = Convert.ToInt32(b);
		if (num == this._curRole)
		{
			return;
		}
		int curRole = this._curRole;
		this._curRole = num;
		// The event lets every SelectGenderItem update its highlight before the previews swap.
		LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnGenderItemSelect", b);
		string key = (this._curGender == 2) ? string.Format("Prefab_WoMan{0}", curRole) : string.Format("Prefab_Man{0}", curRole);
		string key2 = (this._curGender == 2) ? string.Format("Prefab_WoMan{0}", this._curRole) : string.Format("Prefab_Man{0}", this._curRole);
		(this.m_Cmp[key] as GameObject).SetActive(false);
		(this.m_Cmp[key2] as GameObject).SetActive(true);
	}

	private void OnGenderButtonClick(int a, object b)
	{
		// The old role and gender are read before they change, so the preview that is hidden is
		// the one that was shown.
		int curRole = this._curRole;
		int num = Convert.ToInt32(b);
		if (num == this._curGender)
		{
			return;
		}
		string key = (this._curGender == 2) ? string.Format("Prefab_WoMan{0}", curRole) : string.Format("Prefab_Man{0}", curRole);
		this._curGender = num;
		// The role resets to 1, which is the same item that setItem marks as on below.
		this._curRole = 1;
		string key2 = (this._curGender == 2) ? string.Format("Prefab_WoMan{0}", this._curRole) : string.Format("Prefab_Man{0}", this._curRole);
		(this.m_Cmp[key] as GameObject).SetActive(false);
		(this.m_Cmp[key2] as GameObject).SetActive(true);
		this.SetGenderButtonInfo();
		for (int i = 0; i < this._genderList.Count; i++)
		{
			SelectGenderItem selectGenderItem = this._genderList[i];
			if (selectGenderItem != null)
			{
				string text = (this._curGender == 2) ? "woman_creatrole_" : "man_creatrole_";
				selectGenderItem.setItem(string.Format("{0}{1}", text, i + 1), i, i == 1);
			}
		}
	}

	private void SetGenderButtonInfo()
	{
		(this.m_Cmp["gender_woman"] as GameObject).SetActive(this._curGender == 2);
		(this.m_Cmp["gender_man"] as GameObject).SetActive(this._curGender != 2);
	}

	/// <summary>
	/// Runs on SelectGenderFinish: opens the home page and the loading screen, then closes this
	/// dialog.
	/// </summary>
	private void EnterGame(object b = null)
	{
		IxsaRa.Singleton<TW_LoginMod>.Inst.GetYouth();
		DlgHomePage._ins.Open(null, null, null);
		DlgFullScreenLoading._ins.Open(null, null, null);
		this.Close();
	}

	public override void OnShow()
	{
		base.OnShow();
		LE_Single<LE_Event_Mgr>.Get().AddEvent("SelectGenderFinish", new EventFunction(this.EnterGame));
	}

	public override void OnHide(int Code)
	{
		base.OnHide(Code);
		LE_Single<LE_Event_Mgr>.Get().DelEvent("SelectGenderFinish", new EventFunction(this.EnterGame));
	}

	public static DlgSelectGender _ins = new DlgSelectGender();

	private Transform _Role;

	/// <summary>
	/// Role ids: the first three belong to gender 1, the next three to gender 2.
	/// </summary>
	private int[] _RoleArr = new int[]
	{
		101,
		102,
		103,
		201,
		202,
		203
	};

	private int _curGender = 2;

	private int _curRole = 1;

	private List<SelectGenderItem> _genderList = new List<SelectGenderItem>();
}
