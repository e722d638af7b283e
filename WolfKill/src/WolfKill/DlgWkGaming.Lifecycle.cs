/*
 * Drives the show, hide and destroy lifecycle of the in-game dialog and binds its widgets.
 * InitUINormal assigns each widget field from m_Dlg.relatedGameObject by position, so the prefab's
 * slot order and the order of assignments must match. OnShow subscribes to typed events on
 * Events.*, to string-keyed events on LE_Event_Mgr and to network message -1000, opens the barrage
 * and top-info child dialogs, then pulls snapshot data. OnHide removes every one of those
 * subscriptions, closes the child dialogs and stops pending timers and coroutines, while OnDestroy
 * frees the per-player objects and caches. The cancel button acts according to the stage held in
 * mGameStageInfo.
 */
using UnityEngine;
using ILCode.WolfKill.UI;
using UnityEngine.UI;
using Game;
using DG.Tweening;
using Spine;
using Spine.Unity;
using LitJson;
using WolfKill.Config;

namespace WolfKill
{
	public partial class DlgWkGaming : DlgBase
	{
		#region lifecycle
		/// <summary>
		/// Handler for the string event "ClosePackTimer"; the payload is ignored, and the null
		/// check covers a call before InitUINormal has bound drawer_inRoom.
		/// </summary>
		private void OnClosePackTimer(object O)
		{
			if(drawer_inRoom!= null)
			{
				drawer_inRoom.SetHide();
			}
		}

		/// <summary>
		/// Reading starts at slot 1, so slot 0 is never read here. Each field takes the next slot:
		/// mPlayerItem gets objs[1], mListRoot6 objs[2], mListRoot9 objs[3], and so on. Inserting
		/// or removing one slot in the prefab list shifts every later field onto the wrong object,
		/// and GetComponent then returns null for the typed ones.
		/// </summary>
		void InitUINormal()
		{
			var objs = m_Dlg.relatedGameObject;
			int lastIndex = 1;
			this.mPlayerItem = objs[lastIndex++];
			// The player item is a template and stays inactive; visible items are separate
			// objects, which OnDestroy destroys through mPlayerItemList.
			mPlayerItem.SetActive(false);
			this.mListRoot6 = objs[lastIndex++].transform;
			this.mListRoot9 = objs[lastIndex++].transform;
			this.mListRoot12 = objs[lastIndex++].transform;

            mActionText = objs[lastIndex++].GetComponent<UIText>();

			this.mGameActionRoot = objs[lastIndex++].GetComponent<GameActionRoot>();
			skipSpeakText = objs[lastIndex++].GetComponent<UIText>();
			skipSpeakBtn = objs[lastIndex++];
			// Several slots feed two fields: the GameObject is kept and a component is read from
			// the same object.
			imgSkipSpeak = skipSpeakBtn.GetComponent<UIImage>();
			ticket_abandon = objs[lastIndex++];
			rootJubaoTrans = objs[lastIndex++].transform;
			btnOpenRecord = objs[lastIndex++];
			btnCloseRecord = objs[lastIndex++];
			fightBtn = objs[lastIndex++];
			imgBtnFight = fightBtn.GetComponent<UIImage>();
			btnFight = fightBtn.GetComponent<UIButton>();

			imgSpeakBtn = objs[lastIndex++].GetComponent<UIImage>();
			this._policeRoot = objs[lastIndex++].GetComponent<WkPoliceRoot>();

			dlgWkBarrageRoot = objs[lastIndex++].transform;

			this.mDreamerActionRoot = objs[lastIndex++].GetComponent<DreamerActionRoot>();

			AddTimeBtn = objs[lastIndex++].GetComponent<GameAddTimeBtn>();

			this.drawer_inRoom = objs[lastIndex++].GetComponent<Drawer_InRoom>();
            this.drawerIcon = objs[lastIndex++];
            this.drawerBtn_redPoint = objs[lastIndex++];

			this.mSniperWolfActionRoot = objs[lastIndex++].GetComponent<SniperWolfActionRoot>();

			mSpeakRoot = objs[lastIndex++];
			imgMicObj = objs[lastIndex++];
			imgMicPhone = imgMicObj.GetComponent<UIImage>();
			mWaveGo = objs[lastIndex++];
			waveSpine = mWaveGo.GetComponent<SkeletonAnimation>();
			mSpeakText = objs[lastIndex++].GetComponent<UIText>();

            _trialVote = objs[lastIndex++].GetComponent<TrialVoteActionRoot>();

            _avatarFaceList = objs[lastIndex++];

            _speakRoot = objs[lastIndex++];

            this.mPossessActionRoot = objs[lastIndex++].GetComponent<PossessActionRoot>();

            mCastingActionRoot = objs[lastIndex++].GetComponent<CastingActionRoot>();

            this.mNominateActionRoot = objs[lastIndex++].GetComponent<NominateActionRoot>();

			_privateChatEnterBtnGo = objs[lastIndex++];

            this.VoteInfoParent = objs[lastIndex++];
            this.Effect = objs[lastIndex++];
            this.VoteInfoPrfab = objs[lastIndex++];

            this.mDreamerWolfActionRoot = objs[lastIndex++].GetComponent<DreamerWolfActionRoot>();
            this.mChooseCardActionRoot = objs[lastIndex++].GetComponent<ChooseCardActionRoot>();

            fakeDeathObj_L = objs[lastIndex++];
			// Only the Spine AnimationState is stored; the SkeletonGraphic component itself is not
			// kept in a field.
			_animState_L = objs[lastIndex++].GetComponent<SkeletonGraphic>().AnimationState;
			fakeDeathText_L = objs[lastIndex++].GetComponent<UIText>();

            fakeDeathObj_R = objs[lastIndex++];
			_animState_R = objs[lastIndex++].GetComponent<SkeletonGraphic>().AnimationState;
			fakeDeathText_R = objs[lastIndex++].GetComponent<UIText>();

            this._getSkillObj_L = objs[lastIndex++];
			_getSkillAnimState_L = objs[lastIndex++].GetComponent<SkeletonGraphic>().AnimationState;
			_getSkillText_L = objs[lastIndex++].GetComponent<UIText>();

            this._getSkillObj_R = objs[lastIndex++];
            _getSkillAnimState_R = objs[lastIndex++].GetComponent<SkeletonGraphic>().AnimationState;
            _getSkillText_R = objs[lastIndex++].GetComponent<UIText>();

            _getSkillRollingText_L = objs[lastIndex++].GetComponent<UIWkCarouselText>();
            _getSkillRollingText_R = objs[lastIndex++].GetComponent<UIWkCarouselText>();

            dlgWkClientSkillBarrageRoot = objs[lastIndex++].transform;

            // These overlays start hidden and are only shown later by the handlers that play them.
            mSpeakRoot.SetActive(false);
            fakeDeathObj_L.SetActive(false);
            fakeDeathObj_R.SetActive(false);
            _getSkillObj_L.SafeActive(false);
            _getSkillObj_R.SafeActive(false); 
		}

