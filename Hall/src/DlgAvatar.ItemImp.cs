/*
 * Drives one avatar clothing cell, keeping its widgets in a string-keyed dictionary instead of
 * fields. Make builds that dictionary from the cell's UIItem.relatedGameObject array. SetItem
 * fills it from an ItemData, and the selection, new-tag and suit helpers later update the same
 * dictionary. Most branches read DlgAvatar._ins.shopMode, so shop cells show prices and currency
 * icons while owned cells show counts and recycle or send buttons.
 */
using System.Collections.Generic;
using Common.Config;
using DG.Tweening;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

public class AvatarClothesItem
{
    /// <summary>
    /// Selected cells get full opacity and are lifted selectedPosY units, while others fade to 0.7
    /// alpha at y 0; SetItemIsOn animates between them over moveDuration seconds.
    /// </summary>
    static public readonly Color selectedColor = new Color(1f, 1f, 1f, 1f);
    static public readonly Color normalColor   = new Color(1f, 1f, 1f, 0.7f);
    public const float selectedPosY = 8;
    public const float normalPosY   = 0;
    public const float moveDuration = 0.2f;
    
    public static Dictionary<string, object> Make(Transform tr)
    {
        Dictionary<string, object> aItem = new Dictionary<string, object>();

        // The prefab must list at least 31 related objects in this exact order, because each key
        // below is bound to a fixed index; a missing entry throws and a reordered one binds the
        // wrong widget.
        GameObject[] gs = tr.GetComponent<UIItem>().relatedGameObject;

        aItem["trs"]              = tr;
        aItem["btn"]              = gs[0].GetComponent<UIButton>();
        aItem["select"]           = gs[1];
        aItem["Icon"]             = gs[2].GetComponent<UIImage>();
        aItem["moneyIcon"]        = gs[3];
        aItem["Price"]            = gs[4].GetComponent<UIText>();
        aItem["qualityTag"]       = gs[5].GetComponent<UIImage>();
        aItem["qualityTagText"]   = gs[6].GetComponent<UIText>();
        aItem["root"]             = gs[7];
        aItem["diamondIcon"]      = gs[8];
        aItem["haveMode"]         = gs[9].GetComponent<UIText>();
        aItem["costMode"]         = gs[10];
        aItem["backimage"]        = gs[11].GetComponent<Image>();
        aItem["loading"]          = gs[12];
        aItem["xiuTicket"]        = gs[13];
        aItem["myMode"]           = gs[14];
        aItem["headIcon"]         = gs[15];
        aItem["recycleSendMode"]  = gs[16];
        aItem["recycle"]          = gs[17];
        aItem["count"]            = gs[18];
        aItem["recycleBtn_1"]     = gs[19].GetComponent<UIButton>();
        aItem["sendBtn"]          = gs[20].GetComponent<UIButton>();
        aItem["recycleBtn_2"]     = gs[21].GetComponent<UIButton>();
        aItem["inUse"]            = gs[22];
        aItem["countText"]        = gs[23];
        aItem["suitQuality"]      = gs[24].GetComponent<UIImage>();
        aItem["suitCount"]        = gs[25];
        aItem["suitCountText"]    = gs[26].GetComponent<UIText>();
        aItem["normal_bg"]        = gs[27];
        aItem["selected_bg"]      = gs[28];
        aItem["subtypeMutex"]     = gs[29];
        aItem["newTag"]           = gs[30];

        return aItem;
    }

    public static void SetSelect(Dictionary<string, object> aItem, bool isSelect)
    {
        Utils.SafeActive(aItem["select"] as GameObject,isSelect);
    }
    
