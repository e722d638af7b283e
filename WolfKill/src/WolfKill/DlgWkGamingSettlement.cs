/*
 * Shows the end-of-game settlement screen from the GameResultInfo passed to Open: a title banner,
 * one card per seat split across two columns, and, for a seated local player, an animated rank
 * score bar. OnShow draws these in that order, then subscribes to speak-state, continue and
 * voice-volume events; OnHide removes those subscriptions. Cards are kept in itemDic by seat id so
 * the speak and volume handlers can reach them later. The score bar runs as a chain of coroutines
 * in which each filled rank starts the next one through AddScore. The continue and return buttons
 * lead back to the room or into the match flow on SaishiMod.
 */
using DG.Tweening;
using Google.Protobuf;
using System;
using System.Collections;
using System.Collections.Generic;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;

namespace WolfKill
{
    public class DlgWkGamingSettlement : DlgBase
    {
        /// <summary>
        /// Single shared instance, so every field below is reused each time the dialog opens.
        /// </summary>
        public static DlgWkGamingSettlement _ins = new DlgWkGamingSettlement();

        private UIImage imgTitle;

        private Transform list_left;

        private Transform list_right;

        /// <summary>
        /// Hidden template card that RefreshRoleInfo clones once for each seat it lays out.
        /// </summary>
        public GameObject player_item;

        private GameObject speakImg;

        private GameObject wave;

        private GameObject speakBtn;

        private UIText txtCurExp;

        private UIText txtRank;

        private UIText txtTotalScore;

        private GameObject panelScore;

        private UIText txtTips;

        private UIImage slider_img;

        private GameObject scoreRoot;

        private UIText double_txt;

        private UIText reason_txt;

        private GameObject scoreDes;

        private GameObject bgWin;

        private GameObject bgInvalid;

        private UIImage imgRank;

        private GmTimer m_Timer;

        /// <summary>
        /// Set by CheckAndPlayFeedbackAnim and nulled by its own callback, so ClearTimer only
        /// removes it if it has not fired yet.
        /// </summary>
        private GmTimer m_FeedbackTimer;

        private GameResultInfo gameResultInfo;

        /// <summary>
        /// Local microphone toggle flipped by the speak button; it starts false.
        /// </summary>
        private bool isSpeakING;

        /// <summary>
        /// Points the bar advances per frame in AnimateAddScoreBar, computed once in RefreshScore.
        /// </summary>
        private float speed;

        /// <summary>
        /// Latest coroutine in the score chain; each rank-up replaces it through AddScore, so
        /// OnDestroy stops only the one currently running.
        /// </summary>
        private Coroutine coroutine;

        /// <summary>
        /// Rank config row for the level held before this game; it supplies the bar's starting
        /// state.
        /// </summary>
        private ConfTableRankBase beforeData;

        /// <summary>
        /// Card views keyed by seat id, filled in RefreshRoleInfo and read by
        /// OnPlayerSpeakStateChange, AgoraVolume and the speak button.
        /// </summary>
        private Dictionary<int, GamePlayerUIData> itemDic;
        /// <summary>
        /// String ids for score reasons; SetTipInfo reads entry scoreReason - 1, so reason 1 maps
        /// to the first id and reason 6 to the last.
        /// </summary>
        private List<int> reasonTxtList;

        public DlgWkGamingSettlement()
        {
            // A capacity of 12 matches the largest board RefreshRoleInfo lays out.
            itemDic = new Dictionary<int, GamePlayerUIData>(12);
            reasonTxtList = new List<int> {
                10180014,
                10180015,
                10180016,
                10180017,
                10180039,
                10180040,
            };
        }

