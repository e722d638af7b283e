using Common.Config;
using UnityEngine;

/// <summary>
/// One character of the character list: its icon and name, whether it is picked and worn, and in
/// the shop its price in its currency. The cell's button carries the list index.
/// </summary>
public class AvatarSelectItem : MonoBehaviour
{
	public UIButton btn;
	public UIImage icon;
	public UIText itemName;
	public GameObject choose;
	public GameObject useing;
	public GameObject giftMark;
	public GameObject priceObj;
	public UIText price;
	public GameObject coinMod;
	public GameObject xiuTicket;
	public GameObject diamondMod;

	private int index;

	public void SetData(int index, int curIndex, int curUseIndex, DlgAvatar.CharacterItemData data, bool shopMode,
		PriceInfo priceInfo, int characterPartId)
	{
		this.index = index;
		btn.value = index;
		if (data != null)
		{
			icon.SetSprite(data.data.dis_icon);
			itemName.SetText(data.data.name);
			giftMark.SetActive(!data.isBuy);
			useing.SetActive(data.data.sn == characterPartId);
		}
		else
		{
			useing.SetActive(index == curUseIndex);
			giftMark.SetActive(false);
		}

		// Price in the shop only: cost_type 1 coins, 2 xiuTicket, 3 diamonds.
		bool showPrice = shopMode && priceInfo != null;
		priceObj.SetActive(showPrice);
		if (showPrice)
		{
			price.SetText(priceInfo.cost.ToString());
			coinMod.SetActive(priceInfo.cost_type == 1);
			xiuTicket.SetActive(priceInfo.cost_type == 2);
			diamondMod.SetActive(priceInfo.cost_type == 3);
		}

		UpdateIsOn(curIndex);
	}

	public void UpdateIsOn(int curIndex, DlgAvatar.CharacterItemData data = null)
	{
		choose.SetActive(index == curIndex);
	}
}
