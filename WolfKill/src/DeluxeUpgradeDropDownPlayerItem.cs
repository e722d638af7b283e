/*
 * Builds a string-keyed lookup of a dropdown entry's child widgets from its UIItem, then fills
 * those widgets from a DeluxeUpgradeDropdpwnData, so SetItem expects a dictionary produced by
 * Make.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class DeluxeUpgradeDropDownPlayerItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        var kvDic = new Dictionary<string, object>();

        kvDic["trs"] = tr;

        // relatedGameObject must hold at least four entries in this fixed order: coin text, chosen
        // mark, unchosen mark, button.
        GameObject[] relativeGameObject = tr.GetComponent<UIItem>().relatedGameObject;
        kvDic["CoinCount"] = relativeGameObject[0].GetComponent<UIText>();
        kvDic["ChooseMark"] = relativeGameObject[1];
        kvDic["UnChooseMark"] = relativeGameObject[2];
        kvDic["DrItemBtn"] = relativeGameObject[3].GetComponent<UIButton>();

        return kvDic;
    }

    public static void SetItem(Dictionary<string, object> aItem, DeluxeUpgradeDropdpwnData data)
    {
        var countText = Tp<Text>.Get(aItem["CoinCount"]);
        countText.text = data.CoinCount;

        var chooseMark = Tp<GameObject>.Get(aItem["ChooseMark"]);
        // Exactly one of the two marks is shown.
        chooseMark.SetActive(data.IsChoose);
        var unChooseMark = Tp<GameObject>.Get(aItem["UnChooseMark"]);
        unChooseMark.SetActive(!data.IsChoose);

        var drItemBtn = Tp<UIButton>.Get(aItem["DrItemBtn"]);
        drItemBtn.value = data.Value;
    }
}