        private void ShowImgTitle()
        {
            // Only -1, -3 and -4 switch to the invalid background; any other value, including
            // other negatives, still shows the winner banner.
            int invalidType = gameResultInfo.invalidType;
            if (invalidType == -1 ||
                invalidType == -3 ||
                invalidType == -4)
            {
                bgWin.SetActive(false);
                bgInvalid.SetActive(true);
            }
            else
            {
                bgWin.SetActive(true); 
                bgInvalid.SetActive(false);
                string imgName;
                // Camp 1 picks the good-side banner, 3 the wolf banner and 4 the third-party
                // banner; any other camp falls back to the good-side banner.
                switch (gameResultInfo.victoryCamp)
                {
                    case 1:
                        imgName = "win_goodpeople";
                        break;
                    case 3:
                        imgName = "win_wolf";
                        break;
                    case 4:
                        imgName = "win_disanfang";
                        break;
                    default: //未知胜利
                        imgName = "win_goodpeople";
                        break;
                }
                imgTitle.SetSprite(imgName);
            }
        }

        private void RefreshRoleInfo()
        {
            // leftCount is how many cards go in the left column, and the rest go right: 4 roles
            // split 2 and 2, 5 or 6 roles put 3 on the left and the remainder on the right, and
            // more than 6 put 6 on the left with tighter vertical spacing.
            int leftCount = 3;
            int allRoleCount = gameResultInfo.roleInfos.Count;
            if (allRoleCount == 4)
            {
                leftCount = 2;
                list_left.GetComponent<GridLayoutGroup>().spacing = new Vector2(634f, 44f);
                list_right.GetComponent<GridLayoutGroup>().spacing = new Vector2(634f, 44f);
            }
            else if (allRoleCount <= 6)
            {
                leftCount = 3;
                list_left.GetComponent<GridLayoutGroup>().spacing = new Vector2(634f, 44f);
                list_right.GetComponent<GridLayoutGroup>().spacing = new Vector2(634f, 44f);
            }
            else
            {
                // Above six roles, new GameResultRoleInfo entries are appended to the shared
                // result list until it holds 12. That list is the same one OnSettlementContinue
                // and AgoraVolume later walk.
                int maxNum = 12 - allRoleCount;
                for (int i = 0; i < maxNum; i++)
                {
                    GameResultRoleInfo info = new GameResultRoleInfo();
                    gameResultInfo.roleInfos.Add(info);
                }
                leftCount = 6;
                list_left.GetComponent<GridLayoutGroup>().spacing = new Vector2(634f, 18f);
                list_right.GetComponent<GridLayoutGroup>().spacing = new Vector2(634f, 18f);
            }
            // Old cards are removed before cloning, so reopening does not stack extra rows.
            Utils.ClearChild(list_left);
            Utils.ClearChild(list_right);
            for (int i = 0; i < leftCount; i++)
            {
                GameObject item = GameObject.Instantiate(player_item, list_left);
                item.SetActive(true);
                GamePlayerUIData itemData = item.GetComponent<GamePlayerUIData>();
                RefreshUI(itemData, gameResultInfo.roleInfos[i], true);

                int seatId = gameResultInfo.roleInfos[i].SeatId;
                // TryAdd keeps the first card for a seat id; a repeated seat is only logged.
                bool flag = itemDic.TryAdd(seatId, itemData);
                if (flag == false)
                {
                    Debugger.LogError("RefreshInfo==== same key=" + i);
                }
            }
            for (int i = leftCount; i < allRoleCount; i++)
            {
                GameObject item = GameObject.Instantiate(player_item, list_right);
                item.SetActive(true);
                GamePlayerUIData itemData = item.GetComponent<GamePlayerUIData>();
                RefreshUI(itemData, gameResultInfo.roleInfos[i], false);

                int seatId = gameResultInfo.roleInfos[i].SeatId;
                bool flag = itemDic.TryAdd(seatId, itemData);
                if (flag == false)
                {
                    Debugger.LogError("RefreshInfo==== same key=" + i);
                }
            }
        }

