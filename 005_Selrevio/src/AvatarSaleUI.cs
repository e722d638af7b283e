using Common.Config;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dressing's checkout sheet: the list of what is bought (or given), the sum in each currency
/// (shown red when the wallet falls short), and the sheet's background, one height for one, two
/// or more rows.
/// </summary>
public class AvatarSaleUI : MonoBehaviour
{
	public Transform Center;
	public UIText title;
	public UIText num;
	public UIWrapContent _selectLayout;
	public ScrollRect scrollView;
	public RectTransform bgTrans;
	public float oneHeight;
	public float twoHeight;
	public float normalHeight;

	public HorizontalLayoutGroup horizontalLayoutGroup;
	public GameObject diamond;
	public UIText diamondNum;
	public GameObject plusObj;
	public GameObject xiuTicket;
	public UIText xiuTicketNum;
	public GameObject xiuTicketPlusObj;
	public GameObject money;
	public UIText moneyNum;
	public string redColor = "#FF4D4D";

	/// <summary>The sheet's title, a localize id.</summary>
	public void SetTitle(int localizeId)
	{
		title.SetText(ConfLocalize.Get(localizeId).str);
	}
}
