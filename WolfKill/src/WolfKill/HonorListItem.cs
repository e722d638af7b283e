/*
 * Turns one honor-list row into a dictionary holding its head image, three texts and a toggle,
 * then fills that row from an Achievement. Make and SetItem share the same keys, and a null from
 * Make passes through SetItem without effect.
 */
using System.Collections.Generic;
using WolfKill;
using GameCode.Scripts;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// 荣誉列表工具
    /// </summary>
    public class HonorListItem
    {
        /// <summary>
        /// 生成item
        /// </summary>
        /// <param name="tr"></param>
        /// <returns></returns>
        public static Dictionary<string, object> Make(Transform tr)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            UIItem uiItem = tr.GetComponent<UIItem>();
            // A row without a UIItem yields null, which SetItem accepts and ignores.
            if (uiItem == null)
            {
                return null;
            }

            var relatedGameObject = uiItem.relatedGameObject;
            dic["Head"] = relatedGameObject[0].GetComponent<UIImage>();
            dic["Title"] =  relatedGameObject[1].GetComponent<UIText>();
            dic["Name"] =  relatedGameObject[2].GetComponent<UIText>();
            dic["CreateTime"] =  relatedGameObject[3].GetComponent<UIText>();
            dic["Toggle"] =  relatedGameObject[4].GetComponent<UIToggle>();
 
            return dic;
        }

        /// <summary>
        /// 设置item
        /// </summary>
        /// <param name="aItem"></param>
        /// <param name="data"></param>
        /// <param name="toggleGroup"></param>
        public static void SetItem(Dictionary<string, object> aItem, Achievement data, ToggleGroup toggleGroup, int permission)
        {
            if (aItem == null)
            {
                return;
            }
            
            // The head image is loaded from data.matchImg through HttpLoad.
            HttpLoad.inst.LoadImage(data.matchImg, Tp<UIImage>.Get(aItem["Head"]));
            var uiToggle = Tp<UIToggle>.Get(aItem["Toggle"]);
            //true(1)显示 false(0)不可见
            uiToggle.gameObject.SetActive(permission != 0);
            // Every row joins the given group and carries the achievement id as its value, so the
            // selected row can be identified by that id.
            uiToggle.group = toggleGroup;
            uiToggle.value = data.id;
            // isOn is only ever set to true here, so when homeShow is not 1 the toggle keeps
            // whatever state it already had.
            if (data.homeShow == 1)
            {
                uiToggle.isOn = true;
            }
            // Title, result and time are shown as the Achievement provides them, with no
            // formatting applied here.
            Tp<UIText>.Get(aItem["Title"]).SetText(data.matchName);
            Tp<UIText>.Get(aItem["Name"]).SetText(data.matchResult);
            Tp<UIText>.Get(aItem["CreateTime"]).SetText(data.getTime);
        }
    }
}