        private void RefreshUI(GamePlayerUIData _item, GameResultRoleInfo _msg, bool isLeft)
        {
            // Only entries with a positive uid are filled as players; any other entry gets a
            // locked card.
            if (_msg.PlayerUid > 0)
            {
                TablePlayer player = TablePlayerMod.Inst.GetPlayer(_msg.PlayerUid);
                if (player == null)
                {
                    // An unknown player leaves the card unfilled and skips everything below,
                    // including the shared speak button update.
                    Debugger.LogError("player  == null  uid :{0}", _msg.PlayerUid);
                    return;
                }

                _item.SetIcon_settlement(player.HeadIcon);
                var wolfKillRoleData_Base = ConfTableRoleBase.Get(_msg.RoleId);
                // The identity icon offset is mirrored: -41.7 in the left column and +41.7 in the
                // right.
                _item.SetIdentity(wolfKillRoleData_Base.roleIcon, isLeft ? -41.7f : 41.7f);
                bool isWin = _msg.Camp == gameResultInfo.victoryCamp;
                // Only invalidType -1 suppresses the win and MVP marks here, while ShowImgTitle
                // and RefreshScoreInfo react to a wider set of values.
                bool isValid = gameResultInfo.invalidType != -1;
                _item.SetWin(isWin && isValid);
                _item.SetMvp(_msg.IsMvp && isValid);
                _item.SetImgCj(gameResultInfo.showAchievementId, _msg.PlayerUid);
                _item.SetSeatIndex("seatIndex_" + _msg.SeatId.ToString());
                _item.InitSoundItem(_msg.PlayerUid);
                _item.SetSeatIDAndUID(_msg.SeatId, _msg.PlayerUid);
                _item.SetHeadFrame(_msg.headFrame);
                SeatInfo sInfo = RoomMod.Inst.GetSeatInfoByUid(_msg.PlayerUid);
                if (sInfo != null)
                { 
                    _item.SetGrainAnimation(sInfo.GrainUrl);
                }

                // speakBtn is one shared object, shown unless the local user is absent or in the
                // audience.
                bool bShowApply = TablePlayerMod.Inst.GetSelf() == null || TablePlayerMod.Inst.GetSelf().IsAudience(); //观众不显示麦位申请
                speakBtn.SetActive(!bShowApply);
                //死亡原因
                string str = "";
                // A living player gets a fixed label, a vote death uses string 10170002, a skill
                // death uses that skill's configured reason string, and any other death leaves the
                // text empty.
                if (_msg.IsAlive)
                {
                    str = "存活";
                }
                else
                {
                    if (_msg.Reason == PBDeathReasonEnum.Vote)
                    {
                        str = WkStrHelper.GetSafeStr(10170002);
                    }
                    else if (_msg.skillId > 0)
                    {
                        var roleSkillConf = ConfTableRoleSkill.Get(_msg.skillId);
                        str = WkStrHelper.GetSafeStr(roleSkillConf.finalDeathReasonStr);
                    }
                }
                // Winners' text is tinted white and everyone else's grey.
                var color = Utils.GetEelementColor(str, isWin ? "#FFFFFF" : "#ABABAB");
                _item.SetDataSettlement(isLeft, player.PlayerName, color, isWin);
            }
            else
            {
                _item.SetLock();
            }
        }

        private void RefreshScoreInfo()
        {
            // Any negative invalidType hides the score panel and shows the tip; OnShow sets the
            // tip's text after this call.
            bool invalid = gameResultInfo.invalidType < 0;
            panelScore.SetActive(!invalid);
            if (invalid)
            {
                txtTips.gameObject.SetActive(true);
                return;
            }

            TablePlayer selfPlayer = TablePlayerMod.Inst.GetSelf();
            // The score block appears only for a seated local player; audience members, or a
            // missing self, see it hidden.
            if (selfPlayer != null && !selfPlayer.IsAudience())
            {
                scoreRoot.SetActive(true);
                RefreshScore(gameResultInfo);
            }
            else
            {
                scoreRoot.SetActive(false);
            }
        }

        #region 积分更改逻辑