    /// <summary>
    /// The isContain argument is overwritten with false, so haveMode shows only for empty part ids
    /// and costMode shows whenever the dialog is in shop mode.
    /// </summary>
    public static void SetItem(Dictionary<string, object> aItem, ItemData item, bool isContain, int avatarTabs, bool inUse, int index, bool isSubtypeMutex)
    {
        isContain = false;

        bool shopMode = DlgAvatar._ins.shopMode;
        
        bool emptyMode = DlgAvatar._ins.IsEmptyPartId( item.sn );

        Tp<UIText>.Get(aItem["haveMode"]).gameObject.SetActive(isContain || emptyMode);
        Utils.SafeActive(aItem["costMode"] as GameObject, shopMode && !isContain);

        int langId = item.nameID;
        
        ConfLocalize nameConfLocalize = ConfLocalize.Get(langId);
        if(nameConfLocalize != null){
            // The name is wrapped in a rich-text color tag whose color string comes from
            // localization entry 20001; if the name entry is missing, the previous text stays and
            // an error is logged.
            Tp<UIText>.Get(aItem["haveMode"]).text = "<color=" + ConfLocalize.Get(20001).str + ">" + nameConfLocalize.str + "</color>";
        }else{
            Debugger.LogError(string.Format("conf error! Conf {0} nameID {1} == null", item.sn, langId));
        }
        
        ((GameObject)aItem["inUse"]).SetActive(!emptyMode && !shopMode && inUse);
        ((GameObject)aItem["count"]).transform.parent.gameObject.SetActive(!shopMode && !emptyMode);
        ((GameObject)aItem["headIcon"]).transform.parent.gameObject.SetActive(!shopMode && item.isGift);
        ((GameObject)aItem["myMode"]).SetActive(!shopMode && !emptyMode);

        //商店背包
        if(shopMode){
            // currency_type picks at most one icon: 2 shows moneyIcon, 1 diamondIcon and 3
            // xiuTicket, and any other value shows none.
            int currType = item.currency_type;
            Utils.SafeActive(aItem["moneyIcon"] as GameObject, !isContain&&currType == 2);
            Utils.SafeActive(aItem["diamondIcon"] as GameObject, !isContain&&currType == 1);
            Utils.SafeActive(aItem["xiuTicket"] as GameObject, !isContain&&currType == 3);
            CloseSuitMode(aItem, false, false);
        }else{
            // The three action buttons take the cell index as their value, unlike btn, which gets
            // the item sn below.
            Tp<UIButton>.Get(aItem["recycleBtn_1"]).value = index;
            Tp<UIButton>.Get(aItem["sendBtn"]).value = index;
            Tp<UIButton>.Get(aItem["recycleBtn_2"]).value = index;
            Utils.SafeActive(aItem["recycleSendMode"] as GameObject, !item.isGift);
            Utils.SafeActive(aItem["recycle"] as GameObject,  item.isGift);
            if (item.isGift)
            {
                HttpLoad.inst.LoadGif(item.receiveItem.iconUrl, ((GameObject)aItem["headIcon"]).GetComponent<UIImage>());
            }
            // Counts above 99 are shown as 99, so 150 displays x99.
            int count = item.count > 99 ? 99 : item.count;
            ((GameObject)aItem["count"]).GetComponent<UIText>().SetText(string.Format("x{0}", count));
            ((GameObject)aItem["countText"]).GetComponent<UIText>().SetText(string.Format("x{0}", count));
            // Non-suit items have both suit badges hidden; suit items keep whatever SetSuitInfo or
            // SetSuitInfo_complete last showed.
            if (item.confType != ItemData.AvatarConfType.Suit)
            {
                CloseSuitMode(aItem, false);
            }
        }
        
        Tp<UIText>.Get(aItem["Price"]).SetText(item.cost.ToString());

        // btn starts with the item sn and control id 800; SetCurrent later replaces the value with
        // the cell index, and SetItemIsOn and the three-argument SetNewTag compare against
        // whichever value is current.
        Tp<UIButton>.Get(aItem["btn"]).value = item.sn;
        Tp<UIButton>.Get(aItem["btn"]).controlID = 800;

        //图标
        HttpLoad.inst.LoadGif(LE_COMMON_API.GetAvatarUrl(item.icon, true), Tp<UIImage>.Get(aItem["Icon"]));

        ((GameObject)aItem["subtypeMutex"]).SetActive(isSubtypeMutex);
        
        // A quality_level of 0 or below hides the tag; a level with no ConfQualityType entry shows
        // the tag without updating its sprite or text.
        bool hasQualityTag = item.quality_level > 0;
        Utils.SafeActive(((UIImage)aItem["qualityTag"]).gameObject, hasQualityTag);
        if (hasQualityTag)
        {
            ConfQualityType qualityTag = ConfQualityType.Get(item.quality_level);
            if (qualityTag != null)
            {
                Tp<UIImage>.Get(aItem["qualityTag"]).SetSprite(qualityTag.quality_icon);
                Tp<UIText>.Get(aItem["qualityTagText"]).SetText(ConfLocalize.Get(qualityTag.quality_name).str);
            }
        }

        SetNewTag(aItem, item.sn);

        // The loading flag is cleared only on the first fill or when the tab differs from the one
        // stored by the previous call, so refilling within the same tab leaves the indicator
        // alone.
        if (!aItem.TryGetValue("avatarTabs", out object temp) || (int)temp != avatarTabs)
        {
            ((GameObject)aItem["loading"]).GetComponent<AvatarUILoading>().isLoading = false;
        }
        aItem["avatarTabs"] = avatarTabs;
    }

