/*
 * Runs the checkout dialog for avatar items, used either to buy them or to send them as a gift.
 * Open sorts the incoming item ids ascending and copies them into two lists: orgList, the rows
 * shown, and buyList, the ids currently selected, which starts out equal to orgList. Row toggles
 * add ids to or remove them from buyList, and each change recomputes the per-currency totals and
 * redraws the count and cost line. Buying hands buyList to DlgAvatar; closing slides the panel
 * down, broadcasts the remaining selection and closes. Open pushes the dialog onto the shared
 * UINameStack and close pops it, so the back button only acts while this dialog is on top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.Config;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DlgAvatarSale : DlgBase
{
	public static DlgAvatarSale _ins = new DlgAvatarSale();

	bool isAvatarOpenFromSendGift;

	/// <summary>
	/// OnInit snaps the panel to m_EndY and tweens it up to m_StartY; closing tweens it back down
	/// to m_EndY.
	/// </summary>
	float m_EndY = -890;
	float m_StartY = -42;

	const float moveDuration = 0.2f;
	Ease ease = Ease.Linear;

	private List<int> orgList = new List<int>();
	List<int> buyList = new List<int>();

	AvatarSaleUI UI;

	void SetSaleInfo()
	{
		// The label depends on whether the dialog serves gifting or buying, and is followed by the
		// number of selected ids.
		var str = Common.Config.ConfLocalize.Get(isAvatarOpenFromSendGift ? 10020062 : 10010010).str;
		UI.num.SetText($"{str}·{buyList.Count}");

		UpdateCost();
		SetCost();
	}

	int diamond;
	int golds;
	int xiuTicket;

	/// <summary>
	/// Each currency group appears only when its total is above zero, and its amount is wrapped in
	/// a rich-text red colour tag when it exceeds the player's balance held by DlgAvatar.
	/// Separators appear only between groups that are present: diamond 0, gold 50, ticket 10 hides
	/// the diamond plus and shows the ticket plus.
	/// </summary>
	void SetCost()
	{
		UI.diamond.SetActive(diamond > 0);
		UI.diamondNum.gameObject.SetActive(diamond > 0);
		UI.diamondNum.SetText(diamond <= DlgAvatar._ins.playerDiamond ? $"{diamond}" : $"<color={UI.redColor}>{diamond}</color>");
		UI.plusObj.SetActive(diamond > 0 && (golds > 0 || xiuTicket > 0));

		UI.xiuTicket.SetActive(xiuTicket > 0);
		UI.xiuTicketNum.gameObject.SetActive(xiuTicket > 0);
		UI.xiuTicketNum.SetText(xiuTicket <= DlgAvatar._ins.walletData.data.xiuTicket ? $"{xiuTicket}" : $"<color={UI.redColor}>{xiuTicket}</color>");
		UI.xiuTicketPlusObj.SetActive(xiuTicket > 0 && golds > 0);

		UI.money.SetActive(golds > 0);
		UI.moneyNum.gameObject.SetActive(golds > 0);
		UI.moneyNum.SetText(golds <= DlgAvatar._ins.walletData.data.golds ? $"{golds}" : $"<color={UI.redColor}>{golds}</color>");

		// The layout pass is deferred to the end of the frame on UIManager's coroutine runner,
		// after this frame's activation changes have been applied.
		UIManager.instance.StartCoroutine(SetLayoutHorizontal());

	}

	private IEnumerator SetLayoutHorizontal()
	{
		yield return new WaitForEndOfFrame();
		UI.horizontalLayoutGroup.SetLayoutHorizontal();
	}

	void UpdateCost()
	{
		diamond = GetTotalPrice(CurrencyType.diamond);
		golds = GetTotalPrice(CurrencyType.coin);
		xiuTicket = GetTotalPrice(CurrencyType.xiuTicket);
	}

	/// <summary>
	/// Adds up the cost of every buyList entry whose price uses the given currency. An id with no
	/// price info keeps currency -1 and is skipped, and a repeated id is counted twice. With
	/// buyList [3,5], where 3 costs 20 diamonds and 5 costs 40 coins, this returns 20 for diamond
	/// and 40 for coin.
	/// </summary>
	int GetTotalPrice(CurrencyType cType)
	{
		var price = 0;
		buyList.ForEach(sn =>
		{
			int currencyType = -1;
			int cost = -1;
			PriceInfo info;
			if (DlgAvatar._ins.GetPriceInfo(sn, out info))
			{
				currencyType = info.currency_type;
				cost = info.cost;
			}

			if (currencyType == (int)cType)
			{
				price += cost;
			}
		});

		return price;
	}

	/// <summary>
	/// Blocks repeated purchase requests after the first click; it is cleared on a network error
	/// and again each time the dialog is shown.
	/// </summary>
	public bool isClickBuy = false;
	void OnBtnBuyClick(int a, object b)
	{
		if(isClickBuy)
		{
			return;
		}

		isClickBuy = true;
		if (DlgAvatar._ins.CheckNetError())
		{
			isClickBuy = false;
			return;
		}

		// Converting to a set sends each id once, even if buyList holds it twice.
		DlgAvatar._ins.Purchase(buyList.ToHashSet(), 1);

		// Joins the ids with commas and trims the trailing comma, so [3,5] becomes "3,5" and an
		// empty list stays "".
		var str = "";
		foreach (var item in buyList)
		{
			str += item.ToString() + ",";
		}
		if (str.Length > 0)
		{
			str = str.Substring(0, str.Length - 1);
		}
		if (isAvatarOpenFromSendGift)
		{
			DlgAvatar._ins.DaDian("send", str);
		}
		else
		{
			DlgAvatar._ins.DaDian("buy", str);
		}
	}

	/// <summary>
	/// The payload is {id, isOn}. In suit mode, toggling a part of an advanced suit selects or
	/// deselects the whole suit; otherwise only that id changes. Every listener then gets its own
	/// copy of buyList.
	/// </summary>
	void OnSaleToggleClick(int a, object b)
	{
		object[] bb = b as object[];
		var sn = Convert.ToInt32(bb[0]);
		var isOn = Convert.ToBoolean(bb[1]);

		ConfSuit curSuit = null;
		if (DlgAvatar._ins.IsInSuitMode)
		{
			curSuit = ConfSuit.Get(DlgAvatar._ins.LastSuitID);
		}

		if (curSuit != null && curSuit.avatarparts_list.Contains(sn) && DlgAvatar.CheckIsAdvancedSuit(curSuit.quality_level))
		{
			SetSuit(isOn, curSuit);
		}
		else
		{
			if (isOn)
			{
				buyList.Add(sn);
			}
			else
			{
				buyList.Remove(sn);
			}
		}

		LE_Event_Mgr.Get().DispatchEvent("ShopListItemClick", new List<int>(buyList));
		SetSaleInfo();
	}

	/// <summary>
	/// Flips the toggle on every cached row whose id is in the suit. It then adds only the missing
	/// suit parts, or removes only the present ones, so those ids never appear twice in buyList.
	/// </summary>
	void SetSuit(bool isOn, ConfSuit conf)
	{
		var bagTrs = (m_Cmp["bagTrs"] as List<object>);
		var array = new HashSet<int>(conf.avatarparts_list);

		foreach (var item in bagTrs)
		{
			AvatarSaleItem.SetToggleIsOn(item as Dictionary<string, object>, array, isOn);
		}

		if (conf.avatarparts_list != null && conf.avatarparts_list.Length != 0)
		{
			foreach (var item in conf.avatarparts_list)
			{
				if (isOn)
				{
					if (!buyList.Contains(item))
					{
						buyList.Add(item);
					}
				}
				else
				{
					if (buyList.Contains(item))
					{
						buyList.Remove(item);
					}
				}
			}
		}

	}

	/// <summary>
	/// Handles the wrap-content recycling callback with the payload {index, row transform}. The row
	/// cache in m_Cmp is created on first use, and a transform seen for the first time gets new row
	/// data before being bound.
	/// </summary>
	public void OnItemUpdate(int a, object b)
	{
		object[] bb = b as object[];
		var index_int = (int)bb[0];
		var tgoItem = (Transform)bb[1];

		if (!m_Cmp.ContainsKey("bagTrs"))
		{
			m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
		}

		var dicItem = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], tgoItem);
		if (dicItem == null)
		{
			dicItem = AvatarSaleItem.Make(tgoItem);
			MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], dicItem);
		}

		// An index past the end of orgList binds id 0.
		var cat = 0;
		if (orgList != null && index_int < orgList.Count)
		{
			cat = orgList[index_int];
		}

		AvatarSaleItem.SetItem(dicItem, cat, buyList);
	}

	public void SetBgHeight()
	{
		// One item uses oneHeight, two use twoHeight, and any other count, zero included, uses
		// normalHeight. Scrolling is enabled only for more than two items.
		UI.bgTrans.sizeDelta = new Vector2(UI.bgTrans.rect.width, buyList.Count == 1 ? UI.oneHeight : buyList.Count == 2 ? UI.twoHeight : UI.normalHeight);
		UI.scrollView.enabled = buyList.Count > 2;
	}

	void OnCloseButtonClick(int a, object b)
	{
		// The stack is popped only when this dialog is on top, and TopUIName then falls back to
		// the entry below it.
		if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
		{
			DlgBase.UINameStack.Pop();
			if (DlgBase.UINameStack.Count > 0)
			{
				DlgBase.TopUIName = DlgBase.UINameStack.Peek();
			}
		}

		DOTween.Sequence()
			.Append(UI.Center.DOLocalMoveY(m_EndY, moveDuration).SetEase(ease))
			.AppendCallback(() =>
			{
				// Runs only after the slide-out tween ends, so listeners receive the final
				// selection just before Close.
				LE_Event_Mgr.Get().DispatchEvent("UpdateShopList", new List<int>(buyList));
				Close();
			})
			.Play();
	}

	public override void NativeBackBtnEvent(object b)
	{
		// Back presses are ignored while another dialog sits above this one.
		if (DlgBase.TopUIName == mz_Name)
		{
			OnCloseButtonClick(0, null);
		}
	}

	public override void Open(Action closeF, Transform trs, object param)
	{
		// The param must be object[] {bool fromSendGift, List<int> ids}. The sort reorders the
		// caller's list in place.
		var arr = (object[])param;
		isAvatarOpenFromSendGift = (bool)arr[0];

		var sn = arr[1] as List<int>;
		sn.Sort((a, b) => {
			return a - b;
		});
		orgList = new List<int>(sn);

		// buyList is a separate copy, so deselecting an item leaves its row in the displayed list.
		buyList = new List<int>(sn);

		base.LoadPrefab("DlgAvatarSale", closeF, trs);

		DlgBase.UINameStack.Push(mz_Name);
		DlgBase.TopUIName = DlgBase.UINameStack.Peek();
	}

	public override void Clear()
	{
		base.Clear();
		// Only the selection is emptied here; orgList is replaced on the next Open.
		buyList.Clear();
	}

	public override void OnInit(GameObject Go)
	{
		SetEvent(10, -1, OnCloseButtonClick);
		SetEvent(24, 100, OnSaleToggleClick);
		SetEvent(53, 200, OnItemUpdate);

		SetEvent(10, 300, OnBtnBuyClick);

		UI = Go.GetComponent<AvatarSaleUI>();

		// Starts off-screen and slides in over moveDuration.
		UI.Center.localPosition = new Vector3(0, m_EndY, 0);
		UI.Center.DOLocalMoveY(m_StartY, moveDuration).SetEase(ease);
	}
	public override void OnHide(int Code)
	{
		base.OnHide(Code);
	}
	public override void OnShow()
	{
		base.OnShow();

		UI.SetTitle(isAvatarOpenFromSendGift ? 10020064 : 10020065);
		// Re-enables buying each time the dialog is shown.
		isClickBuy = false;
		SetBgHeight();
		UI._selectLayout.SetDataNum(orgList.Count, 0, true, true);
		SetSaleInfo();
	}
}