        private void RefreshScore(GameResultInfo info)
        {
            // beforeData must be set first, because SetInitInfo and the starting score both read
            // it.
            beforeData = ConfTableRankBase.Get(gameResultInfo.lastRatingLevel);
            SetInitInfo();


            // Gain for this game; a zero or negative change starts no animation, so the bar stays
            // at its starting value.
            float addScore = gameResultInfo.currentScore - gameResultInfo.LastScore;
            //速度计算
            speed = Mathf.Ceil(addScore * Time.deltaTime / 2);
            // Converts the stored total into progress within the starting rank, the same value
            // SetInitInfo displays.
            float startScore = WkDuanweiMod.Inst.GetDuanweiCurrentScoreByData(beforeData.sn, gameResultInfo.LastScore);
            if (addScore > 0)
            {
                AddScore(addScore, startScore, gameResultInfo.lastRatingLevel);
            }

            SetTotalScore(info);
            SetTipInfo(info);

        }

        private void SetInitInfo()
        {
            var curScore = WkDuanweiMod.Inst.GetDuanweiCurrentScoreByData(beforeData.sn, gameResultInfo.LastScore);
            var maxScore = WkDuanweiMod.Inst.GetDuanweiMaxScoreByLevel(beforeData.sn);
            SetCurScore(curScore, maxScore, beforeData.max);
            txtRank.text = beforeData.rating;
            SetImgRank(beforeData.levelicon);
        }

        /// <summary>
        /// 状态转化，转化等级+转化经验+转化积分
        /// </summary>
        /// <param name="addScore">增加的积分</param>
        /// <param name="startScore">当前的分子</param>
        /// <param name="level">当前段位</param>
        public void AddScore(float addScore, float startScore, int level)
        {
            float endScore = 0;
            if (addScore >= 0)
            {
                var maxScore = WkDuanweiMod.Inst.GetDuanweiMaxScoreByLevel(level);
                // When the gain reaches the rank's cap, the bar fills to the cap and the leftover
                // carries over. Example: start 80, cap 100, gain 50 leaves 30; the bar animates
                // from 80 to 100, then AnimateAddScoreBar moves up one rank and calls AddScore(30,
                // 0, level + 1).
                if ((startScore + addScore) >= maxScore)
                {
                    addScore = addScore - (maxScore - startScore);
                    coroutine = UIManager.instance.StartCoroutine(AnimateAddScoreBar(addScore, startScore, maxScore, maxScore, level));
                }
                else
                {
                    // On the final rank, the target comes from currentScore rather than start plus
                    // gain, and addScore is zeroed so nothing further carries over.
                    addScore = 0;
                    endScore = WkDuanweiMod.Inst.GetDuanweiCurrentScoreByData(level, gameResultInfo.currentScore);
                    coroutine = UIManager.instance.StartCoroutine(AnimateAddScoreBar(addScore, startScore, endScore, maxScore, level));
                }
            }

        }

        /// <summary>
        /// 数值变化
        /// </summary>
        /// <param name="addScore">剩余的增加数值</param>
        /// <param name="startScore">开始时的数值</param>
        /// <param name="endScore">更新后的数值</param> 
        /// <param name="maxScore">一共需要增加的数值</param>
        /// <param name="level">段位的数字</param>
        /// <returns></returns>
        private IEnumerator AnimateAddScoreBar(float addScore, float startScore, float endScore, float maxScore, int level)
        {
            var currentData = ConfTableRankBase.Get(level);
            var currentScore = startScore;
            // Advances one speed step per frame, clamped so it never passes endScore; the loop
            // ends only while speed is positive.
            while (currentScore < endScore)
            {
                currentScore = Math.Min(currentScore + speed, endScore);
                SetCurScore(currentScore, maxScore, currentData.max);
                yield return null;
            }
            //最终设置一次积分
            SetCurScore(endScore, maxScore, currentData.max);
            //满级时跳出
            if (endScore == maxScore)
            {
                currentData = ConfTableRankBase.Get(++level);
                txtRank.text = currentData.rating;
                //切换段位图标
                SetImgRank(currentData.levelicon);
                AddScore(addScore, 0, level);
            }
        }

