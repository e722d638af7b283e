/*
 * Same row wrapper as the 9000-tagged one, except that the button gets controlID 8000. Make caches
 * the row transform and its four related objects by index 0 to 3. SetItem writes the text and
 * shows exactly one of the chosen and unchosen marks.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public static class DeluxeApplyDropDownExpItem
    {
        public static Dictionary<string, object> Make(Transform tr)
        {
            return new Dictionary<string, object>
            {
                {"trs", tr},
                {"uiTextLimit", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>()},
                {"ChooseMark", tr.GetComponent<UIItem>().relatedGameObject[1]},
                {"UnChooseMark", tr.GetComponent<UIItem>().relatedGameObject[2]},//未选中蒙版
                {"DrItemBtn", tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIButton>()}

            };
        }

        public static void SetItem(Dictionary<string, object> aItem, DropdownItemData data)
        {
            //文本
            Tp<UIText>.Get(aItem["uiTextLimit"]).text = data.txtLimit;

            //选中
            Tp<GameObject>.Get(aItem["ChooseMark"]).SetActive(data.IsChoose);

            //是否蒙版遮盖
            Tp<GameObject>.Get(aItem["UnChooseMark"]).SetActive(!data.IsChoose);
             

            // 点击回调
            Tp<UIButton>.Get(aItem["DrItemBtn"]).controlID = 8000;
            // DlgMemberApplyLimit binds controlID 8000 to OnClickExpDropDown. The value set here
            // is the row's list index, which that handler converts back to an int.
            Tp<UIButton>.Get(aItem["DrItemBtn"]).value = data.Value;
        }
    }
}