		/// <summary>
		/// Only for the game type reported by GetGameTypeIsBct, the fight button's child text is
		/// set to skillReviewName of config row 15141.
		/// </summary>
		void initBctData()
		{
			if(RoomMod.Inst.GetGameTypeIsBct())
			{
				string skillContent = ConfTableRoleSkill.Get(15141).skillReviewName;
				fightBtn.GetComponentInChildren<UIText>().SetText(skillContent);
			}
		}

		/// <summary>
		/// The opposite condition to initBctData: only outside that game type is the label replaced
		/// by the skill's buttonStr, so the label set in initBctData is not overwritten.
		/// </summary>
		private void SetRiderBtnText(int skillId)
		{
			if(!RoomMod.Inst.GetGameTypeIsBct())
			{
				string skillContent = ConfTableRoleSkill.Get(skillId).buttonStr;
				fightBtn.GetComponentInChildren<UIText>().SetText(skillContent);
			}
		}

		/// <summary>
		/// The first argument selects the input kind and the second the widget id. Widget 30 is
		/// wired three times, under 10, 11 and 12, to separate click, hold and hold-end handlers,
		/// and -1 routes to the background handler.
		/// </summary>
		void InitUIEvent()
		{
			this.SetEvent(10, -1, this.OnBgBtnClick);
			this.SetEvent(10, 7, this.OnCancelBtnClick);
			this.SetEvent(10, 8, this.OnConfirmBtnClick);
			this.SetEvent(10, 9, this.OnInputBtnClick);
			this.SetEvent(10, 11, this.OnAddTimeBtnClick);
			this.SetEvent(10, 12, this.OnClickSpeak);
			this.SetEvent(10, 13, OnClickUnShowRecord);
			this.SetEvent(10, 14, OnClickOpenVideo);	
			this.SetEvent(10, 15, OnClickCloseVideo);		
			this.SetEvent(10, 21, OnEmojiBtnClick);
			this.SetEvent(10, 22, OnAvatarFaceBtnClick);
			this.SetEvent(10, 23, OnPirvateChatBtnClick);

			this.SetEvent(10, 30, this.OnSpeakBtnClick);
			this.SetEvent(11, 30, this.OnSpeakBtnPressHold);
			this.SetEvent(12, 30, this.OnSpeakBtnPressHoldEnd);

			this.SetEvent(10, 200, this.OnDrawerBtnClick);
			this.SetEvent(10, 201, OnDrawerHideBtn);

			this.SetEvent(10, 100, this.OnClickPlayer);

			this.SetEvent(10, 317, this.OnClickFightBtn);
			this.SetEvent(10, 318, OnClickCishaBtn);
		}

