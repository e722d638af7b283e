/*
 * Loads the DlgWkChooseRole prefab and takes a text component from it. While shown, it listens for
 * task updates and plays the choose_role_bgm track. Hiding unsubscribes, resets the UI and stops
 * the background music before the base hide runs.
 */
using System;
using Game;
using GameCode.Scripts.Manager;
using UnityEngine;

namespace WolfKill;

/// <summary>
///  选角
/// </summary>
public class TaskUI : DlgBase
{
	public static TaskMode _ins = new TaskMode();

	private UIText txtName;

	#region 生命周期

	public override void Open(Action closeF, Transform trs, object param)
	{
		LoadPrefab("DlgWkChooseRole", closeF, trs);
	}

	public override void OnInit(GameObject Go)
	{
		var dlg_objs = m_Dlg.relatedGameObject;
		// Index 0 of relatedGameObject must hold the UIText.
		txtName = dlg_objs[0].GetComponent<UIText>();
	}

	public override void OnShow()
	{
		base.OnShow();
		// Paired with the unsubscribe in OnHide.
		Events.Task.OnUpdate += OnUpdateTask;
		InitUI();
		AudioManager.instance.PlayBGM("choose_role_bgm", true);
	}

	public override void OnHide(int Code)
	{
		Events.Task.OnUpdate -= OnUpdateTask;
		ResetUI();
		// Stops the music started in OnShow so it does not outlive the dialog.
		AudioManager.instance.StopBGM();
		base.OnHide(Code);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	#endregion

	#region 事件回调

	private void OnUpdateTask(int task_id)
	{
	}

	#endregion

	#region 私有函数

	#region 初始化和重置UI

	private void InitUI()
	{
	}

	private void ResetUI()
	{
	}

	#endregion

	#endregion
}
