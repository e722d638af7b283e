/*
 * Builds and fills the widgets of one avatar sale row. Make reads the row's
 * UIItem.relatedGameObject array by fixed index into a string-keyed dictionary. SetItem looks the
 * id up through GetConf and writes the price, currency icon, localized name, toggle, icon and
 * quality tag into the widgets in that dictionary. SetToggleIsOn later matches rows by the sn that
 * SetItem stored in the toggle's value. SetItem and SetToggleIsOn therefore need a dictionary
 * produced by Make.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Config;

public class AvatarSaleItem
{
    /// <summary>
    /// The indices must match the order of relatedGameObject in the prefab, which needs at least
    /// nine entries (0 to 8). The three currency icons are stored as GameObjects and the rest as
    /// their UI components, so readers must cast each key accordingly.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, object> Make(Transform tr)
    {
        var dic = new System.Collections.Generic.Dictionary<string, object>();
        var arr = tr.GetComponent<UIItem>().relatedGameObject;
        dic["trs"] = tr;
        dic["diamondIcon"] = arr[0];
        dic["Price"] = arr[1].GetComponent<UIText>();
        dic["Icon"] = arr[2].GetComponent<UIImage>();
        dic["Toggle"] = arr[3].GetComponent<UIToggle>();
        dic["Name"] = arr[4].GetComponent<UIText>();
        dic["qualityTag"] = arr[5].GetComponent<UIImage>();
        dic["qualityTagText"] = arr[6].GetComponent<UIText>();
        dic["moneyIcon"] = arr[7]; //人物衣服变色钻石
        dic["xiuTicket"] = arr[8]; //人物衣服变色修券
        return dic;
    }
    /// <summary>
    /// Every out value starts at -1 or null, so an id found in no table keeps those values after
    /// the error log. The tables are tried in order (avatar parts, then makeup, then suits), and
    /// the first match wins. Price fields change only when GetPriceInfo returns true, so a config
    /// hit without a price still leaves currency_type and cost at -1.
    /// </summary>
    static void GetConf(int id, out int currency_type, out int showName, out int sn, out int cost,out int quality_level,out string icon)
    {
        currency_type = -1;
        showName = -1;
        sn = -1;
        cost = -1;
        quality_level = -1;
        icon = null;

        var dataAP = ConfAvatarParts.Get(id);
        if (dataAP != null)
        {
            PriceInfo temPriceInfo;
            if (DlgAvatar._ins.GetPriceInfo(dataAP.sn, out temPriceInfo))
            {
                currency_type = temPriceInfo.currency_type;
                cost = temPriceInfo.cost;
            }
            showName = dataAP.cloth_name;
            sn = dataAP.sn;
            quality_level = dataAP.quality_level;
            icon = dataAP.icon;
            return;
        }

        var dataM = ConfMakeup.Get(id);
        if (dataM != null)
        {
            PriceInfo temPriceInfo;
            if (DlgAvatar._ins.GetPriceInfo(dataM.sn, out temPriceInfo))
            {
                currency_type = temPriceInfo.currency_type;
                cost = temPriceInfo.cost;
            }
            showName = dataM.makeup_name;
            sn = dataM.sn;
            quality_level = dataM.quality_level;
            icon = dataM.icon;
            return;
        }

        var dataS = ConfSuit.Get(id);
        if (dataS != null)
        {
            PriceInfo temPriceInfo;
            if (DlgAvatar._ins.GetPriceInfo(dataS.sn, out temPriceInfo))
            {
                currency_type = temPriceInfo.currency_type;
                cost = temPriceInfo.cost;
            }
            showName = dataS.makeup_name;
            sn = dataS.sn;
            quality_level = dataS.quality_level;
            icon = dataS.icon;
            return;
        }
        Debugger.LogError($"未找到配置 {id}");
    }

    public static void SetItem(System.Collections.Generic.Dictionary<string, object> aItem,int id, List<int> buyList)
    {
        int currency_type = -1;
        int showName = -1;
        int sn = -1;
        int cost = -1;
        int quality_level = -1;
        string icon = null;
        GetConf(id, out currency_type, out showName, out sn, out cost, out quality_level, out icon);
        // currency_type 1, 2 or 3 shows exactly one of the three icons. For example, 2 shows only
        // moneyIcon, while -1 from a failed lookup hides all three.
        Utils.SafeActive(aItem["diamondIcon"] as GameObject,currency_type == 1);
        Utils.SafeActive(aItem["moneyIcon"] as GameObject, currency_type == 2);
        Utils.SafeActive(aItem["xiuTicket"] as GameObject, currency_type == 3);
        // With no price info, cost stays -1 and the row shows "-1".
        Tp<UIText>.Get(aItem["Price"]).SetText($"{cost}");
        var dataLoc = ConfLocalize.Get(showName);
        if (dataLoc != null)
        {
            Tp<UIText>.Get(aItem["Name"]).SetText(dataLoc.str);
        }else
        {
            Debugger.LogError($"配置错误 ConfAvatarParts {id} cloth_name {showName} == null");
        }

        // The toggle's value carries the sn so that SetToggleIsOn can find this row later. isOn
        // mirrors whether buyList already holds that sn.
        Tp<UIToggle>.Get(aItem["Toggle"]).value = sn;
        Tp<UIToggle>.Get(aItem["Toggle"]).isOn = buyList.Contains(sn);
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(LE_COMMON_API.GetAvatarUrl(icon,true), Tp<UIImage>.Get(aItem["Icon"]), null);
        // A quality_level of 0, or -1 from a failed lookup, hides the tag and skips the quality
        // config lookup.
        bool hasQuality = quality_level > 0;
        Utils.SafeActive(((UIImage)aItem["qualityTag"]).gameObject, hasQuality);
        if (hasQuality)
        {
            var dataQ = ConfQualityType.Get(quality_level);
            Tp<UIImage>.Get(aItem["qualityTag"]).SetSprite(dataQ.quality_icon);
            Tp<UIText>.Get(aItem["qualityTagText"]).SetText(ConfLocalize.Get(dataQ.quality_name).str);
        }
    }

    public static void SetToggleIsOn(Dictionary<string, object> aItem,HashSet<int> hs, bool isOn)
    {
        // Rows whose sn is not in hs keep their current toggle state.
        UIToggle tog = Tp<UIToggle>.Get(aItem["Toggle"]);
        if (hs.Contains(tog.value))
        {
            tog.isOn = isOn;
        }
    }
}
