/*
 * Draws a result chart of up to five points joined by line segments. SetData hides everything,
 * then places one point per record at a height set by its globalRank. From the second point on, it
 * stretches and rotates the line between that point and the previous one. InitInfo builds the
 * point, line and text lists and must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class JinBiaoSaiScore_PanelRank : MonoBehaviour {
	[SerializeField]
	private GameObject imgLineObj1;
	[SerializeField]
	private GameObject imgLineObj2;
	[SerializeField]
	private GameObject imgLineObj3;
	[SerializeField]
	private GameObject imgLineObj4;

	[SerializeField]
	private GameObject imgPoint1;
	[SerializeField]
	private GameObject imgPoint2;
	[SerializeField]
	private GameObject imgPoint3;
	[SerializeField]
	private GameObject imgPoint4;
	[SerializeField]
	private GameObject imgPoint5;

	[SerializeField]
	private UIText textScore1;
	[SerializeField]
	private UIText textScore2;
	[SerializeField]
	private UIText textScore3;
	[SerializeField]
	private UIText textScore4;
	[SerializeField]
	private UIText textScore5;

	private List<GameObject> imgLineList = new List<GameObject>();
	private List<GameObject> imgPointList = new List<GameObject>();
	private List<UIText> textScoreList = new List<UIText>();

	/// <summary>
	/// Height used for globalRank 1; other ranks use fractions of it.
	/// </summary>
	private readonly float kMaxHeight = 600f;
	public void InitInfo(){
		imgLineList.Clear ();
		imgPointList.Clear ();
		textScoreList.Clear ();

		imgLineList.Add (imgLineObj1);
		imgLineList.Add (imgLineObj2);
		imgLineList.Add (imgLineObj3);
		imgLineList.Add (imgLineObj4);

		imgPointList.Add (imgPoint1);
		imgPointList.Add (imgPoint2);
		imgPointList.Add (imgPoint3);
		imgPointList.Add (imgPoint4);
		imgPointList.Add (imgPoint5);

		textScoreList.Add (textScore1);
		textScoreList.Add (textScore2);
		textScoreList.Add (textScore3);
		textScoreList.Add (textScore4);
		textScoreList.Add (textScore5);

		HideAll ();
	}

	public void HideAll(){
		for (int i = 0; i < 5; i++) {
			imgPointList [i].SetActive (false);

			if (i < 4) {
				imgLineList [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// recordList must not be null and must hold at most five records, since there are only five
	/// points and four lines.
	/// </summary>
	public void SetData(List<JinBiaoSai_GameContestRecord> recordList){
		HideAll ();

		var maxIdx = recordList.Count;

		for (int i = 0; i < maxIdx; i++) {
			var recordInfo = recordList [i];

			SetPointInfo (i, imgPointList [i], textScoreList [i], recordInfo);
		}
	}

	private void SetPointInfo(int idx, GameObject pointObj, UIText textScore, JinBiaoSai_GameContestRecord recordInfo){
		pointObj.SetActive (true);
		var height = GetRankPosY (recordInfo.globalRank);
		RectTransform point = pointObj.GetComponent<RectTransform> ();

		// Only y changes; each point keeps its x from the layout.
		Vector2 v = point.anchoredPosition;
		v.y = height;
		point.anchoredPosition = v;

		textScore.SetText (recordInfo.rankName);

		if (idx > 0) {
			SetLineInfo (idx - 1, imgPointList[idx - 1], imgPointList[idx], imgLineList[idx - 1]);
		}
	}

	/// <summary>
	/// Maps 36, 18, 9 and 1 to a quarter, a half, three quarters and all of kMaxHeight, so rank 9
	/// sits at 450. Any other rank falls back to 150.
	/// </summary>
	private float GetRankPosY(int globalRank){
		float multiple = 0.25f;

		switch (globalRank) {
		case 36:
			multiple = 0.25f;
			break;
		case 18:
			multiple = 0.5f;
			break;
		case 9:
			multiple = 0.75f;
			break;
		case 1:
			multiple = 1;
			break;
		}
		return multiple * kMaxHeight;
	}

	private void SetLineInfo(int idx, GameObject startNode, GameObject endNode, GameObject imgLineObj){
		imgLineObj.SetActive (true);

		RectTransform referLine = startNode.GetComponent<RectTransform>();
		RectTransform rAimLine = endNode.GetComponent<RectTransform>();
		RectTransform rLine = imgLineObj.GetComponent<RectTransform>();
		Vector2 referPos = referLine.anchoredPosition;
		Vector2 difVec = (rAimLine.anchoredPosition - referPos);
		// 画线
		float distance = difVec.magnitude;
		rLine.sizeDelta = new Vector2(distance, rLine.sizeDelta.y);
		rLine.anchoredPosition = referPos + difVec/2;
		rLine.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(difVec.y, difVec.x) * 180 / Mathf.PI);
	}
}
