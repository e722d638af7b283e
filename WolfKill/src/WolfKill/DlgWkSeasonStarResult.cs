/*
 * Shows the season star result after a game: rank title and rank spine, a star bar animated from
 * the pre-game score to the post-game score, a score record, any reward items and share buttons.
 * Open reads SeasonInfo from the GameResultInfo and looks up config rows for the before and after
 * levels. OnInit binds the prefab and starts loading the spine, whose load callback starts the
 * level, star and bar sequence. OnShow fills the record, rewards and share buttons. AddScore and
 * SubScore start bar coroutines that call back into them for each level crossed, updating title
 * and spine at every step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IxsaRa;
using Sirenix.Utilities;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;

namespace WolfKill
{
    public class DlgWkSeasonStarResult : DlgBase
    {
        public static readonly DlgWkSeasonStarResult _ins = new DlgWkSeasonStarResult();

        private const string UIName = "DlgWkSeasonStarResult";
        private ResLoader loader;
        private DlgWkDuanweiSpine _levelSpine;

        private UIText _txtLevelTitle;
        private GameObject _txtUp;

        private UISlider _sliderStarScore;
        private UIText _txtValue;
        private UIText _txtStarCount;
        private UIText _txtStarReason;
        private SkeletonGraphic _skeletonReason;

        private GameObject recordPartGo;
        private UIText _txtResult;
        private UIText _txtBaseScore;
        private UIText _txtProtectScore;
        private UIText _txtActionScore;
        private UIText _txtMutWinScore;
        private UIText _txtTotalScore;

        private GameObject rewardPartGo;
        private Transform _rewardParent;
        private Transform _rewardItemTrans;
        /// <summary>
        /// Pool of reward item views reused across shows. It grows only when a show has more
        /// rewards than earlier ones.
        /// </summary>
        private List<GoodsItem> itemList = new List<GoodsItem>();

        private WKShare_BotBtns shareBotInfo;
        private GameObject panelShare;

        private GameResultInfo gameResultInfo;
        private SeasonInfo seasonStarResult;
        private ConfTableRankStar beforeData;
        private ConfTableRankStar afterData;

        /// <summary>
        /// Holds only the most recently started bar coroutine. Each step of a multi-level chain
        /// overwrites it.
        /// </summary>
        private Coroutine coroutine;
        /// <summary>
        /// Rating tier whose spine is displayed. RefreshLevelPart compares it with the next tier to
        /// pick the transition animation.
        /// </summary>
        private int currentSpine;
        /// <summary>
        /// Highest level index. At this level the bar is hidden and AddScore stops.
        /// </summary>
        private int maxLevel;

        public override void Open(Action closeF, Transform trs, object param)
        {
            
            // param must be a GameResultInfo. Otherwise `as` yields null and the next line throws.
            gameResultInfo = param as GameResultInfo;
            seasonStarResult = gameResultInfo.SeasonInfo;
            maxLevel = ConfTableRankStar.array.Count - 1;
            // Config rows are looked up at level + 1, so level 0 reads entry 1.
            beforeData = ConfTableRankStar.Get(seasonStarResult.BeforeSeasonRankLevel + 1);
            afterData = ConfTableRankStar.Get(seasonStarResult.AfterSeasonRankLevel + 1);
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIObjs()
        {
            var relatedGameObject = m_Dlg.relatedGameObject;
            UIItem _levelPart = relatedGameObject[0].GetComponent<UIItem>();
            // RefreshSpine runs from the load callback, so the level and star parts are not set up
            // until the spine object exists and has been placed under slot 0 of the level part.
            loader = ResourceManager.instance.CreateLoader(AssetType.GAMEOBJECT, "DuanweiSpine", "DuanweiSpine",(obj) =>
            {
                GameObject go = obj as GameObject;
                go.transform.SetParent(_levelPart.relatedGameObject[0].transform);
                go.transform.localPosition = Vector2.zero;
                go.transform.localScale = Vector3.one;
                _levelSpine = go.GetComponent<DlgWkDuanweiSpine>();
                RefreshSpine();
            });
            _txtLevelTitle = _levelPart.relatedGameObject[1].GetComponent<UIText>();
            _txtUp = _levelPart.relatedGameObject[2];
            
            UIItem _starPart = relatedGameObject[1].GetComponent<UIItem>();
            var _starPartGos = _starPart.relatedGameObject;
            _sliderStarScore = _starPartGos[0].GetComponent<UISlider>();
            _txtStarCount = _starPartGos[1].GetComponent<UIText>();
            _txtValue = _starPartGos[2].GetComponent<UIText>();
            _txtStarReason = _starPartGos[3].GetComponent<UIText>();
            _skeletonReason = _starPartGos[4].GetComponent<SkeletonGraphic>();
            
            UIItem recordPart = relatedGameObject[2].GetComponent<UIItem>();
            recordPartGo = relatedGameObject[2];
            var gos = recordPart.relatedGameObject;
            _txtResult = gos[0].GetComponent<UIText>();           
            _txtBaseScore = gos[1].GetComponent<UIText>();          
            _txtProtectScore = gos[2].GetComponent<UIText>();         
            _txtActionScore = gos[3].GetComponent<UIText>();            
            _txtMutWinScore = gos[4].GetComponent<UIText>();
            _txtTotalScore = gos[5].GetComponent<UIText>();
            
            UIItem rewardPart = relatedGameObject[3].GetComponent<UIItem>();
            rewardPartGo = relatedGameObject[3];
            _rewardParent = rewardPart.relatedGameObject[0].transform;
            _rewardItemTrans = rewardPart.relatedGameObject[1].transform;
            // The reward template stays hidden. InitRewardPart clones it as needed.
            _rewardItemTrans.gameObject.SetActive(false);
            
            shareBotInfo = relatedGameObject[4].GetComponent<WKShare_BotBtns>();
            panelShare = relatedGameObject[5];
        }

        private void InitUIEvent()
        {
            SetEvent(10, -1, OnCloseBtnClick);
            SetEvent(10, 200, OnResetBtnClick);
            SetEvent(10, 300, OnAnimBtnClick);
        }

        public override void OnShow()
        {
            base.OnShow();
            InitView();
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            beforeData = null;
            afterData = null;
            // Stops only the last started coroutine. Earlier steps of a chain have already
            // finished, since each step starts the next one at its end.
            if (coroutine != null)
            {
                UIManager.instance.StopCoroutine(coroutine);
                coroutine = null;
            }

            loader.Clear();
            // Dropping the pool references means the next InitRewardPart clones fresh items.
            itemList.Clear();
        }

        public override void Clear()
        {
            base.Clear();
        }

        #region 点击事件

        private void OnCloseBtnClick(int a, object b)
        {
            Close();
        }

        #endregion

        private void InitView()
        {
            InitRecordPart();
            InitRewardPart();
            SetBotBtnsInfo();
        }

        #region 天梯段位分数


        private void RefreshSpine()
        {
            // Order matters. InitLevelPart sets currentSpine, which InitStarPart uses for the
            // reason animation, and RefreshStarPart then animates from the state those two set up.
            InitLevelPart();
            InitStarPart();
            RefreshStarPart();
        }

        private void InitLevelPart()
        {
            SetTitle(beforeData.rating, beforeData.rating_level);
            _levelSpine.InitStarGroup(seasonStarResult.BeforeSeasonRankLevel);
            _levelSpine.PlaySpine($"idle{beforeData.rating_level}", false, 0);
            // Starts tier tracking from the pre-game tier so the first level change knows where it
            // came from.
            currentSpine = beforeData.rating_level;
        }
        
        private void RefreshLevelPart(int level)
        {
            var nextData = ConfTableRankStar.Get(level + 1);

            SetTitle(nextData.rating, nextData.rating_level);

            // Animations play only when RefreshStarGroup returns true. Otherwise only the title
            // and bar visibility change.
            if (_levelSpine.RefreshStarGroup(level))
            {
                if (currentSpine == nextData.rating_level)
                {
                    // Within the same tier, a game that raised the level overall also replays the
                    // tier's show animation. Otherwise only the short star effect plays.
                    if (seasonStarResult.BeforeSeasonRankLevel < seasonStarResult.AfterSeasonRankLevel)
                    {
                        _levelSpine.PlaySpine($"show{currentSpine}", false, 0);
                        _levelSpine.PlayStar("short");
                    }
                    else
                    {
                        _levelSpine.PlayStar("short");
                    }
                }
                else if (currentSpine > nextData.rating_level)
                {
                    // Animation names combine the old and new tiers. For example, tier 3 dropping
                    // to tier 2 plays "lose3_2", and tier 2 rising to tier 3 plays "up2_3".
                    _levelSpine.PlaySpine($"lose{currentSpine}_{nextData.rating_level}", false, 0);
                    _levelSpine.PlayStar("long");
                }
                else
                {
                    _levelSpine.PlaySpine($"up{currentSpine}_{nextData.rating_level}", false, 0);
                    _levelSpine.PlayStar("long");
                }

                currentSpine = nextData.rating_level;
            }
            
            // The bar is hidden once the top level is reached.
            _sliderStarScore.gameObject.SetActive(level < maxLevel);
        }

        private void SetTitle(string title, int ratingLevel)
        {
            _txtLevelTitle.text = title;
            WkDuanweiMod.Inst.SetDuanweiTitle(_txtLevelTitle.transform, ratingLevel);
        }
        
        #endregion

        #region 星星进度条逻辑
        
        private void InitStarPart()
        {
            // The bar fraction is score within the level over the level's maximum, both from
            // SaiJiMod.
            float _score = GetCurrentScoreByData(seasonStarResult.BeforeSeasonRankLevel, seasonStarResult.BeforeSeasonsScore);
            float _maxScore = GetMaxScoreByLevel(seasonStarResult.BeforeSeasonRankLevel);

            _sliderStarScore.gameObject.SetActive(seasonStarResult.BeforeSeasonRankLevel < maxLevel);
            if (seasonStarResult.BeforeSeasonRankLevel < maxLevel)
            {
                _sliderStarScore.value = _score / _maxScore;
                // "P1" shows the fraction as a percentage with one decimal, so 0.256 shows as 25.6
                // with a percent sign.
                _txtValue.text = (_score/_maxScore).ToString("P1");
            }
        
           
            // The star count shown is the level number itself.
            _txtStarCount.text = "x " + seasonStarResult.BeforeSeasonRankLevel;
            string reason = "";
            switch (seasonStarResult.SeasonReason)
            {
                case SeasonReason.Normal:
                    // Only a net level gain produces a Normal reason, with the gain appended to
                    // the localized text. A loss or no change leaves the reason empty.
                    var add = seasonStarResult.AfterSeasonRankLevel - seasonStarResult.BeforeSeasonRankLevel;
                    if (add > 0)
                    {
                        reason = WkStrHelper.GetSafeStr(10180140) + add;
                    }
                    break;
                case SeasonReason.RankHighest:
                    reason = WkStrHelper.GetSafeStr(10180138);
                    break;
                case SeasonReason.ExperienceProtectionStar:
                    reason = WkStrHelper.GetSafeStr(10180139);
                    break;
            }
            _txtStarReason.text = reason;
            // Any reason not handled above leaves the text empty, which hides the reason skeleton.
            _skeletonReason.gameObject.SetActive(!string.IsNullOrEmpty(reason));
            // Uses currentSpine, so InitLevelPart must have run first.
            _skeletonReason.AnimationState.SetAnimation(0, $"show{currentSpine}", false);
            _txtStarReason.gameObject.GetComponent<Animation>().Play();
            if (gameResultInfo != null)
            {
                // The audio cue depends only on whether the player won.
                string cueName = gameResultInfo.isMyWin ? "action_result" : "role_skill_12_1";
                IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(cueName);
            }
        }

        private void RefreshStarPart()
        {
            // The sign of the score change picks the direction. A change of zero starts no
            // animation.
            float _sub = seasonStarResult.AfterSeasonsScore - seasonStarResult.BeforeSeasonsScore;
            float _score = GetCurrentScoreByData(seasonStarResult.BeforeSeasonRankLevel, seasonStarResult.BeforeSeasonsScore);
            float _score2 = GetCurrentScoreByData(seasonStarResult.AfterSeasonRankLevel, seasonStarResult.AfterSeasonsScore);
            if (_sub > 0)
            {
                 // The chain starts at the pre-game level and steps up from there.
                 AddScore(_sub, _score, seasonStarResult.BeforeSeasonRankLevel);
            }
            else if (_sub < 0)
            {
                SubScore(Math.Abs(_sub), _score, seasonStarResult.BeforeSeasonRankLevel);
            }
        }

        

        /// <summary>
        /// 获取当前等级最大分数
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        private float GetMaxScoreByLevel(int level)
        {
            return IxsaRa.Singleton<SaiJiMod>.Inst.GetSeasonStarMaxScoreByLevel(level);
        }

        /// <summary>
        /// 获取本局之前等级进度条进度
        /// </summary>
        /// <param name="level"></param>
        /// <param name="score"></param>
        /// <returns></returns>
        private float GetCurrentScoreByData(int level, long score)
        {
            return IxsaRa.Singleton<SaiJiMod>.Inst.GetSeasonStarCurrentScoreByData(level, score);
        }

        /// <summary>
        /// 增加分数
        /// </summary>
        /// <param name="addScore"></param>
        /// <param name="startScore"></param>
        /// <param name="level"></param>
        public void AddScore(float addScore, float startScore, int level)
        {
            // At the top level the bar is hidden, so adding ends here.
            if (level == maxLevel)
            {
                return;
            }
            float endScore = 0;
            if (addScore >= 0)
            {
                float maxValue = GetMaxScoreByLevel(level);
                if (startScore + addScore >= maxValue)
                {
                    // Uses up what is needed to fill this level and carries the rest. With a
                    // maximum of 1000, a start of 600 and 700 added, 300 carries over and the bar
                    // runs from 0.6 to 1.
                    addScore -= maxValue - startScore;
                    coroutine = UIManager.instance.StartCoroutine(AnimateAddScoreBar(addScore, startScore / maxValue, 1, level));
                }
                else
                {
                    addScore = 0;
                    // The final position comes from AfterSeasonsScore, not from startScore +
                    // addScore, so the bar stops at the post-game value.
                    endScore = GetCurrentScoreByData(level, seasonStarResult.AfterSeasonsScore);
                    coroutine = UIManager.instance.StartCoroutine(AnimateAddScoreBar(addScore, startScore / maxValue, endScore/ maxValue, level));
                }
            }
        }

        /// <summary>
        /// 增加星星
        /// </summary>
        /// <param name="addScore"></param>
        /// <param name="startValue"></param>
        /// <param name="endValue"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        private IEnumerator AnimateAddScoreBar(float addScore, float startValue, float endValue, int level)
        {
            float currentValue = startValue;
            while (currentValue < endValue)
            {
                // Advances by frame time, so filling a whole bar takes about one second. Clamped
                // at 1.
                currentValue = Math.Min(currentValue + Time.deltaTime, 1);
                _sliderStarScore.value = currentValue;
                _txtValue.text = currentValue.ToString("P1");
                yield return null;
            }
            // Snaps to the exact end value because the loop can overshoot by one frame's step.
            _sliderStarScore.value = endValue;
            _txtValue.text = endValue.ToString("P1");
            // Only AddScore's full-bar branch passes exactly 1. There the level rises, the title
            // and spine update, and the carried score continues from an empty bar.
            if (endValue == 1)
            {
                level ++;
                _txtStarCount.text = "x " + level;
                RefreshLevelPart(level);
                AddScore(addScore, 0, level);
            }
        }
        
        /// <summary>
        /// 减少分数
        /// </summary>
        /// <param name="subScore"></param>
        /// <param name="startScore"></param>
        public void SubScore(float subScore, float startScore, int level)
        {
            // At the top level the bar is hidden, so the chain first drops a level and then starts
            // from that level's full bar.
            if (level == maxLevel)
            {
                level--;
                _txtStarCount.text = "x " + level;
                RefreshLevelPart(level);
                SubScore(subScore, GetMaxScoreByLevel(level), level);
            }
            else
            {
                float endScore = 0;
                if (subScore >= 0)
                {
                    float maxValue = GetMaxScoreByLevel(level);
                    // Empties this level and carries the remaining loss. With a maximum of 1000, a
                    // start of 300 and 500 lost, 200 carries over. The bar runs from 0.3 to 0,
                    // then the next level down starts full and stops at its post-game fraction.
                    if (subScore - startScore >= 0)
                    {
                        subScore -= startScore;
                        coroutine = UIManager.instance.StartCoroutine(AnimateSubScoreBar(subScore, startScore / maxValue, 0, level));
                    }
                    else
                    {
                        // The loss fits within this level, so the bar stops at the post-game
                        // fraction.
                        subScore = 0;
                        endScore = GetCurrentScoreByData(level, seasonStarResult.AfterSeasonsScore);
                        coroutine = UIManager.instance.StartCoroutine(AnimateSubScoreBar(subScore, startScore / maxValue, endScore/ maxValue, level));
                    }
                }
            }
        }
        
        /// <summary>
        /// 减少星星
        /// </summary>
        /// <param name="subScore"></param>
        /// <param name="startValue"></param>
        /// <param name="endValue"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        private IEnumerator AnimateSubScoreBar(float subScore, float startValue, float endValue, int level)
        {
            float currentValue = startValue;
            while (currentValue > endValue)
            {
                // Falls by frame time, about one second for a whole bar. Clamped at 0.
                currentValue = Math.Max(currentValue - Time.deltaTime, 0);
                _sliderStarScore.value = currentValue;
                _txtValue.text = currentValue.ToString("P1");
                yield return null;
            }
            _sliderStarScore.value = endValue;
            _txtValue.text = endValue.ToString("P1");
            // The level drops only while loss remains after emptying. A loss exactly equal to the
            // bar's contents stops at an empty bar on the same level.
            if (subScore > 0)
            {
                level --;
                _txtStarCount.text = "x " + level;
                RefreshLevelPart(level);
                SubScore(subScore, GetMaxScoreByLevel(level), level);
            }
        }

        #endregion

        #region 记录部分

        private void InitRecordPart()
        {
            recordPartGo.SetActive(true);
            // The result label is chosen by isMyWin.
            _txtResult.text = gameResultInfo.isMyWin ? "本局胜利" : "本局失败";
            int backupScore = gameResultInfo.SeasonInfo.AfterSeasonsScore - gameResultInfo.SeasonInfo.BeforeSeasonsScore;
            // Positive and zero totals get a plus sign. For example, 1200 before and 1350 after
            // shows "+150", and a drop of 50 shows "-50".
            string totalStr = backupScore >= 0 ? "+" + backupScore : backupScore.ToString();
            _txtTotalScore.text = totalStr;
        }

        private string GetScoreText(int scroe)
        {
            // Treats the score as thousandths. For example, 275 becomes 0.275 and shows as 27.5
            // with a percent sign.
            float x = scroe / 1000f;
            return x.ToString("P1");
        }

        #endregion

        #region 大按钮

        private void SetBotBtnsInfo()
        {
            ShareParam shareParam = new ShareParam()
            {
                shareType = eShareType.StarUp,
            };
            shareBotInfo.SetShareBtnsInfo(shareParam);
        }

        private void InitRewardPart()
        {
            // The "up" marker and the reward section appear only when the season result carries
            // items.
            _txtUp.SetActive(!seasonStarResult.Item.IsNullOrEmpty());
            rewardPartGo.SetActive(!seasonStarResult.Item.IsNullOrEmpty());
            if (!seasonStarResult.Item.IsNullOrEmpty())
            {
                var item = seasonStarResult.Item;
                for (int i = 0; i < item.Count; i++)
                {
                    // Clones only when the pool is shorter than needed. With three rewards and one
                    // pooled item, two are cloned and the first is reused.
                    if (itemList.Count < i + 1)
                    {
                        var go = UnityEngine.Object.Instantiate(_rewardItemTrans, _rewardParent);
                        var _item = go.GetComponent<GoodsItem>();
                        itemList.Add(_item);
                    }

                    var goodsItem = itemList[i];
                    goodsItem.SetActive(true);
                    var _tempItem = new TempItem();
                    _tempItem.itemName = seasonStarResult.Item[i].ItemName;
                    _tempItem.itemNumStr = seasonStarResult.Item[i].ItemNum;
                    _tempItem.iconUrl = seasonStarResult.Item[i].ItemIcon;
                    goodsItem.SetTempItemData(_tempItem);
                }
            }
        }

        #endregion

        private void OnResetBtnClick(int a, object b)
        {
            // Convert.ToInt16 throws when the value does not fit in a short.
            int status = Convert.ToInt16(b);
            if (status == 1)
            {
                // Each status from 1 to 10 swaps in preset before and after values. Status 1 goes
                // from level 0 with score 0 to level 2 with score 1500, and each even status
                // reverses the odd one before it. These presets use NotSeasonalRankRules, which
                // leaves the reason text empty. Any other status replays the current values.
                seasonStarResult= new SeasonInfo()
                {
                    SeasonReason = SeasonReason.NotSeasonalRankRules,
                    BeforeSeasonsScore = 0,
                    BeforeSeasonRankLevel = 0,
                    AfterSeasonsScore = 1500,
                    AfterSeasonRankLevel = 2,
                };
            }
            else if (status == 2)
            {
                seasonStarResult= new SeasonInfo()
                {
                    SeasonReason = SeasonReason.NotSeasonalRankRules,
                    BeforeSeasonsScore = 1500,
                    BeforeSeasonRankLevel = 2,
                    AfterSeasonsScore = 0,
                    AfterSeasonRankLevel = 0,
                };
            }
            else if (status == 9)
            {
                seasonStarResult= new SeasonInfo()
                {
                    SeasonReason = SeasonReason.NotSeasonalRankRules,
                    BeforeSeasonsScore = 997500,
                    BeforeSeasonRankLevel = 998,
                    AfterSeasonsScore = 1000001,
                    AfterSeasonRankLevel = 1001,
                };
            }
            else  if (status == 10)
            {
                seasonStarResult= new SeasonInfo()
                {
                    SeasonReason = SeasonReason.NotSeasonalRankRules,
                    BeforeSeasonsScore = 1000001,
                    BeforeSeasonRankLevel = 1001,
                    AfterSeasonsScore = 997500,
                    AfterSeasonRankLevel = 998,
                };
            }else if (status == 3)
            {
                seasonStarResult= new SeasonInfo()
                {
                    SeasonReason = SeasonReason.NotSeasonalRankRules,
                    BeforeSeasonsScore = 498500,
                    BeforeSeasonRankLevel = 499,
                    AfterSeasonsScore = 501500,
                    AfterSeasonRankLevel = 502,
                };
            } else if(status == 4)
            {
                seasonStarResult= new SeasonInfo()
                {
                    SeasonReason = SeasonReason.NotSeasonalRankRules,
                    BeforeSeasonsScore = 501500,
                    BeforeSeasonRankLevel = 502,
                    AfterSeasonsScore = 498500,
                    AfterSeasonRankLevel = 499,
                };
            }
            else if (status == 5)
            {
                seasonStarResult= new SeasonInfo()
                {
                    SeasonReason = SeasonReason.NotSeasonalRankRules,
                    BeforeSeasonsScore = 398500,
                    BeforeSeasonRankLevel = 399,
                    AfterSeasonsScore = 401500,
                    AfterSeasonRankLevel = 402,
                };
            } 
            else if(status == 6)
            {
                seasonStarResult= new SeasonInfo()
                {
                    SeasonReason = SeasonReason.NotSeasonalRankRules,
                    BeforeSeasonsScore = 401500,
                    BeforeSeasonRankLevel = 402,
                    AfterSeasonsScore = 398500,
                    AfterSeasonRankLevel = 399,
                };
            }
            else if (status == 7)
            {
                seasonStarResult= new SeasonInfo()
                {
                    SeasonReason = SeasonReason.NotSeasonalRankRules,
                    BeforeSeasonsScore = 978001,
                    BeforeSeasonRankLevel = 979,
                    AfterSeasonsScore = 981001,
                    AfterSeasonRankLevel = 982,
                };
            }
            else if (status == 8)
            {
                seasonStarResult= new SeasonInfo()
                {
                    SeasonReason = SeasonReason.NotSeasonalRankRules,
                    BeforeSeasonsScore = 981001,
                    BeforeSeasonRankLevel = 982,
                    AfterSeasonsScore = 978001,
                    AfterSeasonRankLevel = 979,
                };
            }
            
            // Re-reads the config rows and replays the whole sequence without reloading the spine,
            // so the spine must already be loaded.
            beforeData = ConfTableRankStar.Get(seasonStarResult.BeforeSeasonRankLevel + 1);
            afterData = ConfTableRankStar.Get(seasonStarResult.AfterSeasonRankLevel + 1);
            InitLevelPart();
            InitStarPart();
            RefreshStarPart();
        }

        private void OnAnimBtnClick(int a, object b)
        {
            // Replays only the bar animation from the stored values. The level title and spine are
            // not reset first.
            RefreshStarPart();
        }

        public void DealShare()
        {
            // Hides the record part, then captures panelShare through WKShareMod using UIManager's
            // coroutine runner.
            recordPartGo.SetActive(false);
            UIManager.instance.StartCoroutine(IxsaRa.Singleton<WKShareMod>.Inst.CaptureRegion(panelShare,  ScreenShotCallBack));
        }

        /// <summary>
        /// 截图回调
        /// </summary>
        /// <param name="texture"></param>
        private void ScreenShotCallBack(Texture2D texture, string pngPath)
        {
            // The PNG path is not used. The dialog closes and the captured texture goes to the
            // share dialog.
            Close();
            ShareStarUp(texture);
        }

        private void ShareStarUp(Texture2D texture)
        {
            ShareParam shareParam = new ShareParam()
            {
                shareType = eShareType.StarUp,
                texture = texture
            };
            DlgWKShare._ins.Open(null, null, shareParam);
        }
    }
}