		/// <summary>
		/// Tears down, step by step, what OnShow set up, so that a later OnShow can subscribe again
		/// without handlers running twice.
		/// </summary>
		public override void OnHide(int Code)
		{
			base.OnHide(Code);

            // Closes the top-info child dialog that OnShow opened into topInfoRootTrans.
            DlgWkRoomTopInfo._ins.Close();

			// Every -= here matches a += in InitEvent. If one removal were missing, the handler
			// would keep firing while the dialog is hidden, and after the next OnShow it would run
			// twice per event.
			Events.TableBoard.OnSnapDataChanged -= this.OnSnapDataChanged;
			Events.TableBoard.OnPhaseIDChanged -= this.OnPhaseIDChanged;
            Events.TablePlayer.NoVoteChange -= this.OnNovoteNotice;

			Events.TableBoard.OnDaysChanged -= this.OnDaysChanged;
			Events.TableBoard.OnTimeStageChanged -= this.OnTimeStageChanged;
			Events.TableBoard.OnSkillInfoChanged -= this.OnSkillInfoChanged;
			Events.TableBoard.OnVoteValide -= this.OnVoteValid;
			Events.TableBoard.OnNominateTip -= this.OnNominateTip;
            Events.TablePlayer.ClearAllMsgObject -= this.ClearAllGameObject;

            Events.TablePlayer.RefrenshBuff -= this.OnRefrenshBuff;
            Events.TablePlayer.OnTablePlayerInfoChanged -= this.OnTablePlayerInfoChanged;
			Events.TableBoard.OnRoleDeath -= this.OnRoleDeath;
            Events.WkAgora.SeverOpenMic -= this.OnSeverOpenMic;
			Events.TablePlayer.OnSkillPerformanceEnd -= this.OnSkillPerformanceEnd;
			Events.TableBoard.OnVoteResult -= this.OnVoteResult;
			Events.TableBoard.OnPhaseParamInfo -= this.OnPhaseParamInfo;
			Events.TableBoard.ChangePhaseParamInfo -= this.ChangePhaseParamInfo;
			Events.TablePlayer.OnSkillTargetSelected -= this.OnSkillTargetSelected;
			Events.TableBoard.OnHintParamInfo -= this.OnHintParamInfo;

			Events.TableBoard.OnNoticeStage -= this.OnNoticeStage;
			Events.TableBoard.OnSkipSpeak -= this.OnSkipSpeak;

			Events.TableBoard.OnFeedBackEffect -= this.OnFeedBackEffect;
			Events.TableBoard.AllAnimationFinish -= this.OnAllAnimationFinish;

			Events.TableBoard.OnReadySpeak -= this.OnReadySpeak;
			Events.Buff.OnBuffDataChanged -= this.OnBuffDataChanged;

			Events.TableBoard.OnPhaseEnd -= OnPhaseEnd;

			Events.TablePlayer.OnUseSkill -= OnUseSkill;
			Events.PlayerInfo.OnSltTag -= OnSltTag;
			Events.PlayerInfo.OnSltStatusTag -= OnSltStatusTag;

			// 警长竞选
			Events.WkPolice.OnSCSuperiorPolice -= OnSetSCSuperiorPolice;
			Events.WkPolice.SCPublishPoliceInfo -= OnSCPublishPoliceInfo;
			Events.WkPolice.SCBadgeLossInfo -= OnSCBadgeLossInfo;
			Events.WkPolice.OnScPolicePkInfo -= OnScPolicePkInfo;
			Events.WkPolice.SCPoliceWaterBreak -= OnSCPoliceWaterBreak;
			Events.WkPolice.DestroyOrGivePolice -= DestroyOrGivePolice;
			Events.WkPolice.ClearAllPkIcon -= ClearAllPkIcon;

			//加时器
			Events.TablePlayer.NowPlayerSpeakAddTime -= SetAddTimeBtnShow;
			Events.TableBoard.OnClearAnimationHint -= ClearHintObj;
			Events.TableBoard.CheckDrawBlockBtn -= CheckDrawBtnBolck;
			Events.TableBoard.OpenOrUpdateDrawer -= OpenOrUpdateDrawer;
            Events.TableBoard.OnNominateStart -= OnNominateStart;
            Events.TableBoard.OnNominateEnd -= OnNominateEnd;
            Events.TableBoard.OnNominatSelect -= OnNominatSelect;

            Events.DrawerEvent.drawer_update_red_point_item -= Drawer_update_red_point_item;

            Events.Room.OnRoomOnline -= OnRoomOnline;

            // 警长试投票
            Events.TableBoard.OnTrialVoteResult -= OnTrialVoteResult;
            Events.TableBoard.OnTrialVoteStart -= OnTrialVoteValid;

            Events.TableBoard.OnNominateResp -= OnNominateResp;

            Events.TableBoard.OnShowPartnershipList -= OnShowPartnershipList;

            // The string-keyed removals pass the same method groups that InitUIListener added,
            // including CloseRecord under both of its event names.
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RecordInfoClose", OnRecordInfoClose);
			LE_Single<LE_Event_Mgr>.Get().DelEvent("Event_SendEmoji_WK", OnSendEmojiSucc);
			LE_Single<LE_Event_Mgr>.Get().DelEvent("SHOW_GIFT_BARRAGE_WK", OnGiftBarrage);
			LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshSpeakTypeState", RefreshSpeakTypeState);
			LE_Single<LE_Event_Mgr>.Get().DelEvent("JinbiaoSai_Jubao_Shenhe",OpenJinbiaosai_jb_sh);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RecordAnimationUIOpen", CloseRecord);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("GameNotifyMsgUIOpen", CloseRecord);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ShowRecordDlg", ShowRecordDlg);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshGameTime", RefreshGameTime);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("PlaySkillSpine", OnPlaySkillSpine);
			LE_Single<LE_Event_Mgr>.Get().DelEvent("MuteSeat", OnMuteSeat);
			LE_Single<LE_Event_Mgr>.Get().DelEvent("ShowGetSkillSpine",OnShowGetSkillSpine);
			LE_Single<LE_Event_Mgr>.Get().DelEvent("ClosePackTimer", OnClosePackTimer);
			LE_Single<LE_Event_Mgr>.Get().DelEvent("NowSpeakSeatChange", OnNowSpeakSeatChange);