    /// <summary>
    /// Shows the new tag only in shop mode and only when AvatarRedPointManager reports a red point
    /// for this player, sex and sn.
    /// </summary>
    public static void SetNewTag(Dictionary<string, object> aItem, int sn)
    {
        bool isNew = DlgAvatar._ins.shopMode && AvatarRedPointManager.GetRedPoint(DlgAvatar._ins.avatarPlayerID, DlgAvatar._ins.playerSex, sn);
        ((GameObject)aItem["newTag"]).SetActive(isNew);
    }

    public static void ClearLoading(Dictionary<string, object> aItem)
    {
        ((GameObject)aItem["loading"]).GetComponent<AvatarUILoading>().isLoading = false;
    }

    /// <summary>
    /// Applies the selected or normal look at once, without the tweens that SetItemIsOn uses, and
    /// rebinds btn to the cell index.
    /// </summary>
    public static void SetCurrent(Dictionary<string, object> aItem, bool isSelected, int index, bool isDefault, bool isEmptyPartId)
    {
        SetSelect(aItem, isSelected);
        GameObject root = aItem["root"] as GameObject;

        Image backimage = aItem["backimage"] as Image;

        root.transform.localPosition = Vector3.up * (isSelected ? selectedPosY : normalPosY);

        if (!DlgAvatar._ins.shopMode)
        {
            Utils.SafeActive(aItem["myMode"] as GameObject, !isEmptyPartId && !isDefault && isSelected );
            Tp<UIText>.Get(aItem["haveMode"]).gameObject.SetActive(isEmptyPartId || isDefault || !isSelected);
        }

        backimage.color = isSelected ? selectedColor : normalColor;
        
        Tp<UIButton>.Get(aItem["btn"]).value = index;
    }

    /// <summary>
    /// Refreshes the tag only on the cell whose btn value equals id, so it can be called on every
    /// cell.
    /// </summary>
    public static void SetNewTag(Dictionary<string, object> aItem, int id, int sn)
    {
        if (Tp<UIButton>.Get(aItem["btn"]).value == id)
            SetNewTag(aItem, sn);
    }

