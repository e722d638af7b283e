/*
 * Builds and fills the rows of scrolling passport lists. Each row class has a Make and a SetItem.
 * Make turns a row Transform into a string-keyed dictionary of its parts, read by position from
 * the UIItem's relatedGameObject array. SetItem writes one data entry into that dictionary.
 * PassportItemController is the per-row callback: it caches one dictionary per row Transform under
 * a list key in the caller's m_Cmp, builds it with the given Make the first time, and calls the
 * given SetItem when the row's index has data. Make must run before SetItem, and the key names
 * used by both must match.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// Row with a level icon, a level name, two connecting sliders, one slot for the first reward
    /// and two slots for the second reward.
    /// </summary>
    public class PassportDuanweiItem
    {
        /// <summary>
        /// Returns null when the Transform has no UIItem. Otherwise goList needs at least eight
        /// entries in this order, because each index maps to one key. ItemList keeps both
        /// second-reward slots so SetItem can show or hide them by position.
        /// </summary>
        public static Dictionary<string, System.Object> Make(Transform tr)
        {
            UIItem mcmp = tr.GetComponent<UIItem>();
            if (mcmp == null) return null;
            GameObject[] goList = mcmp.relatedGameObject;
            var compDict = new Dictionary<string, System.Object>()
            {
                { "trs", tr },
                { "LevelIcon", goList[0].GetComponent<UIImage>() },
                { "LevelName", goList[1].GetComponent<UIText>() },
                { "UpSlider", goList[2].GetComponent<UISlider>() },
                { "DownSlider", goList[3].GetComponent<UISlider>() },
                { "Item1", goList[4].GetComponent<WKPassportRewardItem>() },
                { "ItemList", new List<WKPassportRewardItem>()
                                {
                                    goList[5].GetComponent<WKPassportRewardItem>(),
                                    goList[6].GetComponent<WKPassportRewardItem>()}},
                { "Mask", goList[7]},
            };
            
            return compDict;
        }

        /// <summary>
        /// Fills a row from one PassportRewardResponse. index and isLast only decide which
        /// connecting sliders show. data.rewards needs at least two entries: element 0 feeds Item1
        /// and Mask, and element 1 feeds ItemList.
        /// </summary>
        public static void SetItem(Dictionary<string, System.Object> aItem, int index, PassportRewardResponse data, int currentLevel, bool isLast)
        {
            // The icon is loaded from data.ratingIcon through HttpLoad's LoadGif straight into the
            // LevelIcon image.
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.ratingIcon, aItem["LevelIcon"] as UIImage);
            
            // The config key is the level offset by 10001, so level 3 reads row 10004. That row's
            // rating text becomes the level name.
            var cfg = WolfKill.Config.ConfTableRankBase.Get(data.level + 10001);
            ((UnityEngine.UI.Text)((UIText)aItem["LevelName"])).text = cfg.rating;
            // Levels above currentLevel pass 0 as the title argument instead of cfg.rating_level.
            // The sliders below link adjacent rows. UpSlider hides on the first row and DownSlider
            // hides on the last. With currentLevel 5, level 4 fills both sliders, level 5 fills
            // only UpSlider, and level 6 fills neither.
            if(data.level > currentLevel)
                IxsaRa.Singleton<WkDuanweiMod>.Inst.SetDuanweiTitle(((UIText)aItem["LevelName"]).transform, 0 );
            else
                IxsaRa.Singleton<WkDuanweiMod>.Inst.SetDuanweiTitle(((UIText)aItem["LevelName"]).transform, cfg.rating_level);
            ((UISlider)(aItem["UpSlider"])).gameObject.SetActive(index != 0);
            ((UISlider)(aItem["DownSlider"])).gameObject.SetActive(!isLast);
            ((UnityEngine.UI.Slider)((UISlider)(aItem["UpSlider"]))).value = data.level > currentLevel ? 0 : 1;
            ((UnityEngine.UI.Slider)((UISlider)(aItem["DownSlider"]))).value = data.level < currentLevel ? 1 : 0;
            
            
            // First reward flags: the lock shows when locked is 1, the get button only when
            // canTake is 0 and locked is 0, and the got mark when canTake is 1. Mask follows the
            // same locked flag.
            PassportReward rewardFree = data.rewards[0];
            WKPassportRewardItem itemFirst = ((WKPassportRewardItem)aItem["Item1"]);
            // This row type passes 2000 as SetData's second argument; PassportTypesItem passes
            // 2500 and LogicPassportItem passes 2100.
            itemFirst.SetData(rewardFree.goods[0], 2000);
            itemFirst.SetLock(rewardFree.locked == 1);
            itemFirst.SetGetBtn(rewardFree.canTake == 0 && rewardFree.locked == 0);
            itemFirst.SetGot(rewardFree.canTake == 1);
            ((GameObject)aItem["Mask"]).SetActive(rewardFree.locked == 1);
            //第二个奖励是多个
            PassportReward rewardVip = data.rewards[1];
            // Every good of the second reward shares that reward's locked and canTake flags. Slot
            // i shows goods[i] and is re-activated, because an earlier use of this reused row may
            // have hidden it.
            for (int i = 0; i < rewardVip.goods.Count; i++)
            {
                WKPassportRewardItem item = ((List<WKPassportRewardItem>)aItem["ItemList"])[i];
                item.SetActive(true);
                item.SetData(rewardVip.goods[i], 2000);
                item.SetLock(rewardVip.locked == 1);
                item.SetGetBtn(rewardVip.canTake == 0 && rewardVip.locked == 0);
                item.SetGot(rewardVip.canTake == 1);
            }
            // Slots past the goods count are hidden. With one good, slot 0 shows and slot 1 is
            // hidden.
            int curCount1 = ((List<WKPassportRewardItem>)aItem["ItemList"]).Count;
            if (curCount1 > rewardVip.goods.Count)
            {
                for (int i = rewardVip.goods.Count; i < curCount1; i++)
                {
                    ((List<WKPassportRewardItem>)aItem["ItemList"])[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Row themed by passport type. The type picks sprite name parts from passportTypeDic and
    /// colour strings from passportColorDic. A light or dark look is chosen by comparing the row
    /// level with currentLevel.
    /// </summary>
    public class PassportTypesItem
    {
        /// <summary>
        /// Same contract as PassportDuanweiItem.Make, but goList needs fourteen entries. The extras
        /// are the light/dark objects, a line image and the two slider backgrounds.
        /// </summary>
        public static Dictionary<string, System.Object> Make(Transform tr)
        {
            UIItem mcmp = tr.GetComponent<UIItem>();
            if (mcmp == null) return null;
            GameObject[] goList = mcmp.relatedGameObject;
            var compDict = new Dictionary<string, System.Object>()
            {
                { "trs", tr },
                { "NameLight", goList[0].GetComponent<UIText>() },
                { "NameDark", goList[1].GetComponent<UIText>() },
                { "Light", goList[2]},
                { "Dark", goList[3]},
                { "DarkIcon", goList[4].GetComponent<UIImage>() },
                { "Item1", goList[5].GetComponent<WKPassportRewardItem>() },
                { "ItemList", new List<WKPassportRewardItem>()
                                 {
                                     goList[6].GetComponent<WKPassportRewardItem>(),
                                     goList[7].GetComponent<WKPassportRewardItem>()  }},
                { "Mask", goList[8]},
                { "UpSlider", goList[9].GetComponent<UISlider>() },
                { "DownSlider", goList[10].GetComponent<UISlider>() },
                { "Line", goList[11].GetComponent<UIImage>()},
                { "UpSliderBg", goList[12].GetComponent<UIImage>()},
                { "DownSliderBg", goList[13].GetComponent<UIImage>()},
            };
            
            return compDict;
        }

        /// <summary>
        /// type is the key into both WKPassportMod dictionaries. Both name texts show the plain
        /// level number. Light is shown at or below currentLevel and Dark above it, so exactly one
        /// of them is visible. The slider rules are the same as in PassportDuanweiItem.SetItem.
        /// </summary>
        public static void SetItem(Dictionary<string, System.Object> aItem, int index, PassportRewardResponse data, int currentLevel, bool isLast, int type)
        {
            ((UnityEngine.UI.Text)((UIText)aItem["NameLight"])).text = data.level.ToString();
            ((UnityEngine.UI.Text)((UIText)aItem["NameDark"])).text = data.level.ToString();
            ((UIImage)aItem["DarkIcon"]).SetSprite($"txz_{IxsaRa.Singleton<WKPassportMod>.Inst.passportTypeDic[type]}_level");
            ((UIImage)aItem["UpSliderBg"]).SetSprite($"txz_{IxsaRa.Singleton<WKPassportMod>.Inst.passportTypeDic[type]}_sliderbg");
            ((UIImage)aItem["DownSliderBg"]).SetSprite($"txz_{IxsaRa.Singleton<WKPassportMod>.Inst.passportTypeDic[type]}_sliderbg");
            // Entries 6, 7 and 8 of the type's colour list tint the dark name, the reward counts
            // and the line. If entry 6 or 8 fails to parse, the name or line keeps its current
            // colour. The line takes only the RGB of entry 8, with alpha 0.25.
            if (ColorUtility.TryParseHtmlString(IxsaRa.Singleton<WKPassportMod>.Inst.passportColorDic[type][6], out var toColor))
                ((UnityEngine.UI.Text)((UIText)aItem["NameDark"])).color = toColor;
            if (ColorUtility.TryParseHtmlString(IxsaRa.Singleton<WKPassportMod>.Inst.passportColorDic[type][8], out var toColor1))
                ((UnityEngine.UI.Image)((UIImage)aItem["Line"])).color = new Color(toColor1.r, toColor1.g, toColor1.b,0.25f);
            
            ((UISlider)aItem["UpSlider"]).gameObject.SetActive(index != 0);
            ((UISlider)aItem["DownSlider"]).gameObject.SetActive(!isLast);
            ((GameObject)aItem["Light"]).SetActive(data.level <= currentLevel);
            ((GameObject)aItem["Dark"]).SetActive(data.level > currentLevel);
            
            ((UnityEngine.UI.Slider)((UISlider)(aItem["UpSlider"]))).value = data.level > currentLevel ? 0 : 1;
            ((UnityEngine.UI.Slider)((UISlider)(aItem["DownSlider"]))).value = data.level < currentLevel ? 1 : 0;
            ColorUtility.TryParseHtmlString(IxsaRa.Singleton<WKPassportMod>.Inst.passportColorDic[type][7], out var toColor2);
            
            // Reward flags, the Mask and the hiding of spare slots work as in
            // PassportDuanweiItem.SetItem. This version also sets a type-specific background
            // (_itembg_1 for the first slot, _itembg_2 for the others) and the entry-7 count
            // colour.
            PassportReward rewardFree = data.rewards[0];
            WKPassportRewardItem itemFirst = ((WKPassportRewardItem)aItem["Item1"]);
            itemFirst.SetData(rewardFree.goods[0], 2500);
            itemFirst.SetBg($"txz_{IxsaRa.Singleton<WKPassportMod>.Inst.passportTypeDic[type]}_itembg_1");
            itemFirst.SetNumColor(toColor2);
            itemFirst.SetLock(rewardFree.locked == 1);
            itemFirst.SetGetBtn(rewardFree.canTake == 0 && rewardFree.locked == 0);
            itemFirst.SetGot(rewardFree.canTake == 1);
            ((GameObject)aItem["Mask"]).SetActive(rewardFree.locked == 1);
            //第二个奖励是多个
            PassportReward rewardVip = data.rewards[1];
            // Each second-reward slot is re-activated, filled and themed per good.
            for (int i = 0; i < rewardVip.goods.Count; i++)
            {
                WKPassportRewardItem item = ((List<WKPassportRewardItem>)aItem["ItemList"])[i];
                item.SetActive(true);
                item.SetData(rewardVip.goods[i], 2500);
                item.SetBg($"txz_{IxsaRa.Singleton<WKPassportMod>.Inst.passportTypeDic[type]}_itembg_2");
                item.SetNumColor(toColor2);
                item.SetLock(rewardVip.locked == 1);
                item.SetGetBtn(rewardVip.canTake == 0 && rewardVip.locked == 0);
                item.SetGot(rewardVip.canTake == 1);
            }
            // Hides second-reward slots beyond goods.Count, the same way as the level row.
            int curCount1 = ((List<WKPassportRewardItem>)aItem["ItemList"]).Count;
            if (curCount1 > rewardVip.goods.Count)
            {
                for (int i = rewardVip.goods.Count; i < curCount1; i++)
                {
                    ((List<WKPassportRewardItem>)aItem["ItemList"])[i].SetActive(false);
                }
            }
        }
    }
    

    /// <summary>
    /// Same layout as PassportTypesItem plus a sign button. The first reward's lock and the Mask
    /// follow the row level rather than the reward's locked flag.
    /// </summary>
    public class LogicPassportItem
    {
        /// <summary>
        /// goList needs fifteen entries; index 14 is the UIButton stored as SignBtn.
        /// </summary>
        public static Dictionary<string, System.Object> Make(Transform tr)
        {
            UIItem mcmp = tr.GetComponent<UIItem>();
            if (mcmp == null) return null;
            GameObject[] goList = mcmp.relatedGameObject;
            var compDict = new Dictionary<string, System.Object>()
            {
                { "trs", tr },
                { "NameLight", goList[0].GetComponent<UIText>() },
                { "NameDark", goList[1].GetComponent<UIText>() },
                { "Light", goList[2]},
                { "Dark", goList[3]},
                { "DarkIcon", goList[4].GetComponent<UIImage>() },
                { "Item1", goList[5].GetComponent<WKPassportRewardItem>() },
                { "ItemList", new List<WKPassportRewardItem>()
                                 {
                                     goList[6].GetComponent<WKPassportRewardItem>(),
                                     goList[7].GetComponent<WKPassportRewardItem>()  }},
                { "Mask", goList[8]},
                { "UpSlider", goList[9].GetComponent<UISlider>() },
                { "DownSlider", goList[10].GetComponent<UISlider>() },
                { "Line", goList[11].GetComponent<UIImage>()},
                { "UpSliderBg", goList[12].GetComponent<UIImage>()},
                { "DownSliderBg", goList[13].GetComponent<UIImage>()},
                { "SignBtn", goList[14].GetComponent<UIButton>()},
            };
            
            return compDict;
        }

        /// <summary>
        /// Theming, level text, light/dark and slider rules match PassportTypesItem.SetItem. The
        /// differences are in how the first reward is locked and masked, and in the sign button.
        /// </summary>
        public static void SetItem(Dictionary<string, System.Object> aItem, int index, PassportRewardResponse data, int currentLevel, bool isLast, int type)
        {
            ((UnityEngine.UI.Text)((UIText)aItem["NameLight"])).text = data.level.ToString();
            ((UnityEngine.UI.Text)((UIText)aItem["NameDark"])).text = data.level.ToString();
            ((UIImage)aItem["DarkIcon"]).SetSprite($"txz_{IxsaRa.Singleton<WKPassportMod>.Inst.passportTypeDic[type]}_level");
            ((UIImage)aItem["UpSliderBg"]).SetSprite($"txz_{IxsaRa.Singleton<WKPassportMod>.Inst.passportTypeDic[type]}_sliderbg");
            ((UIImage)aItem["DownSliderBg"]).SetSprite($"txz_{IxsaRa.Singleton<WKPassportMod>.Inst.passportTypeDic[type]}_sliderbg");
            if (ColorUtility.TryParseHtmlString(IxsaRa.Singleton<WKPassportMod>.Inst.passportColorDic[type][6], out var toColor))
                ((UnityEngine.UI.Text)((UIText)aItem["NameDark"])).color = toColor;
            if (ColorUtility.TryParseHtmlString(IxsaRa.Singleton<WKPassportMod>.Inst.passportColorDic[type][8], out var toColor1))
                ((UnityEngine.UI.Image)((UIImage)aItem["Line"])).color = new Color(toColor1.r, toColor1.g, toColor1.b,0.25f);
            
            ((UISlider)aItem["UpSlider"]).gameObject.SetActive(index != 0);
            ((UISlider)aItem["DownSlider"]).gameObject.SetActive(!isLast);
            ((GameObject)aItem["Light"]).SetActive(data.level <= currentLevel);
            ((GameObject)aItem["Dark"]).SetActive(data.level > currentLevel);
            
            ((UnityEngine.UI.Slider)((UISlider)(aItem["UpSlider"]))).value = data.level > currentLevel ? 0 : 1;
            ((UnityEngine.UI.Slider)((UISlider)(aItem["DownSlider"]))).value = data.level < currentLevel ? 1 : 0;
            ColorUtility.TryParseHtmlString(IxsaRa.Singleton<WKPassportMod>.Inst.passportColorDic[type][7], out var toColor2);
            
            PassportReward rewardFree = data.rewards[0];
            WKPassportRewardItem itemFirst = ((WKPassportRewardItem)aItem["Item1"]);
            itemFirst.SetData(rewardFree.goods[0], 2100);
            itemFirst.SetBg($"txz_{IxsaRa.Singleton<WKPassportMod>.Inst.passportTypeDic[type]}_itembg_1");
            itemFirst.SetNumColor(toColor2);
            // The lock and the Mask depend on level alone. With currentLevel 5, a level-6 row is
            // locked and masked whatever rewardFree.locked says, while the get button and got mark
            // still read locked and canTake.
            itemFirst.SetLock(data.level > currentLevel);
            itemFirst.SetGetBtn(rewardFree.canTake == 0 && rewardFree.locked == 0);
            // SignBtn shows only on rows at or below currentLevel whose first reward is still
            // locked. Its value is set to the row's level.
            itemFirst.SetGot(rewardFree.canTake == 1);

            //只针对超前签到的设定
            ((UIButton)(aItem["SignBtn"])).gameObject.SetActive(data.level <= currentLevel && rewardFree.locked == 1);
            ((UIButton)(aItem["SignBtn"])).value = data.level;
            
            ((GameObject)aItem["Mask"]).SetActive(data.level > currentLevel);
            //第二个奖励是多个
            PassportReward rewardVip = data.rewards[1];
            // Second-reward slots still use rewardVip.locked, unlike the first reward above.
            for (int i = 0; i < rewardVip.goods.Count; i++)
            {
                WKPassportRewardItem item = ((List<WKPassportRewardItem>)aItem["ItemList"])[i];
                item.SetActive(true);
                item.SetData(rewardVip.goods[i], 2100);
                item.SetBg($"txz_{IxsaRa.Singleton<WKPassportMod>.Inst.passportTypeDic[type]}_itembg_2");
                item.SetNumColor(toColor2);
                item.SetLock(rewardVip.locked == 1);
                item.SetGetBtn(rewardVip.canTake == 0 && rewardVip.locked == 0);
                item.SetGot(rewardVip.canTake == 1);
            }
            // Spare second-reward slots are hidden, so one good leaves slot 1 hidden.
            int curCount1 = ((List<WKPassportRewardItem>)aItem["ItemList"]).Count;
            if (curCount1 > rewardVip.goods.Count)
            {
                for (int i = rewardVip.goods.Count; i < curCount1; i++)
                {
                    ((List<WKPassportRewardItem>)aItem["ItemList"])[i].SetActive(false);
                }
            }
        }
    }
    
    ///<summary>
    ///具体任务
    ///</summary>
    public class PassportQuestItem
    {
        /// <summary>
        /// Quest rows need no UIItem: the dictionary holds only the row Transform and the
        /// WKPassportQuestItem on it. For that reason this Make never returns null.
        /// </summary>
        public static Dictionary<string, System.Object> Make(Transform tr)
        {
            var compDict = new Dictionary<string, System.Object>()
            {
                { "trs", tr },
                { "QuestItem", tr.GetComponent<WKPassportQuestItem>() },
            };
            
            return compDict;
        }

        /// <summary>
        /// Passes the mission and the passport id on to WKPassportQuestItem.SetData.
        /// </summary>
        public static void SetItem(Dictionary<string, System.Object> aItem, int index, WKMission data, int possportId)
        {
            ((WKPassportQuestItem)aItem["QuestItem"]).SetData(data, possportId);
        }
    }

    /// <summary>
    /// Shared row-update callbacks for wrap-content lists. The three methods share one flow and
    /// differ only in the extra arguments they pass to SetItem.
    /// </summary>
    public static class PassportItemController
    {
        /// <summary>
        /// b must be an object array holding the row index at 0 and the row Transform at 1. m_Cmp
        /// maps listKey to a MakeWrapContent list of row dictionaries, created on the first call. A
        /// Transform not found in that list is built with makeFunc and added, so a Transform reused
        /// by later scrolling also reuses its dictionary. PassportDuanweiItem.SetItem fits
        /// setItemFunc.
        /// </summary>
        public static void UpDuanweiItem<T>(int a, System.Object b, Dictionary<string, System.Object> m_Cmp, string listKey, Func<Transform, Dictionary<string, System.Object>> makeFunc, Action<Dictionary<string, System.Object>, int, T, int, bool> setItemFunc, List<T> dataList, int currentLevel) where T : class
        {
            var o = (System.Object[])b;
            var idx = (int)o[0];
            var item = (Transform)o[1];
            if (!m_Cmp.ContainsKey(listKey))
            {
                m_Cmp[listKey] = MakeWrapContent.CreateList();
            }

            var aItem = MakeWrapContent.FindItemTrs(m_Cmp[listKey], item);
            if (aItem == null)
            {
                aItem = makeFunc(item);
                MakeWrapContent.AddNewItem(m_Cmp[listKey], aItem);
            }

            T data = null;

            // A null dataList, or an index past its end, leaves the row as it was.
            if (null != dataList && idx < dataList.Count)
            {
                data = dataList[idx];
            }

            if (null != data)
            {
                // isLast is true only for the final index; with 10 entries, that is idx 9.
                setItemFunc(aItem, idx, data, currentLevel, idx == dataList.Count - 1);
            }
        }

        /// <summary>
        /// Same flow as UpDuanweiItem, but type is also passed on. PassportTypesItem.SetItem and
        /// LogicPassportItem.SetItem both fit setItemFunc.
        /// </summary>
        public static void UpTypesItem<T>(int a, System.Object b, Dictionary<string, System.Object> m_Cmp, string listKey, Func<Transform, Dictionary<string, System.Object>> makeFunc, Action<Dictionary<string, System.Object>, int, T, int, bool, int> setItemFunc, List<T> dataList, int currentLevel, int type) where T : class
        {
            var o = (System.Object[])b;
            var idx = (int)o[0];
            var item = (Transform)o[1];
            if (!m_Cmp.ContainsKey(listKey))
            {
                m_Cmp[listKey] = MakeWrapContent.CreateList();
            }

            var aItem = MakeWrapContent.FindItemTrs(m_Cmp[listKey], item);
            if (aItem == null)
            {
                aItem = makeFunc(item);
                MakeWrapContent.AddNewItem(m_Cmp[listKey], aItem);
            }

            T data = null;

            if (null != dataList && idx < dataList.Count)
            {
                data = dataList[idx];
            }

            if (null != data)
            {
                setItemFunc(aItem, idx, data, currentLevel, idx == dataList.Count - 1, type);
            }
        }

        /// <summary>
        /// Same flow without currentLevel or isLast. passportId is passed on to setItemFunc, which
        /// PassportQuestItem.SetItem fits.
        /// </summary>
        public static void UpQuestItem<T>(int a, System.Object b, Dictionary<string, System.Object> m_Cmp, string listKey, Func<Transform, Dictionary<string, System.Object>> makeFunc, Action<Dictionary<string, System.Object>, int, T, int> setItemFunc, List<T> dataList, int passportId) where T : class
        {
            var o = (System.Object[])b;
            var idx = (int)o[0];
            var item = (Transform)o[1];
            if (!m_Cmp.ContainsKey(listKey))
            {
                m_Cmp[listKey] = MakeWrapContent.CreateList();
            }

            var aItem = MakeWrapContent.FindItemTrs(m_Cmp[listKey], item);
            if (aItem == null)
            {
                aItem = makeFunc(item);
                MakeWrapContent.AddNewItem(m_Cmp[listKey], aItem);
            }

            T data = null;

            if (null != dataList && idx < dataList.Count)
            {
                data = dataList[idx];
            }

            if (null != data)
            {
                setItemFunc(aItem, idx, data, passportId);
            }
        }
    }
}
