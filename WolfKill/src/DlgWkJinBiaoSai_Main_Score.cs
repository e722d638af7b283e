/*
 * Fills the player's score card from the home user info and shows their results on a rank chart.
 * InitInfo sets fixed labels and prepares panelRank, so it must run before SetData. SetData hands
 * recordList straight to panelRank.SetData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class DlgWkJinBiaoSai_Main_Score : MonoBehaviour {
	[SerializeField]
	private GameObject scoreObj;

	[SerializeField]
	private GameObject panelScore;
	[SerializeField]
	private UIImage imgHead;
	[SerializeField]
	private UIImage imgDuanwei;
	[SerializeField]
	private UIText textDuanwei;
	[SerializeField]
	private UIText textName;
	[SerializeField]
	private UIImage imgSex;
	[SerializeField]
	private UIText labelRank;
	[SerializeField]
	private UIText textRank;

	[SerializeField]
	private GameObject panelRankTitle;
	[SerializeField]
	private UIText textRankTitle;
	[SerializeField]
	private JinBiaoSaiScore_PanelRank panelRank;

	private readonly string kStrRank = WkStrHelper.GetSafeStr (10191047);

	public void InitInfo(){
		labelRank.SetText (WkStrHelper.GetSafeStr (10191030));
		textRankTitle.SetText (WkStrHelper.GetSafeStr (10191031));
		panelRank.InitInfo ();
	}

	/// <summary>
	/// mInfo must not be null; only recordInfo has a null fallback.
	/// </summary>
	public void SetData(JinBiaoSai_HomeUserInfo mInfo, JinBiaoSai_GameContestRecord recordInfo, List<JinBiaoSai_GameContestRecord> recordList){
		textName.text = mInfo.nickname;
		imgHead.GetComponent<GifTextureContent> ().LoadGif (mInfo.headImg);
		// Any sex value other than 1 shows the "female" sprite.
		imgSex.SetSprite ((mInfo.sex == 1) ? "male" : "female");
		imgDuanwei.SetSprite (JinBiaoSaiMod.Inst.GetDuanweiIcon (mInfo.fightStar));
		textDuanwei.SetText (mInfo.fightStar.ToString ());

		// Without a record, the rank text falls back to kStrRank.
		if (recordInfo != null) {
			textRank.SetText (recordInfo.rankName);
		} else {
			textRank.SetText (kStrRank);
		}

		panelRank.SetData (recordList);
	}
}
