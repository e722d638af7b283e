using Common.Config;
using UnityEngine;

/// <summary>
/// A cell of the character list (DlgAvatar's character page, DlgAvatarSelect): the character's icon
/// and name, whether it is picked and whether it is worn, and in the shop its price, or how many a
/// gift entry holds.
/// </summary>
public class AvatarSelectItem : MonoBehaviour
{
    public UIImage icon;                                    //角色图标
    public UIText itemName;                                 //角色名
    public GameObject choose;                               //选中
    public GameObject useing;                               //使用中
    public GameObject priceObj;                             //价格
    public UIText price;
    public GameObject diamondMod;                           //价格的货币图标
    public GameObject coinMod;
    public GameObject xiuTicket;
    public UIText count;                                    //赠送的数量
    public UIButton btn;

    int index;

    /// <summary>Shows the cell at idx. data is null where the caller lists characters by index
    /// only; the price shows in the shop when there is one, the count for a gift entry.</summary>
    public void SetData(int idx, int curIndex, int curUseIndex, DlgAvatar.CharacterItemData data, bool shopMode,
        PriceInfo info, int characterPartId)
    {
        index = idx;
        if (btn != null) btn.value = idx;
        ConfAvatarCharacter conf = data?.data;
        if (conf != null)
        {
            icon.SetSprite(conf.dis_icon);
            itemName.text = conf.name;
        }
        useing.SetActive(idx == curUseIndex || (conf != null && conf.sn == characterPartId));
        priceObj.SetActive(shopMode && info != null && (data == null || data.isBuy));
        if (info != null)
        {
            diamondMod.SetActive(info.currency_type == (int)CurrencyType.diamond);
            coinMod.SetActive(info.currency_type == (int)CurrencyType.coin);
            xiuTicket.SetActive(info.currency_type == (int)CurrencyType.xiuTicket);
            price.text = $"{info.cost}";
        }
        count.gameObject.SetActive(data != null && !data.isBuy);
        if (data != null && !data.isBuy) count.text = $"x{data.count}";
        UpdateIsOn(curIndex, data);
    }

    /// <summary>Marks the cell when it is the one picked.</summary>
    public void UpdateIsOn(int curIndex, DlgAvatar.CharacterItemData data = null)
    {
        choose.SetActive(index == curIndex);
    }
}
