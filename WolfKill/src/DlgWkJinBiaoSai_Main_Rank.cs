/*
 * Shows a season ranking. InitInfo sets the header texts and gathers the three podium cells into
 * topCellList, which SetData indexes, so InitInfo must run first. SetData fills the podium from
 * the first three entries and sizes the scrolling list. SetSelfRankInfo shows or hides the
 * player's own row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class DlgWkJinBiaoSai_Main_Rank : MonoBehaviour {
	[SerializeField]
	private GameObject rankObj;
	[SerializeField]
	private WkSaiShiMenu_2 groupToggleRank;

	[SerializeField]
	private WKSaishiiRankTopCell topCell1;
	[SerializeField]
	private WKSaishiiRankTopCell topCell2;
	[SerializeField]
	private WKSaishiiRankTopCell topCell3;
	private List<WKSaishiiRankTopCell> topCellList = new List<WKSaishiiRankTopCell>();

	[SerializeField]
	private GameObject panelRank;
	[SerializeField]
	private GameObject rankTop;

	[SerializeField]
	private UIText textPaiming;
	[SerializeField]
	private UIText textName;
	[SerializeField]
	private UIText textNum;

	[SerializeField]
	private GameObject rankListObj;
	[SerializeField]
	private UIWrapContent contentRank;

	[SerializeField]
	private GameObject rankEmptyObj;
	[SerializeField]
	private UIText textEmpty;

	[SerializeField]
	private GameObject selfRankCellObj;
	[SerializeField]
	private WKSaiShiRankNormalCell selfRankCell;

	private readonly string strDw = WkStrHelper.GetSafeStr (10191102);
	private readonly string strDgcs = WkStrHelper.GetSafeStr (10191025);

	public void InitInfo(){
		groupToggleRank.InitRankToggle_JBS_SJ ();
		textPaiming.SetText (WkStrHelper.GetSafeStr (10191021));
		textName.SetText (WkStrHelper.GetSafeStr (10191024));
		textEmpty.SetText (WkStrHelper.GetSafeStr (10191026));
	
		//topCell
		topCellList.Clear ();
		topCellList.Add (topCell1);
		topCellList.Add (topCell2);
		topCellList.Add (topCell3);
	}

	/// <summary>
	/// An idx below 1 picks strDw for the value column header, and any other idx picks strDgcs.
	/// </summary>
	public void SetTitleName(int idx){
		if (idx < 1) {
			textNum.SetText (strDw);
		} else {
			textNum.SetText (strDgcs);
		}
	}

	/// <summary>
	/// 设置排行榜的数据
	/// </summary>
	/// <param name="rankList">top3数据 排行榜数据</param>
	public void SetData(List<JinBiaoSai_HomeRank> rankList, bool showDW = false){
		// Only a null list shows the empty view. An empty but non-null list shows three default
		// podium cells instead.
		if (rankList == null) {
			rankListObj.SetActive (false);
			rankEmptyObj.SetActive (true);
			return;
		}

		int len = rankList.Count;
		for (int i = 0; i < 3; i++) {
			if (i < len) {
				topCellList [i].SetData_JBS (showDW, i, rankList [i]);
			} else {
				topCellList [i].SetDataDefault (i, showDW);
			}
		}
		rankListObj.SetActive (true);
		rankEmptyObj.SetActive (false);
		//content
		int leftNum = Math.Max (5, (len-3));
		contentRank.SetDataNum (leftNum);

		// The offset reset runs only while rankObj is active, and only one frame later.
		if (rankObj.activeSelf) {
			StartCoroutine (DelayResetContentPos ());
		}
	}

	private IEnumerator DelayResetContentPos(){
		yield return new WaitForEndOfFrame ();
		contentRank.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
	}

	public void SetSelfRankInfo(JinBiaoSai_HomeRank rankInfo, bool showDw = false){
		// A null rankInfo hides the own-rank row rather than filling it.
		if (rankInfo == null) {
			selfRankCellObj.SetActive (false);
			return;
		}
		selfRankCellObj.SetActive (true);
		selfRankCell.SetSelfData_JBS (rankInfo, showDw);
	}
}
