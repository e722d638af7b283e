/*
 * Builds and fills one transaction-record list row. Make maps the row's UIItem related objects
 * (title, price, time, remark) into a dictionary, or returns null when there is no UIItem. SetItem
 * writes a TransactionData into that dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using Selrevio;
using UnityEngine.UI;
using UButton = UnityEngine.UI.Button;

public class TransactionRecordItem 
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        Dictionary<string, object> aItem = new Dictionary<string, object>();
        var aUIItem = tr.GetComponent<UIItem>();
        if (aUIItem == null)
            return null;
        var cs = aUIItem.relatedGameObject;
        aItem["Title"] = cs[0].GetComponent<UIText>();
        aItem["Price"] = cs[1].GetComponent<UIText>();
        aItem["Time"] = cs[2].GetComponent<UIText>();
        aItem["Remark"] = cs[3].GetComponent<UIText>();
        return aItem;
    }
    
    /// <summary>
    /// Mode 2 shows the price in green with a minus sign, any other mode in pink with a plus.
    /// Remark "X" with price 50 in mode 2 gives "X &lt;color=\"#2DDB83\"&gt;-50&lt;/color&gt;".
    /// </summary>
    public static void SetItem(Dictionary<string, object> aItem, TransactionData data) {
        if (aItem == null)
            return;
        ((UIText) aItem["Title"])?.SetText(data.title);
        ((UIText) aItem["Price"])?.SetText(data.remark + " " + (data.mode == 2 ? "<color=\"#2DDB83\">-" : "<color=\"#FF6691\">+") 
                                            + data.price + "</color>");
        ((UIText) aItem["Time"])?.SetText(data.date);
        ((UIText) aItem["Remark"])?.SetText("交易后" + data.unit + "  " + data.balance);
    }
}
