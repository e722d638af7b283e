/*
 * Shows the rank result after a game: the score breakdown, any reward items, the rank title with
 * its Spine animation, and a score bar that animates the gain across rank boundaries, plus a
 * screenshot share. Open resolves the before and after rank rows from config, OnInit wires the
 * close event, collects widgets and starts an asynchronous Spine load, and OnShow fills the
 * record, rewards and share buttons. The Spine load callback draws the pre-game state and starts
 * the score animation, where AddScore and the AnimateAddScoreBar coroutine call each other once
 * per level crossed. The coroutine runs on UIManager and is stopped in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;
namespace WolfKill
{
    public class DlgWkDuanweiResult : DlgBase
    {
        public static readonly DlgWkDuanweiResult _ins = new DlgWkDuanweiResult();
        private const string UIName = "DlgWkDuanweiResult";
        /// <summary>
        /// Loads the rank Spine asset; its callback finishes the level and score setup, and
        /// OnDestroy clears it.
        /// </summary>
        private ResLoader loader;
        #region UI
        private DlgWkDuanweiSpine _levelSpine;
        private UIText _txtLevelTitle;
        private GameObject _txtUp;
        private UISlider _sliderStarScore;
        private UIText _txtCurrent;
        private UIText _txtMax;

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

        private WKShare_BotBtns shareBotInfo;


        private GameObject panelShare;
        private GameObject panelDW;
        #endregion

        private GameResultInfo gameResultInfo;
        /// <summary>
        /// Pool of reward item views reused across shows of the single instance; it only grows.
        /// </summary>
        private readonly List<GoodsItem> itemList = new List<GoodsItem>();

        private ConfTableRankBase beforeData;
        private ConfTableRankBase afterData;

        private Coroutine coroutine;
        /// <summary>
        /// rating_level of the Spine animation currently shown, used to build the name of the next
        /// transition clip.
        /// </summary>
        private int currentSpine;
        /// <summary>
        /// Score points the bar advances per frame, set once in RefreshScorePart.
        /// </summary>
        private float speed;
        public override void Open(System.Action closeF, Transform trs, object param)
        {
            // param must be a GameResultInfo; the ranks before and after the game are resolved
            // here so the level, score and animation code can all use them.
            gameResultInfo = param as GameResultInfo;
            beforeData = ConfTableRankBase.Get(gameResultInfo.lastRatingLevel);
            afterData = ConfTableRankBase.Get(gameResultInfo.currentRatingLevel);
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIObjs()
        {
            GameObject[] objs = m_Dlg.relatedGameObject;

            UIItem _levelPart = objs[0].GetComponent<UIItem>();
            // The level and score parts are drawn and the score animation started only when this
            // callback runs, since all of them need _levelSpine.
            loader = ResourceManager.instance.CreateLoader(AssetType.AssetBundle, "DuanweiSpine", "DuanweiSpine", obj =>
            {
                GameObject spine = obj as GameObject; 
                spine.transform.SetParent(_levelPart.relatedGameObject[0].transform);
                spine.transform.localPosition = Vector2.zero;
                spine.transform.localScale = Vector3.one;
                _levelSpine = spine.GetComponent<DlgWkDuanweiSpine>();
                _levelSpine.SetActiveStar(false);
                RefreshSpine();
            }, null);
            
            _txtLevelTitle = _levelPart.relatedGameObject[1].GetComponent<UIText>();
            _txtUp = _levelPart.relatedGameObject[2];

            UIItem _starPart = objs[1].GetComponent<UIItem>();
            _sliderStarScore = _starPart.relatedGameObject[0].GetComponent<UISlider>();
            _txtCurrent = _starPart.relatedGameObject[1].GetComponent<UIText>();
            _txtMax = _starPart.relatedGameObject[2].GetComponent<UIText>();

            // 战绩面板
            UIItem _recordPart = objs[2].GetComponent<UIItem>();
            recordPartGo = objs[2];
            _txtResult = _recordPart.relatedGameObject[0].GetComponent<UIText>();
            _txtBaseScore = _recordPart.relatedGameObject[1].GetComponent<UIText>();
            _txtProtectScore = _recordPart.relatedGameObject[2].GetComponent<UIText>();
            _txtActionScore = _recordPart.relatedGameObject[3].GetComponent<UIText>();
            _txtMutWinScore = _recordPart.relatedGameObject[4].GetComponent<UIText>();
            _txtTotalScore = _recordPart.relatedGameObject[5].GetComponent<UIText>();

            // 奖励面板
            UIItem _rewardPart = objs[3].GetComponent<UIItem>();
            rewardPartGo = objs[3];
            _rewardParent = _rewardPart.relatedGameObject[0].transform;
            _rewardItemTrans = _rewardPart.relatedGameObject[1].transform;
            // The reward template stays hidden; InitRewardPart clones it.
            _rewardItemTrans.gameObject.SetActive(false);

            // 分享底部按钮
            shareBotInfo = objs[4].GetComponent<WKShare_BotBtns>();
            panelShare = objs[5];
            panelDW = objs[6];
        }

        private void InitUIEvent()
        {
            SetEvent((int) FormEvent.E_UPDATE, (int) EUpdate.EUpdate_Close, OnCloseBtnClick);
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
            // The score animation runs on UIManager's coroutine host, not on this dialog, so it is
            // stopped here or it would keep writing to this dialog's widgets.
            if (coroutine != null)
            {
                UIManager.instance.StopCoroutine(coroutine);
                coroutine = null;
            }

            loader.Clear();
            itemList.Clear();
        }

        public override void Clear()
        {
            base.Clear();
        }

        void OnCloseBtnClick(int a, object b)
        {
            Close();
        }

        private void InitView()
        {
            // DealShare shrinks panelDW for the capture, so each show resets it to full size.
            panelDW.transform.localScale = Vector3.one;
            InitRecordPart();
            InitRewardPart();
            SetBotBtnsInfo();
        }

        private void RefreshSpine()
        {
            // Draws the pre-game rank and score first, then animates toward the result.
            InitLevelPart();
            InitScorePart();

            RefreshScorePart();
        }
        
        private void InitLevelPart()
        {
            // 设置段位称号
            SetTitle(beforeData.rating, beforeData.rating_level);
            _levelSpine.PlaySpine($"idle{beforeData.rating_level}", false);
            currentSpine = beforeData.rating_level;
        }

        private void RefreshLevelPart(int level)
        {
            ConfTableRankBase data = ConfTableRankBase.Get(level);
            // 设置段位称号
            SetTitle(data.rating, data.rating_level);
            // Staying on the same rating_level plays the show clip only when the rank rose
            // overall; moving to another plays the up clip from old to new, for example up2_3.
            if (currentSpine == data.rating_level)
            {
                if (gameResultInfo.lastRatingLevel < gameResultInfo.currentRatingLevel)
                {
                    _levelSpine.PlaySpine($"show{currentSpine}", false);
                }
            }
            else
            {
                _levelSpine.PlaySpine($"up{currentSpine}_{data.rating_level}", false);
            }
            currentSpine = data.rating_level;
        }

        private void SetTitle(string title, int ratingLevel)
        {
            _txtLevelTitle.text = title;
            WkDuanweiMod.Inst.SetDuanweiTitle(_txtLevelTitle.transform, ratingLevel);
        }

        private void InitScorePart()
        {
            // The bar starts from the score before the game, shown as current out of the level
            // maximum.
            float current = WkDuanweiMod.Inst.GetDuanweiCurrentScoreByData(beforeData.sn, gameResultInfo.LastScore);
            float max = WkDuanweiMod.Inst.GetDuanweiMaxScoreByLevel(beforeData.sn);
            //设置显示分数
            _sliderStarScore.value = current / max;
            _txtCurrent.text = current.ToString();
            _txtMax.text = max.ToString();
            
            // 段位结果语音
            if (gameResultInfo != null)
            {
                string audioName = gameResultInfo.isMyWin ? "action_result" : "role_skill_12_1";
                WkAudioMod.Inst.CheckAndPlayWkAudio(audioName);
            }
        }

        private void RefreshScorePart()
        {
            float addScore = gameResultInfo.currentScore - gameResultInfo.LastScore;
            // speed uses this frame's deltaTime and is rounded up: a gain of 50 at deltaTime 0.016
            // gives 50 * 0.016 / 2 = 0.4, so 1 point per frame, and any positive gain moves at
            // least 1 point per frame.
            speed = Mathf.Ceil(addScore * Time.deltaTime / 2);
            float oldScore = WkDuanweiMod.Inst.GetDuanweiCurrentScoreByData(beforeData.sn, gameResultInfo.LastScore);
            // A zero or negative change plays no animation; the bar, title and Spine jump to the
            // current score and rank.
            if (addScore > 0)
            {
                // The animation starts at the last rating level and can climb several levels
                // through AddScore and AnimateAddScoreBar calling each other.
                AddScore(addScore, oldScore, gameResultInfo.lastRatingLevel);
            }
            else
            {
                SetTitle(afterData.rating, afterData.rating_level);
                _levelSpine.PlaySpine($"idle{afterData.rating_level}", false);
                currentSpine = afterData.rating_level;
                float current = WkDuanweiMod.Inst.GetDuanweiCurrentScoreByData(afterData.sn, gameResultInfo.currentScore);
                float max = WkDuanweiMod.Inst.GetDuanweiMaxScoreByLevel(afterData.sn);
                _sliderStarScore.value = current / max;
                _txtCurrent.text = current.ToString();
                _txtMax.text = max.ToString();
            }
        }

        public void AddScore(float addScore, float startScore, int level)
        {
            float endScore = 0; 
            if (addScore >= 0)
            {
                float maxScore = WkDuanweiMod.Inst.GetDuanweiMaxScoreByLevel(level);
                // A gain that reaches the level maximum fills the bar and carries the rest: with
                // maximum 100, start 80 and gain 50, the bar runs 80 to 100 and 30 carries to the
                // next level from 0.
                if (startScore + addScore >= maxScore)
                {
                    addScore -= maxScore - startScore;
                    // coroutine is overwritten on each leg, so it holds the leg that is running
                    // when OnDestroy stops it.
                    coroutine = UIManager.instance.StartCoroutine(AnimateAddScoreBar(addScore, startScore, maxScore, maxScore, level));
                }
                else
                {
                    addScore = 0;
                    // The last leg ends at the reported current score within this level, not at
                    // startScore + addScore.
                    endScore = WkDuanweiMod.Inst.GetDuanweiCurrentScoreByData(level, gameResultInfo.currentScore);
                    coroutine = UIManager.instance.StartCoroutine(AnimateAddScoreBar(addScore, startScore, endScore, maxScore, level));
                }
            }
        }

        private IEnumerator AnimateAddScoreBar(float addScore, float startScore, float endScore, float maxScore, int level)
        {
            float currentScore = startScore;
            // Each frame adds speed clamped to endScore; if startScore already reaches endScore
            // the loop is skipped.
            while (currentScore < endScore)
            {
                currentScore = Math.Min(currentScore + speed, endScore);
                _sliderStarScore.value = currentScore / maxScore;
                _txtCurrent.text = currentScore.ToString();
                _txtMax.text = maxScore.ToString();
                yield return null;
            }
            // Writing the end values after the loop keeps the bar exact whether or not the loop
            // ran.
            _sliderStarScore.value = endScore / maxScore;
            _txtCurrent.text = endScore.ToString(); 
            _txtMax.text = maxScore.ToString();
            // Only a leg that ended at the level maximum advances the rank and starts the next leg
            // from 0 with the carried score.
            if (endScore == maxScore)
            {
                RefreshLevelPart(++level);
                AddScore(addScore, 0, level);
            }
        }
        

        private void InitRecordPart()
        {
            recordPartGo.SetActive(true);
            _txtResult.text = gameResultInfo.isMyWin ? "本局胜利" : "本局失败";
            // The total shown is the sum of the four component scores.
            int totalScore = gameResultInfo.actionScore + gameResultInfo.continueWinScore + gameResultInfo.ProtectScore + gameResultInfo.NewActionScore;
            _txtBaseScore.text = gameResultInfo.actionScore.ToString();
            _txtProtectScore.text = gameResultInfo.ProtectScore.ToString();
            _txtActionScore.text = gameResultInfo.NewActionScore.ToString();
            _txtMutWinScore.text = gameResultInfo.continueWinScore.ToString();
            _txtTotalScore.text = totalScore.ToString();
        }

        private void SetBotBtnsInfo()
        {
            ShareParam shareParam = new ShareParam()
            {
                shareType = eShareType.RankLv
            };
            shareBotInfo.SetShareBtnsInfo(shareParam);
        }

        private void InitRewardPart()
        {
            List<TempItem> tempItemList = gameResultInfo.items;
            // With no rewards the whole reward part is hidden and the pool is left as it was.
            rewardPartGo.SetActive(!tempItemList.IsNullOrEmpty());
            if (!tempItemList.IsNullOrEmpty())
            {
                GoodsItem goodsItem;
                for (int i = 0; i < tempItemList.Count; i++)
                {
                    // A view is instantiated from the template only when the pool is shorter than
                    // the reward list; otherwise the existing view at that slot is reused.
                    if (itemList.Count < i + 1)
                    {
                        goodsItem = GameObject.Instantiate(_rewardItemTrans, _rewardParent).GetComponent<GoodsItem>();
                        itemList.Add(goodsItem);
                    }
                    else
                    {
                        goodsItem = itemList[i];
                    }
                    // Clones copy the hidden template, so each one is switched on explicitly.
                    goodsItem.SetActive(true);
                    goodsItem.SetTempItemData(tempItemList[i]);
                }
                // Pooled items past this result's rewards are an earlier result's, so they hide.
                for (int i = tempItemList.Count; i < itemList.Count; i++)
                {
                    itemList[i].SetActive(false);
                }
            }
        }

        public void DealShare()
        {
            // The record part is hidden and panelDW scaled to 0.85 before the capture of
            // panelShare; InitRecordPart and InitView undo both on the next show.
            recordPartGo.SetActive(false);
            panelDW.transform.localScale = Vector3.one * 0.85f;
            UIManager.instance.StartCoroutine(WKShareMod.Inst.CaptureRegion(panelShare, ScreenShotCallBack, false));
        }

        private void ScreenShotCallBack(Texture2D texture, string pngPath)
        {
            // Once the capture returns, this dialog closes and the share dialog opens with the
            // captured texture.
            Close();
            ShareRankLv(texture);
        }

        private void ShareRankLv(Texture2D texture)
        {
            ShareParam shareParam = new ShareParam()
            {
                shareType = eShareType.RankLv,
                texture = texture
            };
            DlgWKShare._ins.Open(null, null, shareParam);
        }
    }
}