            LE_Single<LE_Event_Mgr>.Get().DelEvent("ShowRoleInviteResponse", OnShowRoleInviteResponse);

            // Removes the listener for network message -1000 that InitUIListener added, then
            // closes the microphone through the voice module.
            AMessageProcess.DelMessageListenerNet(-1000, AgoraVolume);
			IxsaRa.Singleton<WolfKillAgoraMod>.Inst.HandleCloseAgoraMic();
			DlgWkBarrage._ins.Close();
            DlgWkClientSkillBarrage._ins.Close();
			_policeRoot.OnHide();
			// A new GameStageInfo replaces the old one, so a stage from this session is not seen
			// by OnCancelBtnClick after the next show.
			mGameStageInfo = new GameStageInfo();
			// Each timer and coroutine is stopped and its field is set to null. The null checks
			// here and in OnDestroy then skip handles that are already released.
			if (this.mTimer != null)
			{
				TimerManager.Instance.RemoveTimer(this.mTimer);
				this.mTimer = null;
			}
			if (this.m_hintCoroutine != null)
			{
				 UIManager.instance.StopCoroutine(this.m_hintCoroutine);
				 this.m_hintCoroutine = null;
			}
			if (this.m_checkTimer != null)
			{
				TimerManager.Instance.RemoveTimer(this.m_checkTimer);
				m_checkTimer = null;
			}
			// Hints queued but not yet shown are dropped, so they are not played on the next show.
			this.m_hintQueue.Clear();

