/*
 * Collects a problem report: the user picks one category from a toggle group built from a fixed
 * category-to-label map and types a description. Submitting hands the category number and text to
 * the error log module and closes the dialog. The chosen category lives in type, which starts as
 * Other and is reset to Other on Clear; toggles report their value through control id 4000.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DlgWkQuestionFeedback : DlgBase
{
	public static DlgWkQuestionFeedback _ins = new DlgWkQuestionFeedback();
	private GameObject _selectLayout;

	private string desc;
	
	private int type;

	private UIInputField descField;
	Dictionary<int, string> QuestionNameList;

	public override void Open(Action closeF, Transform trs, object param)
	{
		LoadPrefab("DlgWkQuestionFeedback", closeF, trs);
	}

	public override void Clear()
	{
		type = (int)WK_ErrorLogMod.QuestionFeedbackType.Other;
		base.Clear();
	}

	public override void OnInit(GameObject Go)
	{
		SetEvent(10, -1, OnCloseButtonClick);
		SetEvent(10, 100, OnSummitButtonClick);
		SetEvent(22, 4000, OnToggleSelectUserId);
		GameObject[] gameobjects = m_Dlg.relatedGameObject;
		_selectLayout = gameobjects[2];
		// Stores the toggle template in m_Cmp so InitUserIdList can clone it.
		m_Cmp["Prefab_UserId"] = gameobjects[3];
		descField = gameobjects[4].GetComponent<UIInputField>();
	}

	private void InitUserIdList()
	{
		// Creates one toggle per map entry, each carrying its category number as its value, and
		// turns on only the Other toggle to match the default type.
		ToggleGroup toggleGroup = _selectLayout.GetComponent<ToggleGroup>();
		foreach (var pair in QuestionNameList)
		{
			GameObject obj = GameObject.Instantiate(m_Cmp["Prefab_UserId"] as GameObject);
			UIToggle toggle = obj.GetComponent<UIToggle>();
			toggle.controlID = 4000;
			toggle.value = pair.Key;
			obj.GetComponentInChildren<UIText>().text = pair.Value.ToString();
			toggle.group = toggleGroup;
			// Reparenting keeps world scale, so local scale is reset to one afterwards.
			obj.transform.parent = _selectLayout.transform;
			obj.transform.localScale = Vector3.one;
			toggle.isOn = pair.Key == (int)WK_ErrorLogMod.QuestionFeedbackType.Other;
		}
	}

	public override void OnHide(int Code)
	{
		base.OnHide(Code);
	}

	public override void OnShow()
	{
		InitUserIdList();
	}

	private void OnSummitButtonClick(int a, object b)
	{
		// An empty description blocks submission with a toast asking for a short description of
		// the problem, and the dialog stays open.
		desc = descField.text;
		if (String.IsNullOrEmpty(desc))
		{
			CommonUIUtils.ShowToast("请对遇到的问题进行简短描述");
			return;
		}
		IxsaRa.Singleton<WK_ErrorLogMod>.Inst.SubmitQuestion(type, desc);
		Close();
	}

	private void OnCloseButtonClick(int a, object b)
	{
		Close();
	}

	private void OnToggleSelectUserId(int a, object b)
	{
		// The toggle value is the category number assigned in InitUserIdList.
		type = Convert.ToInt32(b);
	}

	public DlgWkQuestionFeedback()
	{
		type = (int)WK_ErrorLogMod.QuestionFeedbackType.Other;
		QuestionNameList = new Dictionary<int, string>()
		{
			{ (int)WK_ErrorLogMod.QuestionFeedbackType.Lag, "游戏中卡顿、卡死" },
			{ (int)WK_ErrorLogMod.QuestionFeedbackType.UI, "页面显示错误" },
			{ (int)WK_ErrorLogMod.QuestionFeedbackType.Logic, "游戏逻辑判定错误" },
			{ (int)WK_ErrorLogMod.QuestionFeedbackType.Voice, "语音相关问题" },
			{ (int)WK_ErrorLogMod.QuestionFeedbackType.Other, "其他问题" },
		};
	}
}