        /// <summary>
        /// 更新当前积分
        /// </summary>
        /// <param name="curScore">当前积分</param>
        /// <param name="maxScore">最大积分</param>
        private void SetCurScore(float curScore, float maxScore, int max)
        {
            // A positive max field on the rank config marks the top rank, which shows a full bar
            // labelled MAX. Otherwise the bar shows current over cap; for example, 40 of 100 gives
            // the text 40/100 and a fill of 0.4.
            if (max > 0)
            {
                txtCurExp.text = "MAX";
                slider_img.fillAmount = 1;
            }
            else
            {
                txtCurExp.text = $"{curScore}/{maxScore}";
                slider_img.fillAmount = (curScore * 1f) / maxScore;
            }
        }

        private void SetImgRank(string iconName)
        {
            // An empty icon name hides the rank image instead of showing a blank sprite.
            if (!string.IsNullOrEmpty(iconName))
            {
                imgRank.gameObject.SetActive(true);
                imgRank.SetSprite(iconName);
                imgRank.SetNativeSize();
            }
            else
            {
                imgRank.gameObject.SetActive(false);
            }
        }

        private void SetTotalScore(GameResultInfo info)
        {
            // Non-negative totals get an explicit plus sign: 12 shows +12, 0 shows +0 and -5 shows
            // -5.
            string sTotalScore = info.TotalScore >= 0 ? "+" + info.TotalScore.ToString() : info.TotalScore.ToString();
            txtTotalScore.text = "本局积分" + sTotalScore;
        }

        private void SetTipInfo(GameResultInfo info)
        {
            double_txt.gameObject.SetActive(info.hasScoreDoubleBuff);
            reason_txt.gameObject.SetActive(info.scoreReason > 0);
            // The bounds check guards the list index. A reason above the list size still shows
            // reason_txt but leaves its text as it was.
            if (info.scoreReason > 0 && info.scoreReason <= reasonTxtList.Count)
            {
                reason_txt.text = WkStrHelper.GetSafeStr(reasonTxtList[info.scoreReason - 1]);
            }
            // The description block shows when either the reason or the double-score note is
            // visible.
            scoreDes.SetActive(info.scoreReason > 0 || info.hasScoreDoubleBuff);
        }
        #endregion

        private void OnSettlementContinue()
        {
            // Rebuilds the room's uid-to-(seat, role) record from this result, skipping entries
            // whose seat is 0.
            RoomMod.Inst.settleInfoDic.Clear();
            foreach (var roleInfo in gameResultInfo.roleInfos)
            {
                if (roleInfo.SeatId != 0)
                {
                    RoomMod.Inst.settleInfoDic.Add(roleInfo.PlayerUid, new Tuple<int, int>(roleInfo.SeatId, roleInfo.RoleId));
                }
            }

            // 恢复自己申请和说话
            WolfKillAgoraMod.Inst.SelfCanOpenMic = false;
            // In match flow, remote audio is muted and the voice channel left before routing by
            // match config; otherwise the game returns to the room state.
            if (RoomMod.Inst.IsMatching())
            {
                AgoraManager.inst.MuteAllRemoteAudioStreams(true);
                AgoraManager.inst.LeaveChannel();
                Continue_Saishi();
            }
            else
            {
                GameState.EnterState(EWKStates.ROOM);
            }
        }

        /// <summary>
        /// 继续通过赛事配置进入下一局
        /// </summary>
        private void Continue_Saishi()
        {
            var saishiMod = SaishiMod.Inst;
            var matchId = RoomMod.Inst.GetChampionMatchId();
            var matchTypeId = RoomMod.Inst.GetChampionMatchTypeId();
            // Stores the room's match ids and the enterSaishi flag on SaishiMod, then routes by
            // match type: JBS, HHSY, or any other type to the LangWangShi route.
            saishiMod.enterSaishi = true;
            SaishiMod.Inst.kMatchId = matchId;
            SaishiMod.Inst.kMatchTypeId = matchTypeId;

            if (matchTypeId == saishiMod.kMatchType_JBS)
            {
                BackToJinBiaoSai();
            }
            else if (matchTypeId == saishiMod.kMatchType_HHSY)
            {
                BackToHaoHuaShengYan();
            }
            else
            {
                BackToLangWangShi();
            }
        }

