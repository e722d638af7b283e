/*
 * Handles the clicks and UI events of the in-game dialog: confirming a skill or vote target,
 * picking seats in each game stage, the drawer panel, the add-time card, the fake-death floating
 * text, the record panel, gifts and emoji, seat mark tags and the speaking-volume indicators. A
 * seat click enters through OnClickPlayer, which routes on mGameStageInfo.GameStage to a per-stage
 * handler. In single-target mode the handler stores the chosen seat in mGameStageInfo.SeatID. When
 * SkillChooseCount is non-null the skill takes several targets, and the list's Capacity caps how
 * many can be picked. OnConfirmBtnClick later reads that same state, sends the skill or vote
 * request through the singleton modules, and replaces mGameStageInfo. The fake-death animation
 * holds isPlayingSpine and currentTrack until its completion event clears them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Game;
using LitJson;
using Newtonsoft.Json;
using Sirenix.Utilities;
using Spine;
using Spine.Unity;
using Selrevio;
using Selrevio.Rtc;
using UnityEngine;
using UnityEngine.Networking;
using WolfKill.Config;
using AnimationState = Spine.AnimationState;

namespace WolfKill
{
    public partial class DlgWkGaming : DlgBase
    {
        /// <summary>
        /// Validates the pending selection before sending it. If SkillChooseCount exists but is
        /// empty, or single-target mode has seatID below 0, it only shows a skill hint and returns.
        /// That early return leaves mGameStageInfo untouched, so the player can keep choosing and
        /// confirm again.
        /// </summary>
        private void OnConfirmBtnClick(int a, object b)
        {
            if (mGameStageInfo != null)
            {
                var stage = mGameStageInfo.GameStage;
                var seatID = mGameStageInfo.SeatID;
                if (SkillChooseCount != null)
                {
                    // The list check comes first, so the seatID below 0 test applies only when
                    // there is no multi-select list.
                    if (SkillChooseCount.Count <= 0)
                    {
                        if (stage == EGameStage.SKILL)
                        {
                            // Params holds a SkillInfo only in the SKILL stage, which is why each
                            // cast is guarded by a stage check.
                            var info = (SkillMod.SkillInfo)mGameStageInfo.Params;
                            IxsaRa.Singleton<SkillMod>.Inst.CheckShowToastSkillSelectedTargetInvalid(info.SkillID);
                        }

                        return;
                    }
                }
                else if (seatID < 0)
                {
                    if (stage == EGameStage.SKILL)
                    {
                        var info = (SkillMod.SkillInfo)mGameStageInfo.Params;
                        IxsaRa.Singleton<SkillMod>.Inst.UnChooseTargetNoticeTips(info);
                    }

                    return;
                }

                switch (stage)
                {
                    case EGameStage.SKILL:
                        var skillInfo = (SkillMod.SkillInfo)mGameStageInfo.Params;
                        if (skillInfo != null)
                        {
                            var isChooseCanUse = false;
                            var skillSeatIdList = skillInfo.SeatIDs;
                            if (SkillChooseCount != null && SkillChooseCount.Count > 0)
                            {
                                // In multi-select mode every chosen seat must be one of the
                                // skill's seats. For example, with SeatIDs {2,5,7}, a choice of
                                // {2,7} passes and {2,3} fails.
                                isChooseCanUse = SkillChooseCount.All(item => skillSeatIdList.Contains(item));
                            }
                            else
                            {
                                // In single mode the seat must be listed and SkillMod must also
                                // accept it for this skill.
                                isChooseCanUse = skillSeatIdList.Contains(seatID) &&
                                                 IxsaRa.Singleton<SkillMod>.Inst.CheckSkillCanChoose(skillInfo.SkillID, seatID);
                            }

                            if (isChooseCanUse)
                            {
                                var skillId = skillInfo.SkillID;
                                // Passes only when a count-type-2 skill has exactly its configured
                                // number of targets. Every other skill passes this check.
                                if (IsSkillSelectTargetEnoughOnConfirm(skillId, seatID, SkillChooseCount))
                                {
                                    if (SkillChooseCount != null)
                                    {
                                        IxsaRa.Singleton<SkillMod>.Inst.UseSkill(SkillChooseCount, skillId);
                                    }
                                    else
                                    {
                                        IxsaRa.Singleton<SkillMod>.Inst.UseSkill(seatID, skillId);
                                    }

                                    // Stored in both modes. In multi-select mode it holds whatever
                                    // mGameStageInfo.SeatID contains, not the list.
                                    IxsaRa.Singleton<SkillMod>.Inst.RiderSkillTargetSeatId = seatID;
                                    IxsaRa.Singleton<SkillMod>.Inst.InUseRiderSkill = false;

                                    // SetAddTimeBtnShow hides the button while the invite or rider
                                    // flag is set. Clearing the flag first and then re-evaluating
                                    // for the current speaker lets the button come back.
                                    if (IxsaRa.Singleton<SkillMod>.Inst.InUseRoleInviteSkill)
                                    {
                                        IxsaRa.Singleton<SkillMod>.Inst.InUseRoleInviteSkill = false;
                                        SetAddTimeBtnShow(IxsaRa.Singleton<WolfKillAgoraMod>.Inst.NowSpeakSeat);
                                    }

                                    HideAllSkillActionUI();
                                }
                                else
                                {
                                    // Returning here skips the reset at the end of the method, so
                                    // the current picks survive for another try.
                                    IxsaRa.Singleton<SkillMod>.Inst.CheckShowToastSkillSelectedTargetInvalid(skillInfo.SkillID);
                                    return;
                                }
                            }
                            else
                            {
                                // Only logs; control falls through to break, so the selection is
                                // still reset below.
                                Debugger.LogError("skill target count invalid");
                            }
                        }

                        break;
                    case EGameStage.VOTE:
                        // In VOTE, Params is the list of seats that can be voted for. A seat
                        // outside it sends nothing, but the state is still reset below.
                        if (((List<int>)mGameStageInfo.Params).Contains(seatID))
                        {
                            IxsaRa.Singleton<TableBoardMod>.Inst.VoteReq(seatID);
                            mGameActionRoot.SetActive(false);
                        }

                        break;
                    case EGameStage.NONE:
                        break;
                    // Any other stage, including PoliceChooseSpeak and Nominate, throws here.
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Replacing the object drops the chosen seat and stage, so later seat clicks act
                // on the new object's values.
                mGameStageInfo = new GameStageInfo();
                SetPlayerDefaultBg(false);
            }
        }

        #region 选用 卡片 后 确认前，对 选中状态\选中提示 的逻辑处理

        /// <summary>
        /// Returns false when the skill has no config row. Only selectableCountType 2 demands an
        /// exact count. For example, selectableCount 2 with one seat in the list gives false. In
        /// single mode seatId counts as 1 only when it is above 0, so seat 0 counts as no selection
        /// here.
        /// </summary>
        private bool IsSkillSelectTargetEnoughOnConfirm(int skillID, int seatId, List<int> SkillChooseCount)
        {
            var tableCfg = ConfTableRoleSkill.Get(skillID);
            if (tableCfg == null)
                return false;

            // 类别2返回人数类型
            if (tableCfg.selectableCountType == 2)
            {
                var selectCnt = 0;
                if (SkillChooseCount != null)
                    selectCnt = SkillChooseCount.Count;
                else if (seatId > 0) // 选择了玩家
                    selectCnt = 1;

                if (tableCfg.selectableCount != selectCnt)
                    return false;
            }

            return true;
        }

        #endregion

        #region 抽屉UI

        /// <summary>
        /// The drawer content is requested first, and the panel is filled only in the completion
        /// callback. The m_OnOpen check skips the update when the dialog has closed while the
        /// request was pending.
        /// </summary>
        private void OnDrawerBtnClick(int a, object b)
        {
            //请求一次 抽屉内容
            IxsaRa.Singleton<DrawerAndGiftPackMod>.Inst.RequestDrawer_giftPack(() =>
            {
                if (!m_OnOpen) return;
                //防止对象被Destory
                if (drawerIcon == null) return;

                // HideDrawerCallback is handed over so that closing the drawer restores the icon
                // and clears InGameDrawShow.
                drawer_inRoom.SetData(IxsaRa.Singleton<DrawerAndGiftPackMod>.Inst.GetDrawerData(),
                    HideDrawerCallback); //打开界面的时候来更新内容和红点
                drawerIcon.SetActive(false);
                IxsaRa.Singleton<DrawerAndGiftPackMod>.Inst.InGameDrawShow = true;
                IxsaRa.Singleton<DrawerAndGiftPackMod>.Inst.OpenParentTransform = null;
            });
        }

        /// <summary>
        /// Only hides the drawer, by calling the hide handler with dummy arguments.
        /// </summary>
        private void OpenOrUpdateDrawer()
        {
            OnDrawerHideBtn(0, null);
        }

        /// <summary>
        /// A null seat info is ignored. Otherwise the seat's player item updates its online state
        /// from the info.
        /// </summary>
        private void OnRoomOnline(int seatId, SeatInfo _info)
        {
            if (_info != null)
            {
                GetPlayerDataBySeatId(seatId).SetOnline(_info);
            }
        }

        /// <summary>
        /// Reverses the open callback: shows the drawer icon again and marks the in-game drawer as
        /// not shown.
        /// </summary>
        private void HideDrawerCallback()
        {
            drawerIcon.SetActive(true);
            IxsaRa.Singleton<DrawerAndGiftPackMod>.Inst.InGameDrawShow = false;
        }

        private void OnDrawerHideBtn(int a, object b)
        {
            drawer_inRoom.SetHide();
        }

        //游戏中的特定红点刷新事件推送
        private void Drawer_update_red_point_item(EDrawerItemType type, bool isShow)
        {
            // The item's own dot takes isShow, but the drawer button's dot follows the mod's
            // overall red-point state.
            drawer_inRoom.UpdateDrawerItemPoint(type, isShow);
            drawerBtn_redPoint.gameObject.SetActive(IxsaRa.Singleton<DrawerAndGiftPackMod>.Inst.GetUpdate_RedPoint_Drawer());
        }

        /// <summary>
        /// Records whether the drawer button is blocking. True hides the speak root; false rebuilds
        /// the speak UI through ReloadGameSpeakUI instead of just re-showing it.
        /// </summary>
        private void CheckDrawBtnBolck(bool show)
        {
            _isClickDrawBtn = show;
            if (show)
            {
                mSpeakRoot.SetActive(false);
                return;
            }

            ReloadGameSpeakUI();
        }

        #endregion

        #region 加时卡UI

        /// <summary>
        /// 加时按钮是否显示
        /// </summary>
        /// <param name="seatId"></param>
        private void SetAddTimeBtnShow(int seatId)
        {
            // The checks run in order and each one hides the button: no self player, CostType 0,
            // or no speaking seat (-1).
            if (IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf() == null)
            {
                AddTimeBtn.SetActive(false);
                return;
            }

            if (IxsaRa.Singleton<WolfKillAgoraMod>.Inst.CostType == 0)
            {
                AddTimeBtn.SetActive(false);
                return;
            }

            if (seatId == -1)
            {
                AddTimeBtn.SetActive(false);
                return;
            }

            //骑士技能开启时要关闭加时卡按钮
            //猎巫技能开启时要关闭加时卡按钮
            AddTimeBtn.SetActive(!IxsaRa.Singleton<SkillMod>.Inst.InUseRiderSkill && !IxsaRa.Singleton<SkillMod>.Inst.InUseRoleInviteSkill);

            // Runs even when the line above has hidden the button, so its info stays current.
            AddTimeBtn.SetAddTimeInfo();
        }

        /// <summary>
        /// Does nothing unless someone is speaking. If the speaker's UID is a key in PossessSeatID
        /// and GetPlayer finds a player for the mapped value, the card targets that player's SeatID
        /// instead. For example, a speaker at seat 3 whose UID maps to a found player at seat 6
        /// sends seat 6.
        /// </summary>
        private void OnAddTimeBtnClick(int a, object b)
        {
            if (IxsaRa.Singleton<WolfKillAgoraMod>.Inst.NowSpeakSeat != -1)
            {
                var nowSpeakPlayer = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(IxsaRa.Singleton<WolfKillAgoraMod>.Inst.NowSpeakSeat);
                TablePlayer possessPlayer = null;
                int seatId;
                if (nowSpeakPlayer != null &&
                    IxsaRa.Singleton<TablePlayerMod>.Inst.PossessSeatID.TryGetValue(nowSpeakPlayer.PlayerUID, out seatId))
                {
                    possessPlayer = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayer(seatId);
                }

                var targetSeatId = IxsaRa.Singleton<WolfKillAgoraMod>.Inst.NowSpeakSeat;
                if (possessPlayer != null)
                {
                    targetSeatId = possessPlayer.SeatID;
                }

                TryUseAddTimeCard(targetSeatId);
            }
        }

        /// <summary>
        /// CostType 1 spends a held card, but only if TimeCardCount is above 0; with zero cards
        /// nothing happens. CostTypes 2 and 5 pay per use, with a confirm popup unless ClosePopUp
        /// is set. Any other CostType does nothing.
        /// </summary>
        private void TryUseAddTimeCard(int targetSeatId)
        {
            //使用加时卡
            if (IxsaRa.Singleton<WolfKillAgoraMod>.Inst.CostType == 1 && IxsaRa.Singleton<WolfKillAgoraMod>.Inst.TimeCardCount > 0)
            {
                IxsaRa.Singleton<WolfKillAgoraMod>.Inst.UseAddTimeCard(targetSeatId);
            }
            else if (IxsaRa.Singleton<WolfKillAgoraMod>.Inst.CostType == 2)
            {
                if (!IxsaRa.Singleton<WolfKillAgoraMod>.Inst.ClosePopUp)
                {
                    //金币
                    var openData = new DlgWkUseCoinConfirm.UIOpenParam()
                    {
                        type = 0,
                        titleText = WkStrHelper.GetSafeStr(1018_0168),
                        firstLineText = string.Format(WkStrHelper.GetSafeStr(1018_0169), IxsaRa.Singleton<WolfKillAgoraMod>.Inst.CostNum),
                        secondLineText = WkStrHelper.GetSafeStr(1018_0170),
                        iconSpriteName = WkCommonMod.GetMoneyIconNameByType(eCostType.Diamond),
                        rightBtnAction = (bool isSelected) =>
                        {
                            Debugger.Log($"#UseCoinConfirm# select:{isSelected}");
                            // The popup's checkbox state is passed through with the request.
                            IxsaRa.Singleton<WolfKillAgoraMod>.Inst.UseAddTimeCardInPopUp(targetSeatId, isSelected);
                        },
                    };
                    // This popup and the one for CostType 5 differ only in their icon.
                    DlgWkUseCoinConfirm._ins.Open(null, null, openData);
                }
                else
                {
                    IxsaRa.Singleton<WolfKillAgoraMod>.Inst.UseAddTimeCard(targetSeatId);
                }
            }
            else if (IxsaRa.Singleton<WolfKillAgoraMod>.Inst.CostType == 5)
            {
                if (!IxsaRa.Singleton<WolfKillAgoraMod>.Inst.ClosePopUp)
                {
                    //魔力
                    var openData = new DlgWkUseCoinConfirm.UIOpenParam()
                    {
                        type = 0,
                        titleText = WkStrHelper.GetSafeStr(1018_0168),
                        firstLineText = string.Format(WkStrHelper.GetSafeStr(1018_0169), IxsaRa.Singleton<WolfKillAgoraMod>.Inst.CostNum),
                        secondLineText = WkStrHelper.GetSafeStr(1018_0170),
                        iconSpriteName = "Price_Magic_wk",
                        rightBtnAction = (bool isSelected) =>
                        {
                            Debugger.Log($"#UseCoinConfirm# select:{isSelected}");
                            IxsaRa.Singleton<WolfKillAgoraMod>.Inst.UseAddTimeCardInPopUp(targetSeatId, isSelected);
                        },
                    };
                    DlgWkUseCoinConfirm._ins.Open(null, null, openData);
                }
                else
                {
                    IxsaRa.Singleton<WolfKillAgoraMod>.Inst.UseAddTimeCard(targetSeatId);
                }
            }
        }

        #endregion

        /// <summary>
        /// Ends the local player's speaking turn through WolfKillAgoraMod.
        /// </summary>
        private void OnClickSpeak(int a, object b)
        {
            IxsaRa.Singleton<WolfKillAgoraMod>.Inst.OnClickEndSpeakBtn();
        }

        private void SetSpeakOnOpenUi()
        {
            skipSpeakBtn.SetActive(false);
        }

        /// <summary>
        /// The seat arrives boxed in b and is converted with Convert.ToInt32. Clicking your own
        /// seat while fake-dead shows the floating text instead of normal handling.
        /// </summary>
        private void OnClickPlayer(int a, object b)
        {
            var seatId = Convert.ToInt32(b);
            if (ShowFakeDeathToast(seatId))
            {
                ShowFakeDeathObj(seatId);
                return;
            }

            Debugger.Log("onclick player ___seatId : " + seatId);
            //选中玩家的 响应
            DealNormalClickPlayer(seatId);
        }

        //通用玩家头像点击逻辑
        private void DealNormalClickPlayer(int seatId)
        {
            // Clicks are ignored until a stage info exists.
            if (mGameStageInfo == null)
            {
                return;
            }

            switch (mGameStageInfo.GameStage)
            {
                case EGameStage.NONE:
                    DealGameStage_NONE(seatId);
                    break;
                case EGameStage.SKILL:
                    DealGameStage_SKILL(seatId);
                    break;
                case EGameStage.VOTE:
                    DealGameStage_VOTE(seatId);
                    break;
                case EGameStage.PoliceChooseSpeak:
                    DealGameStage_PoliceChooseSpeak(seatId);
                    break;
                case EGameStage.Nominate:
                    DealGameStage_Nominate(seatId);
                    break;
                default:
                    // A stage not listed above throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        // 显示假死亡飘字状态
        private void ShowFakeDeathObj(int seatId)
        {
            // While the animation is playing, a new click is ignored rather than restarting it.
            // The text depends on whether the current time stage is Day.
            if (isPlayingSpine) return;

            var isLeft = IxsaRa.Singleton<RoomMod>.Inst.CheckSeatIDIsLeft(seatId);
            string str = WkStrHelper.GetSafeStr(
                IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.TimeStage == PBTimeStageEnum.Day ? 1016_0226 : 1016_0227);

            SetSpineText(seatId, str);
        }

        /// <summary>
        /// Picks the left or right pre-made object, text and animation state by which side the seat
        /// is on. The left side plays "A" and the right side plays "B". The object is reparented
        /// under the seat's root with a zero local position, so it appears on that player's avatar.
        /// </summary>
        private void SetSpineText(int seatId, string txtStr)
        {
            bool isLeft = IxsaRa.Singleton<RoomMod>.Inst.CheckSeatIDIsLeft(seatId);

            var fakeDeathObj = isLeft ? fakeDeathObj_L : fakeDeathObj_R;
            var fakeDeathText = isLeft ? fakeDeathText_L : fakeDeathText_R;
            var animState = isLeft ? _animState_L : _animState_R;
            var animName = isLeft ? "A" : "B";

            //换个父节点
            var parentTrans = GetPlayerDataBySeatId(seatId).rootTrans.transform;
            fakeDeathObj.transform.parent = parentTrans;
            fakeDeathObj.transform.localPosition = Vector3.zero;

            fakeDeathText.SetText(txtStr);
            fakeDeathObj.SetActive(true); //先显示出来
            PlayFakeDeathSpine(animState, animName);
        }

        /// <summary>
        /// Plays once (not looping) on track 0 and keeps the entry, so the completion handler can
        /// recognize it.
        /// </summary>
        private void PlayFakeDeathSpine(AnimationState animState, string animName)
        {
            isPlayingSpine = true;
            currentTrack = animState.SetAnimation(0, animName, false);
            currentTrack.Complete += OnAnimationComplete;
        }

        private void OnAnimationComplete(TrackEntry trackEntry)
        {
            // Only the completion of the latest track hides both objects and clears the playing
            // flag. Unsubscribing stops the handler from piling up across plays.
            if (trackEntry == currentTrack)
            {
                currentTrack.Complete -= OnAnimationComplete;
                fakeDeathObj_L.SetActive(false);
                fakeDeathObj_R.SetActive(false);
                isPlayingSpine = false;
            }
        }

        private bool ShowFakeDeathToast(int seatId)
        {
            // The player found for the seat is read directly. Only the logged-in user's own seat
            // can return true, and then only when that user is fake-dead.
            if (IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(seatId).PlayerUID != Selrevio.Const.Store.userData.uid)
                return false;

            return IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelfIsFakeDeath();
        }

        /// <summary>
        /// Outside any action stage a click opens the player's profile. showTag is false only when
        /// the clicked seat is the user's own.
        /// </summary>
        private void DealGameStage_NONE(int seatId)
        {
            var player = IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(seatId);
            var seatInfo = new SeatInfo();
            seatInfo.SeatID = seatId;
            seatInfo.UserID = player.PlayerUID;
            seatInfo.NickName = player.PlayerName;

            var personalInfo = new PersonalInfo();
            personalInfo.seatInfo = seatInfo;

            var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            personalInfo.showTag = self == null || seatId != self.SeatID;

            IxsaRa.Singleton<RoomMod>.Inst.OpenPlayerInfo(personalInfo);
        }

        /// <summary>
        /// Every click first reports to WolfSkillMessageInfo. Only a seat in the skill's list that
        /// SkillMod accepts plays the click sound and opens the confirm buttons; any other seat
        /// falls through to the normal target sound at the end.
        /// </summary>
        private void DealGameStage_SKILL(int seatId)
        {
            //这个标记用来寻找当前正在选择的技能，只要一个技能一个座位的时候能用
            //选座位的技能都可以用，不用这个判断 seatId == skillInfo.SeatId
            var skillInfo = (SkillMod.SkillInfo)mGameStageInfo.Params;
            if (skillInfo != null)
            {
                var seatIdlist = skillInfo.SeatIDs;
                IxsaRa.Singleton<SkillMod>.Inst.WolfSkillMessageInfo(skillInfo.SkillID, seatIdlist, seatId);
                if (seatIdlist.Contains(seatId) && IxsaRa.Singleton<SkillMod>.Inst.CheckSkillCanChoose(skillInfo.SkillID, seatId))
                {
                    IxsaRa.Singleton<WkAudioMod>.Inst.PlayClickAudio();

                    // SpeicalSkillType values 1 to 6 each open a dedicated action root. Any other
                    // value uses the generic root with its own button and cancel-text rules.
                    if (SpeicalSkillType == 1)
                    {
                        mDreamerActionRoot.SetButtonRoot(true);
                    }
                    else if (SpeicalSkillType == 2)
                    {
                        mSniperWolfActionRoot.SetButtonRoot(true);
                    }
                    else if (SpeicalSkillType == 3)
                    {
                        mPossessActionRoot.SetButtonRoot(true);
                    }
                    else if (SpeicalSkillType == 4)
                    {
                        mCastingActionRoot.SetButtonRoot(true);
                    }
                    else if (SpeicalSkillType == 5)
                    {
                        mDreamerWolfActionRoot.SetButtonRoot(true);
                    }
                    else if (SpeicalSkillType == 6)
                    {
                        mChooseCardActionRoot.SetButtonRoot(true);
                    }
                    else
                    {
                        // The second argument depends on the game type: in Bct games it is whether
                        // the skill is a rider skill, otherwise whether the skill is not 10191.
                        if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
                        {
                            mGameActionRoot.SetButtonRoot(true,
                                IxsaRa.Singleton<SkillMod>.Inst.IsRiderSkill(skillInfo.SkillID), false);
                        }
                        else
                        {
                            mGameActionRoot.SetButtonRoot(true, skillInfo.SkillID != 10191, false);
                        }

                        // Rider and invite skills get cancel text type 1; all other skills get 0.
                        var cancelTextType = 0;
                        if (IxsaRa.Singleton<SkillMod>.Inst.IsRiderSkill(skillInfo.SkillID) ||
                            IxsaRa.Singleton<SkillMod>.Inst.IsRoleInviteSkill(skillInfo.SkillID))
                        {
                            cancelTextType = 1;
                        }

                        mGameActionRoot.SetCancelText(cancelTextType);
                    }

                    bool canSelectSeatId = true;
                    // Clicking a seat already in the list removes it, so each seat toggles.
                    if (SkillChooseCount != null) // 技能可以选多个目标
                    {
                        if (SkillChooseCount.Contains(seatId))
                        {
                            SkillChooseCount.Remove(seatId);
                        }
                        else
                        {
                            // Capacity serves as the target limit. When the list is full, a new
                            // seat is not added, but canSelectSeatId stays true, so the current
                            // selection is just redrawn. For example, with capacity 2 and two
                            // picks, a third click changes nothing.
                            if (SkillChooseCount.Capacity > SkillChooseCount.Count)
                            {
                                //敢死的技能特殊处理
                                if (skillInfo.SkillID == 10601 && SkillChooseCount.Count > 0)
                                {
                                    if (mCanClickLst.Contains(seatId))
                                    {
                                        SkillChooseCount.Add(seatId);
                                    }
                                }
                                //通用技能可选座位中存在 与已选座位 相同类型
                                //相同类型，先检测 UniqueSeatIds, 再通配处理经典跳神
                                //当前选择是 可用技能的目标，且还未被选择
                                else if (IxsaRa.Singleton<SkillMod>.Inst.CheckSkillCanChooseForUniqueSeatIds(
                                             skillInfo, seatId, SkillChooseCount, mGameStageInfo.SeatID))
                                {
                                    SkillChooseCount.Add(seatId);
                                }
                                else
                                {
                                    canSelectSeatId = false; //不能选中该座位目标
                                }
                            }
                        }

                        //选了一次技能处理特殊目标
                        DealSpecialSkill(ref seatId, skillInfo);

                        //如果有 唯一座位特征 在这里改变 这个技能 卡牌显示
                        //锁定已选人物
                        HandelUniqueSeatIdsOnSelect(seatId, skillInfo);

                        // A rejected click still runs DealSpecialSkill and the unique-seat update
                        // above before returning with the plain sound.
                        if (!canSelectSeatId)
                        {
                            PlayNormalChooseTargetAudio(seatId);
                            return;
                        }

                        // SkillMod and the highlight both receive the whole list, not just the
                        // clicked seat.
                        IxsaRa.Singleton<SkillMod>.Inst.SkillSelectTarget(SkillChooseCount, skillInfo.SkillID);
                        SetSkillSelect(SkillChooseCount, skillInfo.SkillID);
                    }
                    else
                    {
                        //单选技能
                        //通用技能可选座位中存在 与已选座位 相同类型
                        //相同类型，先检测 UniqueSeatIds, 再通配处理经典跳神
                        //当前选择是 可用技能的目标，且还未被选择
                        if (IxsaRa.Singleton<SkillMod>.Inst.CheckSkillCanChooseForUniqueSeatIds(skillInfo, seatId, SkillChooseCount,
                                mGameStageInfo.SeatID))
                        {
                            // Single mode overwrites the one chosen seat, so a new click replaces
                            // the old target.
                            mGameStageInfo.SeatID = seatId;
                        }
                        else
                        {
                            canSelectSeatId = false; //不能选中该座位目标
                        }

                        //如果有 唯一座位特征 在这里改变 这个技能 卡牌显示
                        HandelUniqueSeatIdsOnSelect(seatId, skillInfo);

                        if (!canSelectSeatId)
                        {
                            PlayNormalChooseTargetAudio(seatId);
                            return;
                        }

                        IxsaRa.Singleton<SkillMod>.Inst.SkillSelectTarget(seatId, skillInfo.SkillID);
                        SetSkillSelect(seatId, skillInfo.SkillID);
                    }

                    // The config may be null. SelectTarget's second argument is true only when a
                    // config exists and its target animation name is non-empty.
                    var skillConfig = ConfTableRoleSkill.Get(skillInfo.SkillID);

                    // 当目标技能没有特殊动画时，直接展示
                    var noAnim = string.IsNullOrEmpty(skillConfig?.skillTargetAnimName);
                    IxsaRa.Singleton<TablePlayerMod>.Inst.SelectTarget(seatId, skillConfig != null && !noAnim, ShowContinueInSkillOptionBtn);

                    // 显示继续发言按钮
                    void ShowContinueInSkillOptionBtn()
                    {
                        if (skillConfig != null)
                        {
                        }
                    }

                    // Returning here skips the plain target sound below.
                    return;
                }

                PlayNormalChooseTargetAudio(seatId);
            }
        }

        /// <summary>
        /// Seat clicks in the vote stage are ignored entirely in Bct games.
        /// </summary>
        private void DealGameStage_VOTE(int seatId)
        {
            var isBct = IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct();
            if (isBct)
            {
                return;
            }

            // Params is the list of votable seats; clicks on any other seat do nothing.
            if (((List<int>)mGameStageInfo.Params).Contains(seatId))
            {
                IxsaRa.Singleton<WkAudioMod>.Inst.PlayClickAudio();

                mGameStageInfo.SeatID = seatId;
                mGameActionRoot.SetButtonRoot(true, true, false);
                mGameActionRoot.SetCancelText(0);
                // Parameter rows 74 and 73 supply the pos and color values for SetVoteSelect. The
                // police and nominate handlers use the same two rows.
                var pos = ConfParam.Get(74);
                var color = ConfParam.Get(73);
                SetVoteSelect(seatId, pos.value, color.value);
                IxsaRa.Singleton<TablePlayerMod>.Inst.SelectTarget(seatId, false);
                // -1 is passed as the skill ID for a vote selection.
                IxsaRa.Singleton<SkillMod>.Inst.SkillSelectTarget(seatId, -1);
            }
        }

        //这个点击-座位列表-不是选中角色，是 点击桌边人物
        private void DealGameStage_PoliceChooseSpeak(int seatId)
        {
            // A valid seat is stored in WkPoliceMod and enables the confirm button. An invalid one
            // disables the button but leaves the previous ChooseSeat in place.
            if (IxsaRa.Singleton<WkPoliceMod>.Inst.CanChooseSeatIds.Contains(seatId))
            {
                IxsaRa.Singleton<WkAudioMod>.Inst.PlayClickAudio();
                IxsaRa.Singleton<WkPoliceMod>.Inst.ChooseSeat = seatId;
                //按钮开启
                _policeRoot.SetOnChooseTrueRole(true);
                var pos = ConfParam.Get(74);
                var color = ConfParam.Get(73);
                SetVoteSelect(seatId, pos.value, color.value);
                IxsaRa.Singleton<TablePlayerMod>.Inst.SelectTarget(seatId, false);
            }
            else
            {
                _policeRoot.SetOnChooseTrueRole(false);
            }
        }

        //这个点击-座位列表-不是选中角色，是 点击桌边人物
        private void DealGameStage_Nominate(int seatId)
        {
            // A valid seat is written to both mGameStageInfo and BctGameMod. Invalid seats are
            // ignored without changing anything.
            if (IxsaRa.Singleton<BctGameMod>.Inst.CanNominateSeatIds.Contains(seatId))
            {
                IxsaRa.Singleton<WkAudioMod>.Inst.PlayClickAudio();

                mGameStageInfo.SeatID = seatId;
                IxsaRa.Singleton<BctGameMod>.Inst._currentSelectNominateSeatId = seatId;
                var pos = ConfParam.Get(74);
                var color = ConfParam.Get(73);
                SetVoteSelect(seatId, pos.value, color.value);
                IxsaRa.Singleton<TablePlayerMod>.Inst.SelectTarget(seatId, false);
            }
        }

        //技能选择 处理技能相对位置技能：伯爵（死次誓言）
        private void DealSpecialSkill(ref int seatId, SkillMod.SkillInfo skillInfo)
        {
            //伯爵死次誓言技能特殊目标
            if (skillInfo.SkillID == 10601)
            {
                if (SkillChooseCount.Count > 0)
                {
                    mCanClickLst.Clear();
                    if (SkillChooseCount.Count == 1) //操作规范 限制目标为 1
                    {
                        var selctPos = SkillChooseCount[0];
                        int num = skillInfo.SeatIDs.Count - 1;
                        var indx = 0;
                        for (int i = 0; i < skillInfo.SeatIDs.Count; i++)
                        {
                            if (selctPos == skillInfo.SeatIDs[i])
                            {
                                //1 选择
                                indx = i;
                                break;
                            }
                        }

                        var up = indx - 1;
                        if (up < 0)
                        {
                            up = num;
                            mCanClickLst.Add(skillInfo.SeatIDs[num]);
                        }

                        mCanClickLst.Add(skillInfo.SeatIDs[up]); //* 上家
                        mCanClickLst.Add(skillInfo.SeatIDs[indx]); // 自己
                        var down = indx + 1;
                        if (down > num)
                        {
                            down = 0;
                        }

                        mCanClickLst.Add(skillInfo.SeatIDs[down]); //* 下家
                    }
                    else
                    {
                        // With two or more picks, only the chosen seats stay clickable, so further
                        // clicks can only deselect.
                        for (int i = 0; i < SkillChooseCount.Count; i++)
                        {
                            //给 选中目标 加位置
                            mCanClickLst.Add(SkillChooseCount[i]);
                        }
                    }

                    UpdateSkillChooseSeats(skillInfo.SkillID, mCanClickLst);
                }
                else //初始状态下的座位
                {
                    // With nothing chosen, every seat of the skill is clickable again.
                    UpdateSkillChooseSeats(skillInfo.SkillID, skillInfo.SeatIDs);
                }

                // Rewrites the caller's seat: -1 with no picks, the first pick with one, and
                // unchanged with more.
                if (SkillChooseCount.Count < 1)
                {
                    seatId = -1;
                }

                if (SkillChooseCount.Count == 1)
                {
                    seatId = SkillChooseCount[0];
                }
            }
        }

        //处理 UniqueSeatIds
        //uit1 - 偷技能选择得到的可用座位
        //uit2 - 偷技能选择得到的目标座位
        //uit3 - 卡牌配置的可用座位
        //uit4 - 已选座位
        private void HandelUniqueSeatIdsOnSelect(int seatId, SkillMod.SkillInfo skillInfo)
        {
            if (skillInfo.UniqueSeatIds == null)
                return;

            if (skillInfo.UniqueSeatIds.Count == 0)
                return;

            //默认锁定技能UniqueSeatIds 和 可选座位中的技能 的，座位
            _canClickForUniqueSeatIds.Clear();

            // This list can hold the same seat more than once when several picks are unique; it is
            // only read with Contains.
            var tempuit2 = new List<int>();

            // uit2 是 选择目标座位
            if (SkillChooseCount != null) //多选座位
            {
                for (int j = 0; j < SkillChooseCount.Count; j++)
                {
                    if (skillInfo.UniqueSeatIds.Contains(SkillChooseCount[j]))
                    {
                        for (int i = 0; i < skillInfo.UniqueSeatIds.Count; i++)
                        {
                            int uit1 = skillInfo.UniqueSeatIds[i];
                            if (uit1 != SkillChooseCount[j])
                            {
                                tempuit2.Add(uit1);
                            }
                        }
                    }
                }
            }
            else //单选座位
            {
                // In single mode this reads mGameStageInfo.SeatID, which after a rejected click
                // still holds the previous choice.
                if (skillInfo.UniqueSeatIds.Contains(mGameStageInfo.SeatID))
                {
                    for (int i = 0; i < skillInfo.UniqueSeatIds.Count; i++)
                    {
                        int uit = skillInfo.UniqueSeatIds[i];
                        if (uit != mGameStageInfo.SeatID)
                        {
                            tempuit2.Add(uit);
                        }
                    }
                }
            }

            for (int j = 0; j < skillInfo.SeatIDs.Count; j++)
            {
                var uit3 = skillInfo.SeatIDs[j];
                if (!tempuit2.Contains(uit3))
                {
                    _canClickForUniqueSeatIds.Add(uit3);
                }
            }

            UpdateSkillChooseSeatsSoft(skillInfo.SkillID, _canClickForUniqueSeatIds);
        }

        /// <summary>
        /// Clears child 1 of the open button, swaps the open and close buttons, and asks
        /// WkRecordMod for the record data.
        /// </summary>
        private void OnInputBtnClick(int a, object b)
        {
            btnOpenRecord.transform.GetChild(1).gameObject.SetActive(false);
            Utils.SafeActive(btnOpenRecord, false);
            Utils.SafeActive(btnCloseRecord, true);
            IxsaRa.Singleton<WkRecordMod>.Inst.SendCsCouncilInfo();
        }

        /// <summary>
        /// The event argument is ignored; closing just resets the buttons and the record dialog.
        /// </summary>
        private void CloseRecord(object obj)
        {
            OnClickUnShowRecord(9, null);
        }

        /// <summary>
        /// Undoes OnInputBtnClick's button swap and closes the record dialog.
        /// </summary>
        private void OnClickUnShowRecord(int a, object b)
        {
            Utils.SafeActive(btnOpenRecord, true);
            Utils.SafeActive(btnCloseRecord, false);
            DlgWkRecord._ins.Close();
        }

        private void OnRecordInfoClose(object list)
        {
            OnClickUnShowRecord(0, null);
        }

        private void OnClickOpenVideo(int a, object b)
        {
        }

        private void OnClickCloseVideo(int a, object b)
        {
        }

        private void OnEmojiBtnClick(int a, object b)
        {
            // When the room's match-gift limit applies, a toast is shown instead of the gift
            // dialog.
            if (IxsaRa.Singleton<RoomMod>.Inst.IsMatchLimitGift())
            {
                CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10191007));
                return;
            }

            DlgWKGift._ins.Open();
        }

        /// <summary>
        /// The config row for the tag ID is read without a null check. Mark tags sit 64 units
        /// outward on the seat's side, and status tags in OnSltStatusTag use the opposite sign, so
        /// the two tags never overlap.
        /// </summary>
        private void OnSltTag(bool _isShow, int _seatId, int _tagId)
        {
            var data = GetPlayerDataBySeatId(_seatId);
            var image = ConfTableBoardRoleMark.Get(_tagId).roleMarkImageName;
            var leftW = IxsaRa.Singleton<TablePlayerMod>.Inst.CheckSeatIDIsLeft(_seatId) ? -64 : 64;
            data.SetMarkTag(_isShow, image, leftW);
        }

        private void OnSltStatusTag(bool _isShow, int _seatId, int _tagId)
        {
            var data = GetPlayerDataBySeatId(_seatId);
            var image = ConfTableBoardRoleMark.Get(_tagId).roleMarkImageName;
            var leftW = IxsaRa.Singleton<TablePlayerMod>.Inst.CheckSeatIDIsLeft(_seatId) ? 64 : -64;
            data.SetMarStatusTag(_isShow, image, leftW);
        }

        //返回自己的坐标
        public Vector3 GetSelfHeadPos()
        {
            // Returns Vector3.zero when the dialog is closed or there is no self player, which
            // callers cannot tell apart from a real origin position.
            if (m_OnOpen == true)
            {
                var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
                if (self != null)
                {
                    return GetPlayerDataBySeatId(self.SeatID).transform.position;
                }
            }

            return Vector3.zero;
        }

        /// <summary>
        /// The same lookup as GetSelfHeadPos, but it returns null in those cases.
        /// </summary>
        public Transform GetSelfHeadTransform()
        {
            if (m_OnOpen == true)
            {
                var self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
                if (self != null)
                {
                    return GetPlayerDataBySeatId(self.SeatID).transform;
                }
            }

            return null;
        }

        /// <summary>
        /// Applies the current room theme's button sprites, text colours and the add-time button
        /// image.
        /// </summary>
        private void SetViewThemeInfo()
        {
            var roomMod = IxsaRa.Singleton<RoomMod>.Inst;
            //发言按钮
            imgSpeakBtn.SetSprite(roomMod.GetBigBtnImage());
            imgMicPhone.SetSprite(roomMod.GetMicphoneImage());
            imgSkipSpeak.SetSprite(roomMod.GetLeftBtnImage());
            imgBtnFight.SetSprite(roomMod.GetSmallBtnImage());
            mSpeakText.color = roomMod.GetThemeBtnColor();
            skipSpeakText.color = roomMod.GetLeftBtn2Color();
            //缘分卡
            AddTimeBtn.SetThemeImage();
        }

        /// <summary>
        /// First re-keys the speaker volume map: for each PossessSeatID pair whose key has a volume
        /// entry, that volume is stored under the pair's value (overwriting or adding) and the key
        /// entry is removed. Then each in-game player's mic indicator is updated from the map.
        /// </summary>
        private void AgoraVolume(Selrevio.NetResponse response)
        {
            foreach (var possess in IxsaRa.Singleton<TablePlayerMod>.Inst.PossessSeatID)
            {
                if (AgoraManager.inst.m_SpeakersDic.ContainsKey(possess.Key))
                {
                    var volumeData = AgoraManager.inst.m_SpeakersDic[possess.Key];
                    if (AgoraManager.inst.m_SpeakersDic.ContainsKey(possess.Value))
                    {
                        AgoraManager.inst.m_SpeakersDic[possess.Value] = volumeData;
                    }
                    else
                    {
                        AgoraManager.inst.m_SpeakersDic.TryAdd(possess.Value, volumeData);
                    }

                    AgoraManager.inst.m_SpeakersDic.Remove(possess.Key);
                }
            }

            //判断谁说话
            foreach (var characterPlayer in IxsaRa.Singleton<TablePlayerMod>.Inst.GetPlayersInGamIng().Values)
            {
                var uid = characterPlayer.PlayerUID;
                var seatId = characterPlayer.SeatID;
                // Players with UID 0 are skipped, so those seats get no mic update.
                if (uid != 0)
                {
                    //如果是我的画先判断自己 因为自己的声音是-1
                    if (uid == Selrevio.Const.Store.userData.uid)
                    {
                        // The local user's volume is read under UID 0 rather than their own UID.
                        if (AgoraManager.inst.GetVolumeByUid(0))
                        {
                            GetPlayerDataBySeatId(seatId).CheckAndActiveMic(true,
                                AgoraManager.inst.GetVolumeValueByUid(0));
                        }
                        else
                        {
                            GetPlayerDataBySeatId(seatId).CheckAndActiveMic(false, 0);
                        }

                        continue;
                    }
                    //如果不是自己
                    if (AgoraManager.inst.GetVolumeByUid(uid))
                    {
                        GetPlayerDataBySeatId(seatId).CheckAndActiveMic(true,
                            AgoraManager.inst.GetVolumeValueByUid(uid));
                    }
                    else
                    {
                        GetPlayerDataBySeatId(seatId).CheckAndActiveMic(false, 0);
                    }
                }
            }
        }

        private void OnGiftBarrage(object obj)
        {
            IxsaRa.Singleton<RoomMod>.Inst.ShowGiftBarrage(obj);
        }

        /// <summary>
        /// Rebuilds the map with every player-item key shifted down by one; for example, key 1
        /// becomes 0. Clearing first keeps Add from failing on keys left from an earlier call.
        /// </summary>
        private void SetWheatPosTransDic()
        {
            wheatPosDic.Clear();
            foreach (var kv in mPlayerItemList)
            {
                wheatPosDic.Add(kv.Key - 1, kv.Value.transform);
            }
        }

        /// <summary>
        /// The position map is rebuilt before each emoji, so the current item transforms are used.
        /// </summary>
        private void OnSendEmojiSucc(object obj)
        {
            SetWheatPosTransDic();
            IxsaRa.Singleton<RoomMod>.Inst.ShowGiftEmoji(obj, wheatPosDic);
        }

        /// <summary>
        /// Returns null when the record button is missing; callers must handle that.
        /// </summary>
        public Transform GetRecordFlyPos()
        {
            if (btnOpenRecord == null)
            {
                return null;
            }

            return btnOpenRecord.transform;
        }

        /// <summary>
        /// False shows the mic icon and hides the wave. True hides the icon and shows the wave with
        /// the spine animation name supplied by the room.
        /// </summary>
        private void SetSpeakButtonStatus(bool status)
        {
            if (status == false)
            {
                mSpeakstatus = 2; //停止发言
                imgMicObj.SetActive(true);
                mWaveGo.SetActive(false);
            }
            else
            {
                mSpeakstatus = 1; //开始发言
                imgMicObj.SetActive(false);
                mWaveGo.SetActive(true);
                var name = IxsaRa.Singleton<RoomMod>.Inst.GetWaveSpineName();
                waveSpine.AnimationName = name;
                mWaveGo.SetActive(true);
            }
        }
    }
}
