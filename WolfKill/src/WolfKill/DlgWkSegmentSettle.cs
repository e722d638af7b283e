/*
 * Shows the rank settlement screen after a game: rank title, star count, stars, score progress
 * bar, score breakdown, reason text, Spine animations and a result sound. DlgWkSegmentSettle
 * receives a GameResultInfo through Open and keeps it. On init it takes the SegmentSettleInfo
 * component from the prefab root, and on show it hands the result to InitUI. InitUI fills the
 * texts through SetBaseInfo, then either shows the full bar for rank level 7 or draws the progress
 * and stars through ShowUI. Static helpers fill the shared TestData with sample results and reopen
 * the single instance, and CalRank derives rank fields from a star count.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using Spine;
using Spine.Unity;
using UnityEngine.UI;
using UnityEngine;
using System;
using WolfKill.Config;

namespace WolfKill
{
    public class DlgWkSegmentSettle : DlgBase
    {
        /// <summary>
        /// This single instance is the one every static helper and the continue button act on.
        /// </summary>
        public static readonly DlgWkSegmentSettle Ins = new DlgWkSegmentSettle();
        const string UIName = "DlgWkSegmentSettle";
        private SegmentSettleInfo _info;
        private GameResultInfo _gameResultInfo;

        /// <summary>
        /// This static sample is shared by TTTTT, AddStar and SubStart, so changes made by one call
        /// carry into the next.
        /// </summary>
        private static GameResultInfo TestData = new GameResultInfo
            {
                currentRatingLevel = 1,
                lastRatingLevel = 1,
                CurStarCount = 0,
                LastStarCount = 0,
                currentScore = 800,
                CurrentMinScore = 100,
                CurrentMaxScore = 900,
                LastScore = 200,
                LastMinScore = 100,
                LastMaxScore = 900,
                isMyWin = false,
                actionScore = 100,
                ProtectScore = 10,
                continueWinScore = 20,
                CurFiveStarCount = 0,
                LastFiveStarCount = 0,
                CurRankLevel = 1,
                LastRankLevel = 1
            };

        /// <summary>
        /// Its default field values form a sample result, and TTTTT copies them field by field into
        /// TestData.
        /// </summary>
        public class RoleScoreInfo
        {
            public int actionScore = 180;
            public int continueWinScore = 20;

            public int ratingLevelScore;
            public int lastStarCount = -1;
            public int curStarCount = -1;
            public int currentScore = 276;
            public int currentRatingLevel = 10003;
            public int scoreReason = 6;
            public int lastRatingLevel = 10003;
            public int currentRatingLevelStartScore = 225;
            public int currentRatingLevelMaxScore = 299;

            public int lastRatingLevelStartScore = 75;
            public int lastRatingLevelMaxScore = 149;
            // 挑战段位新加的
            public int currentGradingRank = 1;
            public int currentRankLevel = 2;
            public int lastGradingRank = 1;
            public int lastRankLevel = 2;
            public int lastFiveStarCount = 1;
            public int curFiveStarCount = 3;
            public int lastScore = 75;
            public bool hasScoreDoubleBuff = true;
            // end
            public int feedbackScore = 21;

            public int continueWinCount;
            public int protectScore;
            public bool isMyWin = true;
        }

        private RoleScoreInfo roleScoreInfo = new RoleScoreInfo();
        public override void Open(Action closeF, Transform trs, object param)
        {
            // The cast throws if the parameter is not a GameResultInfo. A null parameter keeps the
            // result from the earlier opening.
            if (param != null)
            {
                _gameResultInfo = (GameResultInfo) param;
            }

            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            // SegmentSettleInfo must sit on the prefab root, because every later step goes through
            // it.
            _info = go.GetComponent<SegmentSettleInfo>();
            // The close control (id -1) is routed to OnClickContinue, which closes this same
            // instance.
            SetEvent((int)UI_CONTROL_TYPE.BUTTON, -1, _info.OnClickContinue);
        }

        public override void OnShow()
        {
            base.OnShow();
            // The stored result is read only here, so it must be set by Open before the dialog
            // shows.
            _info.InitUI(_gameResultInfo);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Teardown of the view is left to the component.
            _info.DestroyUI();
        }

        /// <summary>
        /// Builds a fixed sample result with rank level 1 this game and 2 last game, then opens the
        /// dialog without a close callback or parent.
        /// </summary>
        public static void Open()
        {
            GameResultInfo info = new GameResultInfo
            {
                currentRatingLevel = 1,
                lastRatingLevel = 1,
                CurStarCount = 0,
                LastStarCount = 0,
                currentScore = 800,
                CurrentMinScore = 100,
                CurrentMaxScore = 1000,
                LastScore = 400,
                LastMinScore = 100,
                LastMaxScore = 900,
                isMyWin = false,
                actionScore = 100,
                ProtectScore = 10,
                continueWinScore = 20,
                CurFiveStarCount = 3,
                LastFiveStarCount = 5,
                CurRankLevel = 1,
                LastRankLevel = 2
            };
            // The instance Open takes three arguments, so this call reaches it and not this static
            // overload.
            Ins.Open(null, null, info);
        }

        /// <summary>
        /// Maps the RoleScoreInfo defaults onto the shared TestData and opens the dialog with it.
        /// Sample fields with other names are renamed here, for example feedbackScore becomes
        /// NewActionScore and currentGradingRank becomes CurRankLevel.
        /// </summary>
        public static void TTTTT()
        {
            RoleScoreInfo info = new RoleScoreInfo();
            TestData.actionScore = info.actionScore;
            TestData.continueWinScore = info.continueWinScore;
            TestData.ratingLevelScore = info.ratingLevelScore;
            TestData.currentScore = info.currentScore;
            TestData.currentRatingLevel = info.currentRatingLevel;
            // A last rating level of zero or below is replaced with 1, because the view looks up
            // ConfTableRankBase with this level.
            if (info.lastRatingLevel <= 0)
            {
                TestData.lastRatingLevel = 1;
            }
            else
            {
                TestData.lastRatingLevel = info.lastRatingLevel;    
            }
            TestData.scoreReason = info.scoreReason;
            TestData.hasScoreDoubleBuff = info.hasScoreDoubleBuff;
            TestData.CurrentMinScore = info.currentRatingLevelStartScore;
            TestData.CurrentMaxScore = info.currentRatingLevelMaxScore;
            TestData.LastStarCount = info.lastStarCount;
            TestData.CurStarCount = info.curStarCount;

            TestData.ProtectScore = info.protectScore;
            TestData.NewActionScore = info.feedbackScore;

            TestData.LastScore = info.lastScore;
            TestData.LastMinScore = info.lastRatingLevelStartScore;
            TestData.LastMaxScore = info.lastRatingLevelMaxScore;

            TestData.CurRankLevel = info.currentGradingRank;
            TestData.LastRankLevel = info.lastGradingRank;
            TestData.CurFiveStarCount = info.curFiveStarCount;
            TestData.LastFiveStarCount = info.lastFiveStarCount;
            TestData.isMyWin = info.isMyWin;
            Ins.Open(null, null, TestData);
        }

        /// <summary>
        /// Moves the current star count into the last one, adds one star, marks the game as won,
        /// recomputes the rank fields and reopens the dialog to show the change.
        /// </summary>
        public static void AddStar()
        {
            TestData.LastStarCount = TestData.CurStarCount;
            TestData.CurStarCount++;
            TestData.isMyWin = true;
            CalRank();
            Ins.Open(null, null, TestData);
        }

        /// <summary>
        /// The same as AddStar, but it removes a star and marks a loss. Repeated calls can push the
        /// count below zero.
        /// </summary>
        public static void SubStart()
        {
            TestData.LastStarCount = TestData.CurStarCount;
            TestData.CurStarCount--;
            TestData.isMyWin = false;
            CalRank();
            Ins.Open(null, null, TestData);
        }

        /// <summary>
        /// Derives the rating level, rank level and stars within the rank from the star count,
        /// first for the current result and then for the last one.
        /// </summary>
        private static void CalRank()
        {
            //计算当前值
            if (TestData.CurStarCount <= 3)
            {
                // With 3 stars or fewer the result stays in rating 2 and rank 1, and the star
                // count is used as is. For example, 2 stars give rank 1 with 2 stars.
                TestData.currentRatingLevel = 2;
                TestData.CurRankLevel = 1;
                TestData.CurFiveStarCount = TestData.CurStarCount;
            }
            else
            {
                TestData.currentRatingLevel = 5;
                // Above 3 stars, each later group of 5 stars is one rank starting at rank 2. For
                // example, 4 stars give rank 2 with 1 star, 8 give rank 2 with 5, and 9 give rank
                // 3 with 1.
                TestData.CurRankLevel = (TestData.CurStarCount - 3 - 1) / 5 + 2;
                TestData.CurFiveStarCount = (TestData.CurStarCount - 3 - 1) % 5 + 1;
            }
            Debugger.Log($"CurrentRankLevel: {TestData.CurRankLevel}  CurFiveStarCount: {TestData.CurFiveStarCount}");
            
            //计算上次值
            if (TestData.LastStarCount <= 3)
            {
                // The last result uses the same split, so the view can compare the two ranks.
                TestData.lastRatingLevel = 2;
                TestData.LastRankLevel = 1;
                TestData.LastFiveStarCount = TestData.LastStarCount;
            }
            else
            {
                TestData.lastRatingLevel = 5;
                TestData.LastRankLevel = (TestData.LastStarCount - 3 - 1) / 5 + 2;
                TestData.LastFiveStarCount = (TestData.LastStarCount - 3 - 1) % 5 + 1;
            }
            Debugger.Log($"LastRankLevel: {TestData.LastRankLevel}  LastFiveStarCount: {TestData.LastFiveStarCount}");
        }
    }

    /// <summary>
    /// Holds the settlement screen's UI references from the prefab and fills them from a
    /// GameResultInfo.
    /// </summary>
    public class SegmentSettleInfo : MonoBehaviour
    {
        public UIText txtTitle;
        public UIImage imgProgress;
        public UIText txtProgress;
        public UIText txtStarCount;
        public GameObject objWinTips;
        public GameObject objFailTips;
        //星星
        public GameObject objStarsGray;
        public GameObject objStarsGold;
        public GameObject objStarsSpine;
        
        public RectTransform rectCursor;
        
        public UIText txtBaseScore;
        public UIText txtProtectScore;
        public UIText txtMutWinScore;
        public UIText txtActionScore;
        public UIText txtTotalScore;
        
        // 段位光圈
        public SkeletonGraphic skeletonSegment;
        public SkeletonGraphic skeletonSegmentFail;
        public SkeletonGraphic skeletonResult;
        
        public UIButton btnContinue;
        public UIText reasonTip;
        public float animationTime = 1.2f;

        /// <summary>
        /// The continue button closes the shared dialog instance.
        /// </summary>
        public void OnClickContinue(int a, object b)
        {
            DlgWkSegmentSettle.Ins.Close();
        }

        /// <summary>
        /// Fills the whole view from one result. It returns early on null or a rank level of zero
        /// or below, which leaves the view as it was.
        /// </summary>
        public void InitUI(GameResultInfo info)
        {
            // Logs the full result as JSON.
            Debug.Log(JsonConvert.SerializeObject(info));

            if (info == null || info.CurRankLevel <= 0)
            {
                return;
            }

            // Both rating levels must exist in ConfTableRankBase, and max_star sets how many star
            // slots each rank uses.
            int curMaxStarCount = ConfTableRankBase.Get(info.currentRatingLevel).max_star;
            int lastMaxStarCount = ConfTableRankBase.Get(info.lastRatingLevel).max_star;

            // The texts and score rows are filled first, so they appear on both the rank 7 branch
            // and the normal branch.
            SetBaseInfo(info);

            //传奇
            if (info.CurRankLevel == 7)
            {
                // Rank level 7 draws no stars. The bar is full and the text shows raw score over
                // the maximum, for example 800/1000.
                this.objStarsGold.SetActive(false);
                rectCursor.gameObject.SetActive(true);
                imgProgress.fillAmount = 1;
                txtProgress.text = $"{info.currentScore}/{info.CurrentMaxScore}";
                skeletonResult.gameObject.SetActive(true);
                skeletonSegment.gameObject.SetActive(true);

                // The rank 7 animation plays only when the player has just reached this rank.
                if (info.LastRankLevel != info.CurRankLevel)
                {
                    skeletonResult.AnimationState.SetAnimation(0, "show7", false);
                }
                
                return;
            }

            // These lists gather the children of the three star containers by matching index.
            var skeletonStar = new List<SkeletonGraphic>();
            var objStarsGray = new List<GameObject>();
            var objStarsGold = new List<GameObject>();
            
            int starChildCount = this.objStarsSpine.transform.childCount;
            for (int i = 0; i < starChildCount; i++)
            {
                skeletonStar.Add(objStarsSpine.transform.GetChild(i)
                    .gameObject.GetComponent<SkeletonGraphic>());
                objStarsGold.Add(this.objStarsGold.transform.GetChild(i).gameObject);
                objStarsGray.Add(this.objStarsGray.transform.GetChild(i).gameObject);
            }
            
            bool isCurThreeStars = curMaxStarCount == 3;
            bool isLastThreeStars = lastMaxStarCount == 3;
            
            //进度条变化
            float newProgress = ((float)(info.currentScore - info.CurrentMinScore)) /
                                (info.CurrentMaxScore - info.CurrentMinScore + 1);
            float lastProgress = ((float)(info.LastScore - info.LastMinScore)) /
                                 (info.LastMaxScore - info.LastMinScore + 1);
            // Progress is the score above the level minimum divided by the span plus one. For
            // example, score 800 with min 100 and max 1000 gives 700/901, about 0.78. ShowUI sets
            // the fill again in this same call, so the new progress is what stays on screen.
            imgProgress.fillAmount = lastProgress;
            // The text shows the same two numbers as the progress, for example 700/901.
            txtProgress.text = $"{info.currentScore - info.CurrentMinScore}/{info.CurrentMaxScore - info.CurrentMinScore + 1}";
            // 游标偏移距离
            float offsetX = rectCursor.parent.transform.GetComponent<RectTransform>().sizeDelta.x * newProgress;
            // The cursor is placed at progress times the parent width, measured from the parent's
            // anchor.
            rectCursor.anchoredPosition = new Vector2(offsetX, 0);
            //光标关闭
            rectCursor.gameObject.SetActive(false);
            // The current rank animation, the star slots and the final bar fill are all set here.
            ShowUI(info);
        }

        private void ShowUI(GameResultInfo info)
        {
            //展示动画
            skeletonSegment.gameObject.SetActive(true);
            //赋值
            skeletonSegment.transform.GetChild(info.CurRankLevel - 1).gameObject.SetActive(true);
            
            // The animation is named by the current rank, as show1, show2 and so on.
            skeletonSegment.AnimationState.SetAnimation(0, $"show{info.CurRankLevel}", false);
                
            // The last-game star count is also read here, so the last rating level must also be
            // present in the table.
            int curMaxStarCount = ConfTableRankBase.Get(info.currentRatingLevel).max_star;
            int lastMaxStarCount = ConfTableRankBase.Get(info.lastRatingLevel).max_star;
            
            bool isCurThreeStars = curMaxStarCount == 3;
            //进度条变化
            float newProgress = ((float)(info.currentScore - info.CurrentMinScore)) /
                                (info.CurrentMaxScore - info.CurrentMinScore + 1);
            imgProgress.fillAmount = newProgress;
            float offsetX = rectCursor.parent.transform.GetComponent<RectTransform>().sizeDelta.x * newProgress;
            rectCursor.anchoredPosition = new Vector2(offsetX, 0);
            //光标关闭
            rectCursor.gameObject.SetActive(false);
            
            var skeletonStar = new List<SkeletonGraphic>();
            var objStarsGray = new List<GameObject>();
            var objStarsGold = new List<GameObject>();
            
            int starChildCount = this.objStarsSpine.transform.childCount;
            for (int i = 0; i < starChildCount; i++)
            {
                skeletonStar.Add(objStarsSpine.transform.GetChild(i)
                    .gameObject.GetComponent<SkeletonGraphic>());
                objStarsGold.Add(this.objStarsGold.transform.GetChild(i).gameObject);
                objStarsGray.Add(this.objStarsGray.transform.GetChild(i).gameObject);
            }
            // All five slots of each star kind are hidden first, so each container needs at least
            // five children.
            for (int i = 0; i < 5; i++)
            {
                skeletonStar[i].gameObject.SetActive(false);
                objStarsGold[i].gameObject.SetActive(false);
                objStarsGray[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < curMaxStarCount; i++)
            {
                // A three-star rank shifts into slots 1 to 3 of the five, leaving slots 0 and 4
                // empty.
                int index = isCurThreeStars ? i+1:i;
                objStarsGray[index].gameObject.SetActive(true);
                // Gray stars mark every slot of the rank, and gold covers only the earned ones.
                // For example, with 3 max stars and 2 earned, slots 1 to 3 are gray and slots 1
                // and 2 are gold.
                bool star = i < info.CurFiveStarCount;
                objStarsGold[index].gameObject.SetActive(star);
            }
            
            
        }

        /// <summary>
        /// This coroutine animates the stars in two passes: the last result's stars, a 0.3 second
        /// pause, then the current stars. It uses the slot lists built by the caller.
        /// </summary>
        private IEnumerator PlayStarAnimation(GameResultInfo info, int lastMaxStarCount, bool isLastThreeStars,
            List<SkeletonGraphic> starSkeleton, int curMaxStarCount, bool isCurThreeStars,
            List<GameObject> starsGray, List<GameObject> starsGold)
        {
            rectCursor.gameObject.SetActive(true);
            // 先展示上次的星级
            for (int i = 0; i < lastMaxStarCount; i++)
            {
                int index = isLastThreeStars ? i + 1 : i;
                // Last time, only the slots from LastFiveStarCount upward play the star animation.
                // For example, with 5 slots and 2 stars, slots 2 to 4 play.
                bool star = i >= info.LastFiveStarCount &&
                            i < lastMaxStarCount;
                starSkeleton[index].gameObject.SetActive(star);
                if (star)
                {
                    starSkeleton[index].AnimationState.SetAnimation(0, "animation", false);
                }
                
            }

            yield return new WaitForSeconds(0.3f);
            
            // A negative current star count skips the second pass, so the last-game stars stay as
            // they are.
            if (info.CurFiveStarCount >= 0)
            {
                //然后再展示这次的星级
                for (int i = 0; i < curMaxStarCount; i++)
                {
                    int index = isCurThreeStars ? i + 1 : i;
                    starsGray[index].gameObject.SetActive(true);
                    starsGold[index].gameObject.SetActive(false);
                    starSkeleton[index].gameObject.SetActive(false);
                    // Each current slot is reset to gray, and the star animation replays for the
                    // earned ones only.
                    bool gold = i < info.CurFiveStarCount;
                    starSkeleton[index].gameObject.SetActive(gold);
                    if (gold)
                    {
                        starSkeleton[index].AnimationState.SetAnimation(0, "animation", false);
                    }
                }
            }
        }
        
        /// <summary>
        /// Fills the title, the star count, the win or loss tips, the score breakdown, the reason
        /// text and the sound.
        /// </summary>
        private void SetBaseInfo(GameResultInfo info)
        {
            //头部
            txtTitle.text = ConfTableRankBase.Get(info.currentRatingLevel).rating;
            // A negative star count hides the whole star-count row. Otherwise it shows as x
            // followed by the count.
            if (info.CurStarCount < 0)
            {
                txtStarCount.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                txtStarCount.transform.parent.gameObject.SetActive(true);
                txtStarCount.text = $"x{info.CurStarCount}";
            }
            // The star-count text changes length, so its layout is recalculated right after it is
            // set.
            LayoutRebuilder.ForceRebuildLayoutImmediate(txtStarCount.gameObject.GetComponent<RectTransform>());
            //行为
            objWinTips.SetActive(info.isMyWin);
            objFailTips.SetActive(!info.isMyWin);
            
            //积分变化
            txtProtectScore.gameObject.transform.parent.gameObject.SetActive(!info.isMyWin);
            
            // The protect row shows only on a loss. The win-streak row shows only on a win with a
            // positive streak score.
            txtMutWinScore.gameObject.transform.parent.gameObject.SetActive(info.isMyWin && info.continueWinScore > 0);
            txtBaseScore.text = info.actionScore.ToString();
            txtProtectScore.text = info.ProtectScore.ToString();
            txtMutWinScore.text = info.continueWinScore.ToString();
            txtActionScore.text = info.NewActionScore.ToString();
            // The action row shows only when its score is positive.
            txtActionScore.transform.parent.gameObject.SetActive(info.NewActionScore>0);
            // The total adds all four scores, including rows that are hidden. The static Open
            // sample gives 100 + 20 + 10 + 0 = 130.
            var total = info.actionScore + info.continueWinScore + info.ProtectScore + info.NewActionScore;
            txtTotalScore.text = total.ToString();
            //文字提示
            string strReason = "";
            // Reasons 1 to 6 map to localized text. Reason 0 and any other value leave the tip
            // empty.
            switch (info.scoreReason)
            {
                case 0:
                    strReason = "";
                    break;
                case 1:
                    strReason = WkStrHelper.GetSafeStr(10180014);

                    break;
                case 2:
                    strReason = WkStrHelper.GetSafeStr(10180015);

                    break;
                case 3:
                    strReason = WkStrHelper.GetSafeStr(10180016);

                    break;
                case 4:
                    strReason = WkStrHelper.GetSafeStr(10180017);
                    break;
                case 5:
                    strReason = WkStrHelper.GetSafeStr(10180039);

                    break;
                case 6:
                    strReason = WkStrHelper.GetSafeStr(10180040);

                    break;
            }

            reasonTip.text = strReason;
            
            // A win and a loss play different clips through WkAudioMod.
            string strAudio = info.isMyWin ? "action_result" : "role_skill_12_1";
            IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(strAudio);
        }

        public void DestroyUI()
        {
            
        }
    }
}