			if (this._delayClearHintForSkillEndCo != null)
			{
				UIManager.instance.StopCoroutine(this._delayClearHintForSkillEndCo);
				this._delayClearHintForSkillEndCo = null;
			}

			if (this._delayDestroySkillSpineGoTimer != null)
			{
                TimerManager.Instance.RemoveTimer(this._delayDestroySkillSpineGoTimer);
                this._delayDestroySkillSpineGoTimer = null;
            }

			if (this._delayClearSkillSpineCo != null)
			{
				 UIManager.instance.StopCoroutine(this._delayClearSkillSpineCo);
				 this._delayClearSkillSpineCo = null;
			}

			base.OnHide(Code);
		}

		// 不可重复，销毁动画资源
		public override void OnDestroy()
		{
			// mPlayerItemList is keyed, and only its values, the per-player GameObjects, are
			// destroyed. The dictionary is cleared further down so that no destroyed references
			// remain in it.
			foreach (var item in mPlayerItemList)
			{
				GameObject.Destroy(item.Value);
			}

			// Repeats the timer and coroutine stop from OnHide, so destruction also works when
			// OnHide did not run first. The null checks make the repeat harmless when it did.
			if (this.mTimer != null)
			{
				TimerManager.Instance.RemoveTimer(this.mTimer);
				this.mTimer = null;
			}
			if (this.m_hintCoroutine != null)
			{
				 UIManager.instance.StopCoroutine(this.m_hintCoroutine);
				 this.m_hintCoroutine = null;
			}
			this.m_hintQueue.Clear();
			mGameStageInfo = new GameStageInfo();
			mPlayerItemList.Clear();
			mPlayerUIDataDic.Clear();
			wheatPosDic.Clear();
            seatTagDic.Clear();
			// Clears the fly animations, the hint objects, the hint data and the role-invite
			// timers before the base destroy runs.
			CleatFlyAnimationItem();
			ClearHintObj();
			ClearHintInfo();
			ClearTestRoleInviteTimers();
			base.OnDestroy();
		}

		/// <summary>
		/// Does nothing if the list is null, and the loop is skipped if it is empty. Otherwise each
		/// timer is removed from TimerManager and its slot is set to null before the list is
		/// cleared.
		/// </summary>
		private void ClearTestRoleInviteTimers()
        {
            if (_testRoleInviteTimerList != null)
            {
                for (int i = 0; i < _testRoleInviteTimerList.Count; i++)
                {
                    TimerManager.Instance.RemoveTimer(_testRoleInviteTimerList[i]);
                    _testRoleInviteTimerList[i] = null;
                }
                _testRoleInviteTimerList.Clear();
            }
			
        }

		/// <summary>
		/// The order matters. Subscriptions in InitEvent and InitUIListener come before
		/// HandleSCSnapshotDataWhenDlgOpen, so that any event the snapshot raises reaches this
		/// dialog.
		/// </summary>
		public override void OnShow()
		{
			base.OnShow();

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOWWOLF_SPLASH", 0);
			InitEvent();
			InitUIListener();

            GetGiftPack();

            SetSpeakOnOpenUi();
			ReloadGameSpeakUI();

			RefreshInfo(false);
			SetViewThemeInfo();

			_policeRoot.OnShow();

			// Hints and the drawer are reset at the start of every show, and the skill feedback
			// queue left from an earlier show is emptied.
			ClearHintInfo();
			drawer_inRoom.SetHide();

            TableBoardMod.Inst.SkillFeedbackQueue.Clear();
            DrawerAndGiftPackMod.Inst.InGameDrawShow = false;
            // The fight button's parent is enabled here, but the button itself is hidden further
            // down until a handler shows it.
            fightBtn.transform.parent.gameObject.SetActive(true);
            WkRoomAudioTeamMod.Inst.LocalSpeak = false;

            // The child dialogs are parented to the roots captured in InitUINormal. OnHide closes
            // all three.
            DlgWkBarrage._ins.Open(null, dlgWkBarrageRoot);
            DlgWkClientSkillBarrage._ins.Open(null, dlgWkClientSkillBarrageRoot);
			DlgWkRoomTopInfo._ins.Open(null, topInfoRootTrans);

			fightBtn.SetActive(false);
            TableBoardMod.Inst.HandleSCSnapshotDataWhenDlgOpen();
            // Child 1 of the record button is shown only when TableBoardMod.isNewGame is set.
            btnOpenRecord.transform.GetChild(1).gameObject.SetActive(TableBoardMod.isNewGame);
            // In low-memory mode the input button handler is called once with dummy arguments, as
            // if the button had been clicked.
            if(AppConst.isLowMemMode)
                this.OnInputBtnClick(0, 0);

            InitFaceListOnShowDlg();
            this.CheckShowPrivateChatEnter();
		}

