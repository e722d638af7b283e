/*
 * Shows the end-of-game banner for the winning camp, with MVP, coin and multiplier parts for the
 * local player, and closes itself after 2.5 seconds. Open rejects a null payload or one with no
 * role data, logging an error and loading nothing; otherwise it stores the GameResultInfo and
 * loads the prefab. OnInit binds the prefab's related objects by fixed index. OnShow calls
 * RefreshUI, which resets every camp's parts, plays the win audio, switches on one camp's set and
 * queues its show animation. The close timer started there calls NextStep; OnHide and NextStep
 * both remove it through ClearTimer.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace WolfKill
{
    /// <summary>
    /// 大局游戏结算
    /// </summary>
    public class DlgWkGamingSettlementResultTip : DlgBase
    {
        /// <summary>
        /// One-shot close timer from RefreshUI; null when none is pending.
        /// </summary>
        GmTimer gmTimer;

        /// <summary>
        /// 阵营胜利标识
        /// </summary>
        Spine.Unity.SkeletonGraphic goodVictory;
        Spine.Unity.SkeletonGraphic wolfVictory;
        Spine.Unity.SkeletonGraphic ThirdVictory;

        /// <summary>
        /// 玩家显示
        /// </summary>
        GameObject wolfContent;
        GameObject wolfMvp;
        UIText wolfCoinText;
        GameObject wolfCoinGroup;


        GameObject goodContent;
        GameObject goodMvp;
        UIText goodCoinText;
        GameObject goodCoinGroup;

        GameObject thirdContent;
        GameObject thirdMvp;
        UIText thirdCoinText;
        GameObject thirdCoinGroup;

        /// <summary>
        /// 阵营双倍
        /// </summary>
        GameObject wolfMultiCoin;
        GameObject goodMultiCoin;
        GameObject thirdMultiCoin;

        //阵营胜利特效
        GameObject goodWinEffect;
        GameObject wolfWinEffect;
        GameObject thirdWinEffect;

        /// <summary>
        /// Result stored by Open after validation; RefreshUI reads it on every show.
        /// </summary>
        GameResultInfo gameResultInfo;

        public void RefreshUI()
        {
            // The instance is shared across opens, so all three win effects, victory animations and
            // contents are reset before one is switched on.
            goodWinEffect.SetActive(false);
            wolfWinEffect.SetActive(false);
            thirdWinEffect.SetActive(false);
            goodVictory.gameObject.SetActive(false);
            wolfVictory.gameObject.SetActive(false);
            ThirdVictory.gameObject.SetActive(false);
            goodContent.SetActive(false);
            wolfContent.SetActive(false);
            thirdContent.SetActive(false);
            // Each branch below lights one camp's objects: Wolf uses the fields named good*,
            // Villager uses the fields named wolf*, and THIRD uses third*. The labels in OnInit
            // show which prefab object each field holds.
            var victoryCamp = gameResultInfo.victoryCamp;
            IxsaRa.Singleton<WkAudioMod>.Inst.PlayWinAudio(victoryCamp);
            // Stays null for any other camp, which skips the show animation.
            Spine.Unity.SkeletonGraphic skeletonGraphic_leg;
            switch (victoryCamp)
            {
                case PlayerData.CampType.Wolf:
                    skeletonGraphic_leg = goodVictory;
                    goodVictory.gameObject.SetActive(true);
                    goodWinEffect.SetActive(true);
                    // With coins, the MVP mark and the multiplier badge follow isMvp together. The
                    // coin group appears only when isMyWin. Without coins, only an MVP sees the
                    // content, with no coin parts. Otherwise the content stays hidden.
                    if (gameResultInfo.isNeedCoin)
                    {
                        goodContent.SetActive(true);
                        goodMvp.SetActive(gameResultInfo.isMvp);
                        goodMultiCoin.SetActive(gameResultInfo.isMvp);
                        goodCoinGroup.SetActive(gameResultInfo.isMyWin);
                        // coinsUpdate is shown with a leading plus, so 30 becomes +30.
                        goodCoinText.SetText("+" + gameResultInfo.coinsUpdate);


                        // Forces the coin group's layout to rebuild in this frame so it fits the
                        // new coin text; the same rebuild repeats once per LayoutGroup found under
                        // the group.
                        var goodRectTransform = goodCoinGroup.GetComponent<RectTransform>();
                        var goodItemLayouts = goodRectTransform.GetComponentsInChildren<LayoutGroup>();
                        if (goodItemLayouts != null)
                        {
                            for (int i = 0; i < goodItemLayouts.Length; i++)
                            {
                                LayoutRebuilder.ForceRebuildLayoutImmediate(goodRectTransform);
                            }
                        }
                    }
                    else if (gameResultInfo.isMvp)
                    {
                        goodContent.SetActive(true);
                        goodMvp.SetActive(true);
                        goodMultiCoin.SetActive(false);
                        goodCoinGroup.SetActive(false);
                    }

                    break;
                case PlayerData.CampType.Villager:
                    skeletonGraphic_leg = wolfVictory;
                    wolfVictory.gameObject.SetActive(true);
                    wolfWinEffect.SetActive(true);

                    if (gameResultInfo.isNeedCoin)
                    {
                        wolfContent.SetActive(true);
                        wolfMvp.SetActive(gameResultInfo.isMvp);
                        wolfMultiCoin.SetActive(gameResultInfo.isMvp);
                        wolfCoinGroup.SetActive(gameResultInfo.isMyWin);
                        wolfCoinText.SetText("+" + gameResultInfo.coinsUpdate);


                        // Same immediate layout rebuild as in the Wolf branch, for this camp's
                        // coin group.
                        var wolfRectTransform = wolfCoinGroup.GetComponent<RectTransform>();
                        var wolfItemLayouts = wolfRectTransform.GetComponentsInChildren<LayoutGroup>();
                        if (wolfItemLayouts != null)
                        {
                            for (int i = 0; i < wolfItemLayouts.Length; i++)
                            {
                                LayoutRebuilder.ForceRebuildLayoutImmediate(wolfRectTransform);
                            }
                        }
                    }
                    else if (gameResultInfo.isMvp)
                    {
                        wolfContent.SetActive(true);
                        wolfMvp.SetActive(true);
                        wolfMultiCoin.SetActive(false);
                        wolfCoinGroup.SetActive(false);
                    }
                    break;
                case PlayerData.CampType.THIRD:
                    skeletonGraphic_leg = ThirdVictory;
                    ThirdVictory.gameObject.SetActive(true);
                    thirdWinEffect.SetActive(true);

                    if (gameResultInfo.isNeedCoin)
                    {
                        thirdContent.SetActive(true);
                        thirdMvp.SetActive(gameResultInfo.isMvp);
                        thirdMultiCoin.SetActive(gameResultInfo.isMvp);
                        thirdCoinGroup.SetActive(gameResultInfo.isMyWin);
                        thirdCoinText.SetText("+" + gameResultInfo.coinsUpdate);


                        // Same immediate layout rebuild, for the third camp's coin group.
                        var thirdRectTransform = thirdCoinGroup.GetComponent<RectTransform>();
                        var thirdItemLayouts = thirdRectTransform.GetComponentsInChildren<LayoutGroup>();
                        if (thirdItemLayouts != null)
                        {
                            for (int i = 0; i < thirdItemLayouts.Length; i++)
                            {
                                LayoutRebuilder.ForceRebuildLayoutImmediate(thirdRectTransform);
                            }
                        }
                    }
                    else if (gameResultInfo.isMvp)
                    {
                        thirdContent.SetActive(true);
                        thirdMvp.SetActive(true);
                        thirdMultiCoin.SetActive(false);
                        thirdCoinGroup.SetActive(false);
                    }
                    break;
                default:
                    // Other camps get no banner, effect or content; the win audio has already
                    // played and the close timer still starts.
                    skeletonGraphic_leg = null;
                    break;
            }
            if (skeletonGraphic_leg != null)
            {
                // Queued on track 0 after the current entry, with no extra delay and no looping.
                skeletonGraphic_leg.AnimationState.AddAnimation(0, "show", false, 0);
            }

            // Closes the dialog 2.5 s after it is shown, with no player input needed.
            gmTimer = TimerManager.Instance.CreateTimer(TimerType.Second, false, 2.5f, () =>
            {
                NextStep();
            });
        }

        public void NextStep()
        {
            // The timer is removed before Close, and OnHide calls ClearTimer again; the null check
            // makes that second call a no-op.
            ClearTimer();
            Close();
        }
        public void ClearTimer()
        {
            if (gmTimer != null)
            {
                TimerManager.Instance.RemoveTimer(gmTimer);
                gmTimer = null;
            }
        }


        public override void Open(Action closeF, Transform trs, object param)
        {
            // A null payload or an empty roleInfos list logs an error and returns before
            // LoadPrefab, so the dialog is not loaded.
            if (param == null)
            {
                Debugger.LogError("开始 DlgWkGamingSettlementResultTip 界面参数为空");
                return;
            }

            gameResultInfo = (GameResultInfo)param;

            if (gameResultInfo.roleInfos == null || gameResultInfo.roleInfos.Count <= 0)
            {
                Debugger.LogError("结算时， 玩家数据为空");
                return;
            }


            LoadPrefab("DlgWkGamingSettlementResultTip", closeF, trs, "");

        }

        /// <summary>
        /// Single shared instance whose fields persist between openings, hence the reset at the top
        /// of RefreshUI.
        /// </summary>
        public static DlgWkGamingSettlementResultTip _ins = new DlgWkGamingSettlementResultTip();
        public override void OnInit(GameObject Go)
        {
            // The relatedGameObject order is fixed: 0–2 victory skeletons, 3–5 and 6–8 two camps'
            // content, MVP mark and coin text, 9–10 their coin groups, 11–13 win effects, 14–17
            // the third camp's content, MVP, coin text and coin group, 18–20 multiplier badges.
            // Reordering that list breaks these bindings.
            base.OnInit(Go);


            //UI赋值

            GameObject[] gameObjects = ((UIMod)m_Dlg).relatedGameObject;

            //狼人获胜
            goodVictory = gameObjects[0].GetComponent<Spine.Unity.SkeletonGraphic>();
            //村民获胜
            wolfVictory = gameObjects[1].GetComponent<Spine.Unity.SkeletonGraphic>();

            //第三方获胜
            ThirdVictory = gameObjects[2].GetComponent<Spine.Unity.SkeletonGraphic>();

            wolfContent = gameObjects[3];
            wolfMvp = gameObjects[4];
            wolfCoinText = gameObjects[5].GetComponent<UIText>();

            goodContent = gameObjects[6];
            goodMvp = gameObjects[7];
            goodCoinText = gameObjects[8].GetComponent<UIText>();

            wolfCoinGroup = gameObjects[9];
            goodCoinGroup = gameObjects[10];

            goodWinEffect = gameObjects[11];
            wolfWinEffect = gameObjects[12];
            thirdWinEffect = gameObjects[13];

            thirdContent = gameObjects[14];
            thirdMvp = gameObjects[15];
            thirdCoinText = gameObjects[16].GetComponent<UIText>();
            thirdCoinGroup = gameObjects[17];
            wolfMultiCoin = gameObjects[18];
            goodMultiCoin = gameObjects[19];
            thirdMultiCoin = gameObjects[20];
        }

        public override void OnShow()
        {
            base.OnShow();
            RefreshUI();
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            // Stops the close timer so it cannot call Close after the dialog is already hidden.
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
