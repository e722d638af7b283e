/*
 * Shows the rank result after a game: the tier animation for the current rating level, that tier's
 * star row, and the reward item list. Open stores the GameResultInfo passed in and loads the
 * prefab. OnInit binds the prefab's related objects by fixed index into the tier and star arrays.
 * OnShow calls RefreshUI, which reads the rank config and drives the Spine animations. A 0.5 s
 * timer lights the earned stars one by one and is removed when it finishes or the dialog hides.
 * The continue button closes the dialog and then raises the settlement-continue event.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkGamingSettlementLevel : DlgBase
    {
        /// <summary>
        /// Star-lighting timer created by RefreshUI; null whenever none is pending, which lets
        /// ClearTimer run more than once.
        /// </summary>
        GmTimer gmTimer;

        /// <summary>
        /// 大V 段位 
        /// </summary>
        Spine.Unity.SkeletonGraphic skeletonGraphic_bronze;
        Spine.Unity.SkeletonGraphic skeletonGraphic_silver;
        Spine.Unity.SkeletonGraphic skeletonGraphic_gold;
        Spine.Unity.SkeletonGraphic skeletonGraphic_diamond;
        Spine.Unity.SkeletonGraphic skeletonGraphic_master;
        Spine.Unity.SkeletonGraphic skeletonGraphic_wolfking;

        /// <summary>
        /// 小Ｖ 段位星星
        /// </summary>
        Spine.Unity.SkeletonGraphic skeletonGraphic_start1;
        Spine.Unity.SkeletonGraphic skeletonGraphic_start2;
        Spine.Unity.SkeletonGraphic skeletonGraphic_start3;
        Spine.Unity.SkeletonGraphic skeletonGraphic_start4;
        Spine.Unity.SkeletonGraphic skeletonGraphic_start5;

        /// <summary>
        /// 大Ｖ段位星星
        /// </summary>
        Spine.Unity.SkeletonGraphic skeletonGraphic_startBig1;
        Spine.Unity.SkeletonGraphic skeletonGraphic_startBig2;
        Spine.Unity.SkeletonGraphic skeletonGraphic_startBig3;

        /// <summary>
        /// Tier skeletons indexed by rating_level - 1, filled in OnInit from bronze through
        /// wolfking (six entries).
        /// </summary>
        Spine.Unity.SkeletonGraphic[] skeletonGraphics;
        /// <summary>
        /// Five-star row, used when the tier's highest star count is above 3.
        /// </summary>
        Spine.Unity.SkeletonGraphic[] skeletonGraphics_star_small;
        /// <summary>
        /// Three-star row, used when the tier's highest star count is 3 or less.
        /// </summary>
        Spine.Unity.SkeletonGraphic[] skeletonGraphics_star_big;

        RewardItem itemPrefab;
        Transform itemListRoot;

        /// <summary>
        /// Result passed to Open; RefreshUI reads it on every show.
        /// </summary>
        GameResultInfo gameResultInfo;
        


        public override void Open(Action closeF, Transform trs, object param)
        {
            Debugger.Log("开始 段位 界面  ==================");

            // Cast without a check: a payload of another type throws here, and a null one makes
            // RefreshUI fail on first access.
            gameResultInfo = (GameResultInfo)param;
            LoadPrefab("DlgWkGamingSettlementLevel", closeF, trs, "");
        }

        /// <summary>
        /// Single shared instance, so fields and bound objects carry over from one opening to the
        /// next.
        /// </summary>
        public static DlgWkGamingSettlementLevel _ins = new DlgWkGamingSettlementLevel();
        public override void OnInit(GameObject Go)
        {
            base.OnInit(Go);

            // The prefab's relatedGameObject order is fixed: 0–5 tier skeletons, 6–10 small stars,
            // 11 reward item template, 12 reward list root, 13–15 big stars. Reordering that list
            // breaks every binding below.
            GameObject[] gameObjects = ((UIMod)m_Dlg).relatedGameObject;
            skeletonGraphic_bronze = gameObjects[0].GetComponent<Spine.Unity.SkeletonGraphic>();
            skeletonGraphic_silver = gameObjects[1].GetComponent<Spine.Unity.SkeletonGraphic>();
            skeletonGraphic_gold = gameObjects[2].GetComponent<Spine.Unity.SkeletonGraphic>();
            skeletonGraphic_diamond = gameObjects[3].GetComponent<Spine.Unity.SkeletonGraphic>();
            skeletonGraphic_master = gameObjects[4].GetComponent<Spine.Unity.SkeletonGraphic>();
            skeletonGraphic_wolfking = gameObjects[5].GetComponent<Spine.Unity.SkeletonGraphic>();

            skeletonGraphic_start1 = gameObjects[6].GetComponent<Spine.Unity.SkeletonGraphic>();
            skeletonGraphic_start2 = gameObjects[7].GetComponent<Spine.Unity.SkeletonGraphic>();
            skeletonGraphic_start3 = gameObjects[8].GetComponent<Spine.Unity.SkeletonGraphic>();
            skeletonGraphic_start4 = gameObjects[9].GetComponent<Spine.Unity.SkeletonGraphic>();
            skeletonGraphic_start5 = gameObjects[10].GetComponent<Spine.Unity.SkeletonGraphic>();
            itemPrefab = gameObjects[11].GetComponent<RewardItem>();
            itemListRoot = gameObjects[12].transform;


            skeletonGraphic_startBig1 = gameObjects[13].GetComponent<Spine.Unity.SkeletonGraphic>();
            skeletonGraphic_startBig2 = gameObjects[14].GetComponent<Spine.Unity.SkeletonGraphic>();
            skeletonGraphic_startBig3 = gameObjects[15].GetComponent<Spine.Unity.SkeletonGraphic>();

            skeletonGraphics = new Spine.Unity.SkeletonGraphic[6];
            skeletonGraphics[0] = skeletonGraphic_bronze;
            skeletonGraphics[1] = skeletonGraphic_silver;
            skeletonGraphics[2] = skeletonGraphic_gold;
            skeletonGraphics[3] = skeletonGraphic_diamond;
            skeletonGraphics[4] = skeletonGraphic_master;
            skeletonGraphics[5] = skeletonGraphic_wolfking;

            skeletonGraphics_star_small = new Spine.Unity.SkeletonGraphic[5];
            skeletonGraphics_star_small[0] = skeletonGraphic_start1;
            skeletonGraphics_star_small[1] = skeletonGraphic_start2;
            skeletonGraphics_star_small[2] = skeletonGraphic_start3;
            skeletonGraphics_star_small[3] = skeletonGraphic_start4;
            skeletonGraphics_star_small[4] = skeletonGraphic_start5;

            skeletonGraphics_star_big = new Spine.Unity.SkeletonGraphic[3];
            skeletonGraphics_star_big[0] = skeletonGraphic_startBig1;
            skeletonGraphics_star_big[1] = skeletonGraphic_startBig2;
            skeletonGraphics_star_big[2] = skeletonGraphic_startBig3;


            //事件响应
            SetEvent((int)GEventType.OnClick, 1, OnBtnClick_continue);
        }

        public override void OnShow()
        {
            base.OnShow();
            RefreshUI();
        }

        public void RefreshUI()
        {
            Debugger.Log("gameResultInfo.currentRatingLevel " + gameResultInfo.currentRatingLevel.ToString() + "  " + gameResultInfo.lastRatingLevel.ToString());
            // Get can return null (see the check in the star loop below), but these two lookups
            // are used directly, so both ids must exist in the rank table.
            var curConfRank = Config.ConfTableRankBase.Get(gameResultInfo.currentRatingLevel);
            var lastConfRank = Config.ConfTableRankBase.Get(gameResultInfo.lastRatingLevel);
            // Only a change of rating_level (the big tier) counts as an upgrade; gaining stars
            // inside the same tier plays upgrade_star instead.
            bool isUpgradeLevel = curConfRank.rating_level > lastConfRank.rating_level;//段位升级
            string animaState = isUpgradeLevel ? "upgrade" : "upgrade_star";
            // Maps tier 1 to skeleton 0 and so on; a rating_level of 0 or below is clamped to 0.
            int curSkeletonIndex = curConfRank.rating_level - 1 < 0 ? 0 : curConfRank.rating_level - 1;
            skeletonGraphics[curSkeletonIndex].gameObject.SetActive(true);
            skeletonGraphics[curSkeletonIndex].AnimationState.SetAnimation(0, animaState, false);

            //星星动画显示时，显示最高级别的星星
            int index = curConfRank.rank_level;
            // Scans up to four following config ids for the top star count of the current tier:
            // null entries are skipped and the scan stops at the first id in another tier.
            // Example: id 12 is tier 2 with rank_level 2, id 13 is tier 2 with rank_level 3, id 14
            // is tier 3, so index ends at 3.
            for (int i = 1; i < 5; i++)
            {
                var confRank = Config.ConfTableRankBase.Get(gameResultInfo.currentRatingLevel + i);
                if (confRank != null)
                {
                    if (confRank.rating_level != curConfRank.rating_level)
                    {
                        break;
                    }
                    index = confRank.rank_level;
                }
            }
            Debugger.Log("本段位  最高星 " + index.ToString());
            var starGraphics = index <= 3 ? skeletonGraphics_star_big : skeletonGraphics_star_small;
            // On a tier upgrade no stars are shown; only the tier animation plays.
            if (!isUpgradeLevel)
            {
                // Every star slot of the tier is shown first in its star4 state, so the timer
                // below only has to switch the earned ones.
                for (int i = 0; i < index; i++)
                {
                    starGraphics[i].gameObject.SetActive(true);
                    starGraphics[i].AnimationState.SetAnimation(0, "star4", false);
                }


                // Each timer tick sets star1 on the next earned star, 0.5 s apart, and removes the
                // timer once rank_level stars are done. With rank_level 2, ticks one and two light
                // stars 0 and 1, and the third tick calls ClearTimer.
                int index_star = 0;
                int num_star = curConfRank.rank_level;
                gmTimer = TimerManager.Instance.CreateTimer(TimerType.Second, true, 0.5f, () =>
                {
                    if (index_star < num_star)
                    {
                        starGraphics[index_star].AnimationState.SetAnimation(0, "star1", false);
                        index_star++;
                    }
                    else
                    {
                        ClearTimer();
                    }
                });
            }


            //道具显示
            Debugger.Log("道具数量 ：" + gameResultInfo.items.Count.ToString());
            // Rows from a previous show are destroyed before new ones are added, since the
            // instance is reused.
            foreach (Transform item in itemListRoot.transform)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }

            for (int i = 0; i < gameResultInfo.items.Count; i++)
            {
                // The template is cloned under the list root and activated, one row per result
                // item, in list order.
                RewardItem rewardItem = UnityEngine.Object.Instantiate(itemPrefab, itemListRoot.transform).GetComponent<RewardItem>();
                rewardItem.SetData(gameResultInfo.items[i].itemName, gameResultInfo.items[i].itemNumStr, gameResultInfo.items[i].iconUrl);
                rewardItem.gameObject.SetActive(true);
            }
        }

        private void OnBtnClick_continue(int eventId, object data)
        {
            // Closes first, then raises OnSettlementContinue so listeners act after Close has run.
            Close();
            Events.TableBoard.OnSettlementContinue.SafeInvoke();
        }

        public void ClearTimer()
        {
            // Removes the pending timer from TimerManager and nulls the field, so later calls do
            // nothing.
            if (gmTimer != null)
            {
                TimerManager.Instance.RemoveTimer(gmTimer);
                gmTimer = null;
            }
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            // Stops the star timer so its callback does not keep driving animations after the
            // dialog is hidden.
            ClearTimer();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Clear()
        {
            base.Clear();
        }
    }
}
