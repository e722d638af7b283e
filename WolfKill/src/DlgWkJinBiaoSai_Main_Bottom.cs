/*
 * Fills a match screen's bottom bar from a JinBiaoSai_Bottom_Info. SetBottomInfo keeps the info in
 * bInfo and shows or hides the revive price, then SetSignBtnInfo picks the main button label and
 * price panels from btnState. Each panel whose content changes is laid out again one frame later
 * through WaitForRebuildLayout. InitInfo only sets fixed labels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class DlgWkJinBiaoSai_Main_Bottom : MonoBehaviour {
	[SerializeField]
	private GameObject panelBottom;
	public GameObject PanelBottom {
		get { return panelBottom; }
	}
	//报名入场报名
	[SerializeField]
	private GameObject panelSign;
	[SerializeField]
	private UIButton btnSign;
	[SerializeField]
	private UIText textSign;

	[SerializeField]
	private GameObject panelPriceS_F;
	[SerializeField]
	private UIText textPriceS_F;
	[SerializeField]
	private UIImage imgPriceS_F;
	[SerializeField]
	private UIText textPriceNumS_F;

	[SerializeField]
	private GameObject panelPriceS_O;
	[SerializeField]
	private UIText textPriceS_O;
	[SerializeField]
	private UIImage imgPriceS_O;
	[SerializeField]
	private UIText textPriceNumS_O;

	[SerializeField]
	private GameObject panelPriceCSQ;
	[SerializeField]
	private UIImage imgPriceCSQ;
	[SerializeField]
	private UIText textPriceNumCSQ;

	//复活
	[SerializeField]
	private GameObject panelRevive;
	[SerializeField]
	private UIButton btnRevive;
	[SerializeField]
	private UIText textRevive;

	[SerializeField]
	private GameObject panelPriceR_F;
	[SerializeField]
	private UIImage imgPriceR_F;
	[SerializeField]
	private UIText textPriceNumR_F;

	public class JinBiaoSai_Bottom_Info{
		public int btnState;
		public int canRevive;
		public int reviveCostType;
		public int revivePrice;
		public int csticket;
		public int entranceFee;
		public int discountEntranceFee;
	}
	private JinBiaoSai_Bottom_Info bInfo;

	public void InitInfo(){
		textPriceS_F.SetText (WkStrHelper.GetSafeStr (10191013));
		textPriceS_O.SetText (WkStrHelper.GetSafeStr (10191014));
		textRevive.SetText (WkStrHelper.GetSafeStr (10191015));
	}

	/// <summary>
	/// info must not be null; it stays in bInfo because SetSignBtnInfo and SetSignUpInfo read it
	/// afterwards.
	/// </summary>
	public void SetBottomInfo(JinBiaoSai_Bottom_Info info){
		panelBottom.SetActive (true);

		bInfo = info;
		//复活
		if (bInfo.canRevive > 0) {
			panelRevive.SetActive (true);

			// A reviveCostType other than 1 or 2 leaves whatever icon imgPriceR_F already had.
			if (bInfo.reviveCostType == 1) {
				imgPriceR_F.SetSprite (WkCommonMod.GetMoneyIconNameByType (eCostType.Diamond));
			} else if (bInfo.reviveCostType == 2) {
				imgPriceR_F.SetSprite (WkCommonMod.GetMoneyIconNameByType (eCostType.Coin));
			}
			textPriceNumR_F.SetText (bInfo.revivePrice.ToString ());
			StartCoroutine (WaitForRebuildLayout (panelRevive));
		} else {
			panelRevive.SetActive (false);
		}

		SetSignBtnInfo ();
	}

	private void SetSignBtnInfo(){
		panelSign.SetActive (true);
		// The raw state goes on the button even for values without their own case, such as 2.
		btnSign.value = bInfo.btnState;
		switch (bInfo.btnState) {
		case 1://报名
			SetSignUpInfo ();
			break;
		case 3://继续
			SetBtn_GoOn ();
			break;
		case 4://前往
			textSign.SetText (WkStrHelper.GetSafeStr (10191018));
			SetOtherInfo ();
			break;
		// Every value except 1, 3 and 4 lands here, including 0 and 2; only this branch also calls
		// DaDianSystem.DaDian with the state.
		default://开始
			textSign.SetText (WkStrHelper.GetSafeStr (10191016));
			SetOtherInfo ();
			DaDianSystem.DaDian (new { name = "SetBottomInfo", value = bInfo.btnState }, "wolf_game", "wolf_game", "");
			break;
		}
	}

	private void SetSignUpInfo(){
		textSign.SetText (WkStrHelper.GetSafeStr (10191019));

		//报名券
		if (bInfo.csticket > 0) {
			panelPriceS_F.SetActive (false);
			panelPriceS_O.SetActive (false);
			panelPriceCSQ.SetActive (true);

			textPriceNumCSQ.SetText (string.Format ("1 / {0}", bInfo.csticket));
			StartCoroutine (WaitForRebuildLayout (panelPriceCSQ));
		} else {
			panelPriceS_F.SetActive (true);
			panelPriceCSQ.SetActive (false);
			imgPriceS_F.SetSprite (WkCommonMod.GetMoneyIconNameByType (eCostType.Coin));
			//有优惠
			if (bInfo.discountEntranceFee > 0) {
				panelPriceS_O.SetActive (true);
				imgPriceS_O.SetSprite (WkCommonMod.GetMoneyIconNameByType (eCostType.Coin));
				textPriceS_F.gameObject.SetActive (true);

				textPriceNumS_F.SetText (bInfo.discountEntranceFee.ToString ());
				textPriceNumS_O.SetText (bInfo.entranceFee.ToString ());
				StartCoroutine (WaitForRebuildLayout (panelPriceS_F));
				StartCoroutine (WaitForRebuildLayout (panelPriceS_O));
			} else {
				panelPriceS_O.SetActive (false);
				textPriceS_F.gameObject.SetActive (false);
				textPriceNumS_F.SetText (bInfo.entranceFee.ToString ());
				StartCoroutine (WaitForRebuildLayout (panelPriceS_F));
			}
		}
	}

	/// <summary>
	/// Waiting for the end of the frame lets the newly shown panel and its new text settle before
	/// ForceRebuildLayout recomputes its layout.
	/// </summary>
	private IEnumerator WaitForRebuildLayout(GameObject obj){
		yield return new WaitForEndOfFrame ();
		CommonUIUtils.ForceRebuildLayout (obj);
	}

	private void SetOtherInfo(){
		panelPriceS_F.SetActive (false);
		panelPriceS_O.SetActive (false);
		panelPriceCSQ.SetActive (false);
	}

	/// <summary>
	/// Changes only the label and hides the price panels; bInfo and btnSign.value stay as they
	/// were.
	/// </summary>
	public void SetBtn_Start(){
		textSign.SetText (WkStrHelper.GetSafeStr (10191016));
		SetOtherInfo ();
	}

	public void SetBtn_GoOn(){
		textSign.SetText (WkStrHelper.GetSafeStr (10191017));
		SetOtherInfo ();
	}
}