        private void BackToJinBiaoSai()
        {
            SaishiMod.Inst.kCurModeId = SaishiMod.MatchRouteEnum.JinBiaoSaiMain;

            // A loss sets the revive flag and a win sets the reward flag on JinBiaoSaiMod.
            if (!gameResultInfo.isMyWin)
            {
                JinBiaoSaiMod.Inst.needShowRevive = true;
            }
            else
            {
                JinBiaoSaiMod.Inst.needShowReward = true;
            }

            JinBiaoSaiMod.Inst.isPipei = false;
            // If needShowWin is already set, the win dialog opens instead of a state change.
            bool isInpeking = JinBiaoSaiMod.Inst.needShowWin;
            if (isInpeking)
            {
                DlgWkJinBiaoSai_Win._ins.Open(null, null, null);
            }
            else
            {
                GameState.EnterState(EWKStates.SAISHI);
            }
        }

        private void BackToHaoHuaShengYan()
        {
            // The final HaoHuaSY round returns to the room; any other round sets the HaoHuaSYMain
            // route and enters the SAISHI state.
            if (RoomMod.Inst.IsHaoHuaSYFinal())
            {
                GameState.EnterState(EWKStates.ROOM);
            }
            else
            {
                SaishiMod.Inst.kCurModeId = SaishiMod.MatchRouteEnum.HaoHuaSYMain;
                GameState.EnterState(EWKStates.SAISHI);
            }
        }

        private void BackToLangWangShi()
        {
            SaishiMod.Inst.kCurModeId = SaishiMod.MatchRouteEnum.LangWSMain;
            GameState.EnterState(EWKStates.SAISHI);
        }

        private void OnBtnClick_continue(int a, object b)
        {
            Debugger.Log("点了 继续 " + gameResultInfo.currentRatingLevel + "---" + gameResultInfo.lastRatingLevel);
            TablePlayer selfPlayer = TablePlayerMod.Inst.GetSelf();
            bool isOb = selfPlayer == null ? true : selfPlayer.IsAudience();

            // The continue button and the OnSettlementContinue event share this one path.
            OnSettlementContinue();
        }

        private void OnBtnClick_reset(int a, object b)
        {
            // A replay request needs a battle id; without one, a toast is shown and nothing is
            // sent.
            if (string.IsNullOrEmpty(gameResultInfo.battleId))
            {
                CommonUIUtils.ShowToast("功能未开发");
                return;
            }

            BattleReplayMod.Inst.OnRequestBattleRecord(gameResultInfo.battleId);
        }

        private void OnBtnClick_return(int a, object b)
        {
            // Server maintenance shows message 10190025 and stops the game. Otherwise, match flow
            // goes to Continue_Saishi without the channel leave that OnSettlementContinue
            // performs, and any other game returns to the room.
            if (TableBoardMod.Inst.IsServerMaintenance)
            {
                DlgWkMessage._ins.Open(null, null, WkStrHelper.GetSafeStr(10190025));
                WolfKillGame.Instance.StopGame();
            }
            else
            {
                if (RoomMod.Inst.IsMatching())
                {
                    Continue_Saishi();
                    return;
                }

                GameState.EnterState(EWKStates.ROOM);
            }
        }

        private void OnBtnClick_speak(int a, object b)
        {
            // The button is ignored until cards exist and the local player is known.
            if (itemDic.Count <= 0 || TablePlayerMod.Inst.GetSelf() == null)
                return;
            isSpeakING = !isSpeakING;
            wave.gameObject.SetActive(isSpeakING);
            speakImg.gameObject.SetActive(!isSpeakING);
            // The new state is sent to the server and also mirrored in SelfCanOpenMic.
            SendSelfSpeakStatus(isSpeakING);

            WolfKillAgoraMod.Inst.SelfCanOpenMic = isSpeakING;
        }

