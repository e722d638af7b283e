/*
 * Shows a ranking made of three podium cells over a scrolling list, plus the player's own row.
 * InitInfo fills topCellList and must come before SetData_RankList. ResetRankContentPos is
 * separate and moves the list back one frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class DlgWkLangWangSai_Main_Rank : MonoBehaviour {
	public GameObject rankObj;

	[SerializeField]
	private GameObject panelRankList;
	[SerializeField]
	private UIScrollView scrollRect;

	[SerializeField]
	private WKSaishiiRankTopCell topCell1;
	[SerializeField]
	private WKSaishiiRankTopCell topCell2;
	[SerializeField]
	private WKSaishiiRankTopCell topCell3;
	private List<WKSaishiiRankTopCell> topCellList = new List<WKSaishiiRankTopCell>();

	[SerializeField]
	private UIText textPaiming;
	[SerializeField]
	private UIText textName;
	[SerializeField]
	private UIText textNum;

	[SerializeField]
	private UIWrapContent contentRank;

	[SerializeField]
	private WKSaiShiRankNormalCell selfRankCell;

	public void InitInfo(){
		textPaiming.SetText (WkStrHelper.GetSafeStr (10191021));
		textName.SetText (WkStrHelper.GetSafeStr (10191024));
		textNum.SetText (WkStrHelper.GetSafeStr (10191067));
	
		//topCell
		topCellList.Clear ();
		topCellList.Add (topCell1);
		topCellList.Add (topCell2);
		topCellList.Add (topCell3);
	}

	/// <summary>
	/// rankList must not be null. Missing podium places fall back to SetDataDefault, so a two-entry
	/// list leaves the third cell at its default.
	/// </summary>
	public void SetData_RankList(List<LangWangSaiMain_RankInfo> rankList){
		int len = rankList.Count;
		for (int i = 0; i < 3; i++) {
			if (i < len) {
				topCellList [i].SetData_LWS (i, rankList [i]);
			} else {
				topCellList [i].SetDataDefault (i);
			}
		}
		//content
		int leftNum = Math.Max (5, (len-3));
		contentRank.SetDataNum (leftNum);
	}

	public void ResetRankContentPos(){
		StartCoroutine (DelayResetContentPos ());
	}

	/// <summary>
	/// Waiting a frame lets the list resize before the scroll position and the content offset are
	/// reset.
	/// </summary>
	private IEnumerator DelayResetContentPos(){
		yield return new WaitForEndOfFrame ();
		scrollRect.verticalNormalizedPosition = 1;
		contentRank.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
	}

	public void SetSelfRankInfo(LangWangSaiMain_SelfRank rankInfo){
		selfRankCell.SetSelfData_LWS(rankInfo);
	}
}