		// 不可重复，注册消息事件
		void InitEvent()
		{
			Events.TableBoard.OnSnapDataChanged += this.OnSnapDataChanged;
			Events.TableBoard.OnPhaseIDChanged += this.OnPhaseIDChanged;
			Events.TableBoard.OnDaysChanged += this.OnDaysChanged;
			Events.TableBoard.OnTimeStageChanged += this.OnTimeStageChanged;
			Events.TableBoard.OnSkillInfoChanged += this.OnSkillInfoChanged;
			Events.TableBoard.OnNominateTip += this.OnNominateTip;
			Events.TableBoard.OnVoteValide += this.OnVoteValid;
			Events.TableBoard.OnRoleDeath += this.OnRoleDeath;
			Events.TableBoard.OnVoteResult += this.OnVoteResult;
			Events.TableBoard.OnPhaseParamInfo += this.OnPhaseParamInfo;
			Events.TableBoard.ChangePhaseParamInfo += this.ChangePhaseParamInfo;
			Events.TableBoard.OnHintParamInfo += this.OnHintParamInfo;
			Events.TableBoard.OnNoticeStage += this.OnNoticeStage;
			Events.TableBoard.OnSkipSpeak += this.OnSkipSpeak;
			Events.TableBoard.OnFeedBackEffect += this.OnFeedBackEffect;
			Events.TableBoard.AllAnimationFinish += this.OnAllAnimationFinish;
			Events.TableBoard.OnReadySpeak += this.OnReadySpeak;
			Events.TableBoard.OnPhaseEnd += this.OnPhaseEnd;
			Events.TableBoard.OnClearAnimationHint += this.ClearHintObj;
			Events.TableBoard.CheckDrawBlockBtn += CheckDrawBtnBolck;
			Events.TableBoard.OpenOrUpdateDrawer += this.OpenOrUpdateDrawer;

            Events.TableBoard.OnTrialVoteResult += OnTrialVoteResult;
            Events.TableBoard.OnTrialVoteStart += OnTrialVoteValid;
            Events.TableBoard.OnNominateStart += OnNominateStart;
            Events.TableBoard.OnNominateEnd += OnNominateEnd;
            Events.TableBoard.OnNominatSelect += OnNominatSelect;
            Events.TableBoard.OnNominateResp += OnNominateResp;

            Events.TableBoard.OnShowPartnershipList += OnShowPartnershipList;

            Events.TablePlayer.NoVoteChange += this.OnNovoteNotice;
			Events.TablePlayer.ClearAllMsgObject += this.ClearAllGameObject;
			Events.TablePlayer.RefrenshBuff += this.OnRefrenshBuff;
            Events.TablePlayer.OnTablePlayerInfoChanged += this.OnTablePlayerInfoChanged;
			Events.TablePlayer.OnSkillPerformanceEnd += this.OnSkillPerformanceEnd;
			Events.TablePlayer.OnSkillTargetSelected += this.OnSkillTargetSelected;
			Events.TablePlayer.OnUseSkill += OnUseSkill;
			Events.TablePlayer.NowPlayerSpeakAddTime += SetAddTimeBtnShow;

			Events.WkAgora.SeverOpenMic += this.OnSeverOpenMic;
			Events.Buff.OnBuffDataChanged += this.OnBuffDataChanged;
			Events.PlayerInfo.OnSltTag += OnSltTag;
			Events.PlayerInfo.OnSltStatusTag += OnSltStatusTag;

			// 警长事件注册
			Events.WkPolice.OnSCSuperiorPolice += OnSetSCSuperiorPolice;
			Events.WkPolice.SCPublishPoliceInfo += OnSCPublishPoliceInfo;
			Events.WkPolice.SCBadgeLossInfo += OnSCBadgeLossInfo;
			Events.WkPolice.OnScPolicePkInfo += OnScPolicePkInfo;
			Events.WkPolice.SCPoliceWaterBreak += OnSCPoliceWaterBreak;
			Events.WkPolice.DestroyOrGivePolice += DestroyOrGivePolice;
			Events.WkPolice.ClearAllPkIcon += ClearAllPkIcon;

            Events.DrawerEvent.drawer_update_red_point_item += Drawer_update_red_point_item;

             Events.Room.OnRoomOnline += OnRoomOnline;
		}