        private void OnPlayerSpeakStateChange(int uid, int status)
        {
            // Own status is handled by OnBtnClick_speak. For others, seat ids that were never
            // added are skipped.
            if (uid == Selrevio.Const.Store.userData.uid) return;
            int seatId = RoomMod.Inst.GetSeatIdByUid(uid);
            // Status 1 marks the seat as speaking; any other value clears the mark.
            if (itemDic.TryGetValue(seatId, out GamePlayerUIData seatItem) && seatItem != null)
            {
                seatItem.SetSpeak(status == 1);
            }
        }

        void SendSelfSpeakStatus(bool open)
        {
            var statusMsg = new CSVoiceStatus();
            statusMsg.Uid = Selrevio.Const.Store.userData.uid;
            statusMsg.RoomNum = RoomMod.Inst.RoomID.ToString();
            // Status 1 means open and 2 means closed; the message is serialized with protobuf and
            // sent under id 5019.
            statusMsg.Status = open ? 1 : 2;
            WebSocketManager.Inst.Send(5019, statusMsg.ToByteArray());
        }

        private void CheckAndPlayFeedbackAnim()
        {
            // One-shot timer whose callback removes itself and nulls the field, so ClearTimer does
            // not remove it a second time.
            m_FeedbackTimer = TimerManager.Instance.CreateTimer(TimerType.Frame, false, 0.3f, () =>
            {
                TableBoardMod.Inst.CheckSkillFeedbackAndPlay(null);
                TimerManager.Instance.RemoveTimer(m_FeedbackTimer);
                m_FeedbackTimer = null;
            });
        }

        private void OnPlayerClick(int a, object obj)
        {
            // Profiles cannot be opened while in match flow.
            if (RoomMod.Inst.IsMatching())
            {
                return;
            }

            PersonalInfo info = new PersonalInfo();
            // The click payload is the player's uid as a boxed long; any other boxed type makes
            // the cast throw.
            info.seatInfo = IxsaRa.Singleton<RoomMod>.Inst.GetSeatInfoByUid((long)obj);
            RoomMod.Inst.OpenPlayerInfo(info);
        }