    /// <summary>
    /// Tweens this cell into the selected or normal state depending on whether its btn value equals
    /// id; the subtype mark shows only on cells that are not selected.
    /// </summary>
    public static void SetItemIsOn(Dictionary<string, object> aItem, int id, bool isDefault, bool isEmptyPartId, bool isSubtypeMutex)
    {
        bool isOn = Tp<UIButton>.Get(aItem["btn"]).value == id;
        ((GameObject)aItem["subtypeMutex"]).SetActive(!isOn && isSubtypeMutex);
        
        SetSelect(aItem, isOn);

        GameObject root = aItem["root"] as GameObject;

        Image backimage = aItem["backimage"] as Image;
        
        long value = Tp<UIButton>.Get(aItem["btn"]).value;

        if (isOn)
        {
            root.transform.DOLocalMoveY(selectedPosY, moveDuration);
            backimage.DOColor(selectedColor, moveDuration);
            Tp<UIButton>.Get(aItem["btn"]).value = id;
        }
        else
        {
            root.transform.DOLocalMoveY(normalPosY, moveDuration);
            backimage.DOColor(normalColor, moveDuration);
            // Unselected cells keep the absolute value of their key, so -5 becomes 5 and 5 stays
            // 5.
            Tp<UIButton>.Get(aItem["btn"]).value = System.Math.Abs(value);
        }

        Utils.SafeActive(aItem["myMode"] as GameObject, !isEmptyPartId && !isDefault && !DlgAvatar._ins.shopMode && isOn);
        // && binds tighter than ||, so this reads isEmptyPartId || isDefault || (!shopMode &&
        // !isOn); in the shop, ordinary items hide haveMode.
        Tp<UIText>.Get(aItem["haveMode"]).gameObject.SetActive(isEmptyPartId || isDefault || !DlgAvatar._ins.shopMode && !isOn);
    }

    public static void SetSubtypeMutex(Dictionary<string, object> aItem, bool isSubtypeMutex)
    {
        ((GameObject)aItem["subtypeMutex"]).SetActive(isSubtypeMutex);
    }

    /// <summary>
    /// Builds a fresh widget map for a gift display cell and fills only name, icon and quality tag,
    /// showing the tag even when no quality entry matches.
    /// </summary>
    public static void SetGiveItemMode(Transform trans, ItemData itemData)
    {
        Dictionary<string, object> aItem = Make(trans);
        ConfLocalize nameConfLocalize = ConfLocalize.Get(itemData.nameID);
        if (nameConfLocalize != null)
        {
            Tp<UIText>.Get(aItem["haveMode"]).text = "<color=" + ConfLocalize.Get(20001).str + ">" + nameConfLocalize.str + "</color>";
        }
        HttpLoad.inst.LoadGif(LE_COMMON_API.GetAvatarUrl(itemData.icon, true), Tp<UIImage>.Get(aItem["Icon"]));

        Utils.SafeActive(((UIImage)aItem["qualityTag"]).gameObject, true);
        ConfQualityType qualityTag = ConfQualityType.Get(itemData.quality_level);
        if (qualityTag != null)
        {
            Tp<UIImage>.Get(aItem["qualityTag"]).SetSprite(qualityTag.quality_icon);
            Tp<UIText>.Get(aItem["qualityTagText"]).SetText(ConfLocalize.Get(qualityTag.quality_name).str);
        }
    }

    /// <summary>
    /// Sets the two suit badges to the given flags; with the defaults both are hidden.
    /// </summary>
    public static void CloseSuitMode(Dictionary<string, object> aItem, bool suitQuality = false, bool suitCount = false)
    {
        ((UIImage)aItem["suitQuality"]).gameObject.SetActive(suitQuality);
        ((GameObject)aItem["suitCount"]).SetActive(suitCount);
    }
    
    /// <summary>
    /// Shows the suit quality frame for quality_level and hides the suit count.
    /// </summary>
    public static void SetSuitInfo_complete(Dictionary<string, object> aItem, int quality_level)
    {
        CloseSuitMode(aItem, true, false);

        ConfQualityType qualityTag = ConfQualityType.Get(quality_level);
        Tp<UIImage>.Get(aItem["suitQuality"]).SetSprite(qualityTag.quality_frame);
    }

    /// <summary>
    /// Shows the suit count badge with the given text and hides the quality frame.
    /// </summary>
    public static void SetSuitInfo(Dictionary<string, object> aItem, string text)
    {
        CloseSuitMode(aItem, false, true);
            
        Tp<UIText>.Get(aItem["suitCountText"]).text = text;
    }
}
