/*
 * Holds one coin option for the welfare exchange dropdown and binds it to a list item. Make caches
 * the item's text, its two selection marks and its button from the item's related objects. SetItem
 * then writes a data object onto that cached dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// 福利界面的数据配置
    /// </summary>
    public class DeluxeOffRewardDropdownData
    {
        public bool IsChoose { get; set; }

        //金币数量
        public string CoinCount { get; set; }

        public int Value { get; set; }
    }
    
    /// <summary>
    /// 福利兑换下拉列表表item
    /// </summary>
   public static class DeluxeOffRewardDropDownCoinItem
    {
        /// <summary>
        /// The item's UIItem must hold at least four related objects in this order: coin text,
        /// choose mark, unchoose mark and button. SetItem reads these keys, so Make must run first
        /// for each item.
        /// </summary>
        public static Dictionary<string, object> Make(Transform tr)
        {
            return new Dictionary<string, object>
            {
                    {"trs", tr },
                    {"CoinCount", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>()},
                    {"ChooseMark", tr.GetComponent<UIItem>().relatedGameObject[1]},
                    {"UnChooseMark", tr.GetComponent<UIItem>().relatedGameObject[2]},
                    {"DrItemBtn", tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIButton>()},
            };
        }

   
        /// <summary>
        /// Exactly one of the two marks is shown, chosen by IsChoose. The button gets control ID
        /// 8000 and the option's Value, so a handler registered for control 8000 receives that
        /// value.
        /// </summary>
        public static void SetItem(Dictionary<string, object> aItem, DeluxeOffRewardDropdownData data)
        {
            Tp<UIText>.Get(aItem["CoinCount"]).text = data.CoinCount;
            Tp<GameObject>.Get(aItem["ChooseMark"]).SetActive(data.IsChoose);
            Tp<GameObject>.Get(aItem["UnChooseMark"]).SetActive(!data.IsChoose);
            Tp<UIButton>.Get(aItem["DrItemBtn"]).controlID = 8000;
            Tp<UIButton>.Get(aItem["DrItemBtn"]).value = data.Value;

        }
    }
}