        public override void Open(Action closeF, Transform trs, object param)
        {
            // Missing data stops here before the prefab loads, so OnInit and OnShow never run with
            // an empty result.
            if (param == null)
            {
                Debugger.LogError("========结算界面数据为空============");
                return;
            }
            gameResultInfo = (GameResultInfo)param;
            if (gameResultInfo.roleInfos == null || gameResultInfo.roleInfos.Count <= 0)
            {
                Debugger.LogError("结算时， 玩家数据为空");
                return;
            }
            LoadPrefab("DlgWkGamingSettlement", closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            InitUIEvent();
            InitUIObjs();
        }

        void InitUIEvent()
        {
            SetEvent(10, 1, OnBtnClick_reset);
            SetEvent(10, 2, OnBtnClick_speak);
            SetEvent(10, 3, OnBtnClick_continue);
            SetEvent(10, 4, OnBtnClick_return);
            SetEvent(10, 100, OnPlayerClick);
        }

        void InitUIObjs()
        {
            // Each index must match the order of relatedGameObject in the prefab; reordering the
            // prefab binds the wrong objects.
            var _objs = m_Dlg.relatedGameObject;

            imgTitle = _objs[0].GetComponent<UIImage>();
            list_left = _objs[1].transform;
            list_right = _objs[2].transform;
            player_item = _objs[3];
            speakImg = _objs[4];
            wave = _objs[5];
            speakBtn = _objs[6];
            txtCurExp = _objs[7].GetComponent<UIText>();
            txtRank = _objs[8].GetComponent<UIText>();
            slider_img = _objs[9].GetComponent<UIImage>();
            scoreRoot = _objs[10];
            double_txt = _objs[11].GetComponent<UIText>();
            reason_txt = _objs[12].GetComponent<UIText>();
            scoreDes = _objs[13];
            txtTotalScore = _objs[14].GetComponent<UIText>();
            panelScore = _objs[15];
            txtTips = _objs[16].GetComponent<UIText>();
            bgWin = _objs[17];
            bgInvalid = _objs[18];
            imgRank = _objs[19].GetComponent<UIImage>();

            // The template stays hidden, and RefreshRoleInfo activates each clone.
            player_item.SetActive(false);

            txtTips.gameObject.SetActive(false);
            bgInvalid.gameObject.SetActive(false);
        }

        public override void OnShow()
        {
            // Cards are built and itemDic filled before the handlers that read it are subscribed
            // below.
            ShowImgTitle();
            RefreshRoleInfo();
            RefreshScoreInfo();
            RoomMod.Inst.ClearPlayerMarkTag();
            Events.Room.OnPlayerSpeakStateChange += OnPlayerSpeakStateChange;
            Events.TableBoard.OnSettlementContinue += OnSettlementContinue;
            // AgoraVolume runs on every net message with id -1000 until OnHide removes it.
            AMessageProcess.AddMessageListenerNet(-1000, AgoraVolume);
            RoomMod.Inst.CheckShowOfferRewardReceive();
            // The text is set after RefreshScoreInfo, which only toggles the tip's visibility.
            txtTips.SetText(WkStrHelper.GetSafeStr(10180017));

        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);

            // Timers and the handlers subscribed in OnShow are dropped so a hidden dialog stops
            // reacting to room events.
            ClearTimer();
            Events.Room.OnPlayerSpeakStateChange -= OnPlayerSpeakStateChange;
            Events.TableBoard.OnSettlementContinue -= OnSettlementContinue;
            AMessageProcess.DelMessageListenerNet(-1000, AgoraVolume);
        }

        public void ClearTimer()
        {
            if (m_Timer != null)
            {
                TimerManager.Instance.RemoveTimer(m_Timer);
                m_Timer = null;
            }

            if (m_FeedbackTimer != null)
            {
                TimerManager.Instance.RemoveTimer(m_FeedbackTimer);
                m_FeedbackTimer = null;
            }
        }

        public override void OnDestroy()
        {
            ClearTimer();
            itemDic.Clear();
            beforeData = null;
            // The score coroutine runs on UIManager, so it is stopped there to keep it from
            // writing to destroyed UI.
            if (coroutine != null)
            {
                UIManager.instance.StopCoroutine(coroutine);
                coroutine = null;
            }
            base.OnDestroy();
        }

        private void AgoraVolume(NetResponse response)
        {
            List<GameResultRoleInfo> infos = gameResultInfo.roleInfos;
            // Every entry with a nonzero uid updates its card's mic indicator from the voice
            // volume, and the local user is queried with uid 0 rather than their own uid. Each
            // such seat must have a card in itemDic, or the indexer throws.
            for (int i = 0; i < infos.Count; i++)
            {
                int uid = infos[i].PlayerUid;
                int seatid = infos[i].SeatId;
                if (uid != 0)
                {
                    if (uid == Selrevio.Const.Store.userData.uid)
                    {
                        bool flag = AgoraManager.inst.GetVolumeByUid(0);
                        itemDic[infos[i].SeatId].GetComponent<GamePlayerUIData>().CheckAndActiveMic(flag, flag == true ? AgoraManager.inst.GetVolumeValueByUid(0) : 0);
                    }
                    else
                    {
                        bool flag = AgoraManager.inst.GetVolumeByUid(uid);
                        itemDic[infos[i].SeatId].GetComponent<GamePlayerUIData>().CheckAndActiveMic(flag, flag == true ? AgoraManager.inst.GetVolumeValueByUid(uid) : 0);
                    }

                }
            }
        }

    }
}
