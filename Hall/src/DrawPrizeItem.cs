/*
 * Displays one lottery reward slot, either as a pool entry from the prize data or as a drawn
 * result. For a result, the icon, name and quality are looked up by item id in the avatar part,
 * makeup and suit tables, in that order. Both setters show a quality tag sprite only when the
 * quality table configures one, and both set the border glow. Separate methods toggle the
 * animation objects and fade the icon in.
 */
using Common.Config;
using DG.Tweening;
using GameCode.Scripts.Manager;
using UnityEngine;

public class DrawPrizeItem:MonoBehaviour
{
    // 是否被激活
    public bool isShow
    {
        get
        {
            // Follows uiRoot's own active flag, not whether its parents are active.
            return uiRoot.activeSelf;
        }
    }
    // UI根节点
    public GameObject uiRoot;

    //奖励父节点
    public GameObject anim;
    public GameObject anim_last;
    public UIImage icon;
    public UIText num;
    public UIText objName;
    public UIButton btn;
    public GameObject border_FX;
    public UIImage qualityTag;

    public void PlayIconAnim()
    {
        // Starts icon and tag fully transparent and fades both to opaque over 0.333 s.
        icon.color = new Color(1, 1, 1, 0);
        qualityTag.color = new Color(1, 1, 1, 0);
        var time = 0.333f;
        icon.DOColor(new Color(1, 1, 1, 1), time);
        qualityTag.DOColor(new Color(1, 1, 1, 1), time);
    }

    /// <summary>
    /// 设置边框微光特效
    /// </summary>
    public void SetBorder(bool enableFx)
    {
        border_FX.SetActive(enableFx);
    }

    // 初始化物品数据
    public void SetData(DrawPrizeSC.PackData data,int index)
    {
        bool enableFx;
        // Slots 0, 3, 6 and 9 get the border glow, every third slot from the first.
        switch (index)
        {
            case 0:
            case 3:
            case 6:
            case 9:
                enableFx = true;
                break;
            default:
                enableFx = false;
                break;
        }
        SetBorder(enableFx);
        icon.SetSprite(data.rewardIconID);
        num.text = "0";
        objName.text = "0";
        var sp = DressDataBase<ConfQualityType>.Get(data.qualityLevel);
        // The tag shows only when the quality level exists in the table and names a sprite.
        // Otherwise it is hidden and its previous sprite is left unchanged.
        var isEnable = sp != null && !string.IsNullOrEmpty(sp.drawPrizeQualityTag);
        if (isEnable)
        {
            qualityTag.SetSprite(sp.drawPrizeQualityTag);
        }
        icon.gameObject.SetActive(true);
        qualityTag.gameObject.SetActive(isEnable);
    }

    private string GetItemIcon(int id)
    {
        // Tables are tried in the order part, makeup, suit and the first match wins; a miss logs
        // an error and returns an empty string.
        var itemPart = DressDataBase<ConfAvatarParts>.Get(id);
        if (itemPart != null)
        {
            return itemPart.icon;
        }
        var itemMakeup = DressDataBase<ConfMakeup>.Get(id);
        if (itemMakeup != null)
        {
            return itemMakeup.icon;
        }
        var itemSuit = DressDataBase<ConfSuit>.Get(id);
        if (itemSuit != null)
        {
            return itemSuit.icon;
        }
        Debug.LogError(string.Format("未找到id={0}的icon", id));
        return string.Empty;
    }

    private string GetItemName(int id)
    {
        var itemPart = DressDataBase<ConfAvatarParts>.Get(id);
        if (itemPart != null)
        {
            return DlgAvatar.GetConfLocalize(itemPart.cloth_name);
        }
        var itemMakeup = DressDataBase<ConfMakeup>.Get(id);
        if (itemMakeup != null)
        {
            return DlgAvatar.GetConfLocalize(itemMakeup.makeup_name);
        }
        var itemSuit = DressDataBase<ConfSuit>.Get(id);
        if (itemSuit != null)
        {
            return DlgAvatar.GetConfLocalize(itemSuit.makeup_name);
        }
        Debug.LogError(string.Format("未找到id={0}的Name", id));
        return string.Empty;
    }

    public static int GetItemQuality(int id)
    {
        // Same lookup order as the icon and name helpers, returning -1 when no table has the id.
        var itemPart = DressDataBase<ConfAvatarParts>.Get(id);
        if (itemPart != null)
        {
            return itemPart.quality_level;
        }
        var itemMakeup = DressDataBase<ConfMakeup>.Get(id);
        if (itemMakeup != null)
        {
            return itemMakeup.quality_level;
        }
        var itemSuit = DressDataBase<ConfSuit>.Get(id);
        if (itemSuit != null)
        {
            return itemSuit.quality_level;
        }
        Debug.LogError(string.Format("未找到id={0}的Quality", id));
        return -1;
    }

    // 初始化物品数据
    public void SetPrizeResultData(DoDrawPrizeSC.PackData data)
    {
        // The icon URL is built from the looked-up icon name, and the image is loaded as a GIF
        // into the icon.
        var url = LE_COMMON_API.GetAvatarUrl(GetItemIcon(data.itemId),true);
        HttpLoad.inst.LoadGif(url, icon);
        num.text = string.Format("{0}",data.num);
        // The ?? keeps the label from being set to null if localization returns null.
        objName.text = GetItemName(data.itemId)??"";
        var sp = DressDataBase<ConfQualityType>.Get(GetItemQuality(data.itemId));
        var isEnable = sp != null && !string.IsNullOrEmpty(sp.drawPrizeQualityTag);
        if (isEnable)
        {
            qualityTag.SetSprite(sp.drawPrizeQualityTag);
            // Glow appears only for quality entries whose sn is at least 3, and only when a tag
            // sprite exists.
            SetBorder(sp.sn >= 3);
        }else
            SetBorder(false);
        icon.gameObject.SetActive(true);
        qualityTag.gameObject.SetActive(isEnable);
    }

    public void PlayAnim()
    {
        // Toggles the reward animation object; anim_last is set separately through SetAnimLast.
        anim.SetActive(true);
    }
    public void StopAnim()
    {
        anim.SetActive(false);
    }
    public void SetAnimLast(bool enable)
    {
        anim_last.SetActive(enable);
    }
}