		// 不可重复，注册UI交互事件
		void InitUIListener()
		{
			LE_Single<LE_Event_Mgr>.Get().AddEvent("SHOW_GIFT_BARRAGE_WK", OnGiftBarrage);
			LE_Single<LE_Event_Mgr>.Get().AddEvent("Event_SendEmoji_WK", OnSendEmojiSucc);
			LE_Single<LE_Event_Mgr>.Get().AddEvent("JinbiaoSai_Jubao_Shenhe",OpenJinbiaosai_jb_sh);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RecordAnimationUIOpen", CloseRecord);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("GameNotifyMsgUIOpen", CloseRecord);
			LE_Single<LE_Event_Mgr>.Get().AddEvent("RecordInfoClose", OnRecordInfoClose);
			LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshSpeakTypeState", RefreshSpeakTypeState);
			LE_Single<LE_Event_Mgr>.Get().AddEvent("ShowRecordDlg", ShowRecordDlg);
			LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshGameTime", RefreshGameTime);
			LE_Single<LE_Event_Mgr>.Get().AddEvent("PlaySkillSpine", OnPlaySkillSpine);
			LE_Single<LE_Event_Mgr>.Get().AddEvent("MuteSeat", OnMuteSeat);
			LE_Single<LE_Event_Mgr>.Get().AddEvent("ShowGetSkillSpine",OnShowGetSkillSpine);
			LE_Single<LE_Event_Mgr>.Get().AddEvent("ClosePackTimer", OnClosePackTimer);
			LE_Single<LE_Event_Mgr>.Get().AddEvent("NowSpeakSeatChange", OnNowSpeakSeatChange);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ShowRoleInviteResponse", OnShowRoleInviteResponse);

			AMessageProcess.AddMessageListenerNet(-1000, AgoraVolume);
		}

		/// <summary>
		/// The request completes through a callback. It returns early when m_OnOpen is false, so a
		/// reply that arrives after the dialog has closed does not touch its widgets.
		/// </summary>
		void GetGiftPack()
		{
			// 获取当前游戏内背包
			IxsaRa.Singleton<DrawerAndGiftPackMod>.Inst.RequestDrawer_giftPack(()=>
            {
                if(!m_OnOpen)return;
                if (drawerBtn_redPoint!=null)
                {
                    // The drawer button's red point follows the flag that the drawer module
                    // reports after the request.
                    drawerBtn_redPoint.gameObject.SetActive(IxsaRa.Singleton<DrawerAndGiftPackMod>.Inst.GetInit_RedPoint_Drawer());
                }
            });
		}

		/// <summary>
		/// While drawerIcon is active the background click is ignored; otherwise it collapses the
		/// drawer.
		/// </summary>
		void OnBgBtnClick(int a, object b)
		{
			if(drawerIcon.activeSelf == true)
			{		
				return;		
			}
			drawer_inRoom.SetHide();
		}

		/// <summary>
		/// Does nothing when mGameStageInfo is null or the stage is not VOTE, SKILL or Nominate.
		/// </summary>
		void OnCancelBtnClick(int a, object b)
		{
			if (this.mGameStageInfo != null)
			{
                if (this.mGameStageInfo.GameStage == EGameStage.VOTE)
                {
                    // When voting, the stage state is cleared first, then the abandon-vote request
                    // is sent, the action root is hidden and the player backgrounds are reset.
                    this.mGameStageInfo = new GameStageInfo();
                    TableBoardMod.Inst.AbandonVoteReq();
                    this.mGameActionRoot.SetActive(false);
                    this.SetPlayerDefaultBg();
                }
                else if(this.mGameStageInfo.GameStage == EGameStage.SKILL)
                {
                    // SKILL and Nominate share CancelSkillAction, so a nomination is cancelled the
                    // same way as a skill.
                    CancelSkillAction();
                }
                else if(this.mGameStageInfo.GameStage == EGameStage.Nominate)
                {
                    CancelSkillAction();
                }
			}
		}
        #endregion

    }
}
