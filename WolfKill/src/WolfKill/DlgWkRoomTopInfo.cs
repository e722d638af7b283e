/*
 * Runs the top bar shown over a werewolf room or a running game. The bar shows the room id and
 * type, the player's coins, the audience count, a coin-table badge, a reward banner, championship
 * and season markers, rule and tutorial buttons, and a pull-down audience list. Open picks a
 * RoomTopStatus. OnInit binds click handlers and caches widgets by index from the prefab's
 * relatedGameObject array. OnShow adds LE_Event_Mgr and Events.Room listeners, then refreshes
 * every section from the RoomMod singleton; OnHide removes those listeners. The back button and
 * its confirm callbacks choose between standing up, leaving the game, a luxury-room flow, or
 * queueing straight into a new match.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;

namespace WolfKill
{
    /// <summary>
    /// One shared instance lives in _ins, and HideUI, ShowUI and the position getters read the
    /// dialog object through it.
    /// </summary>
    public class DlgWkRoomTopInfo:DlgBase 
    {
        /// <summary>
        /// Set in Open or by SetRoomTopStatus. StartUpShow switches on it in OnShow, and
        /// EnterCdTimeChange acts only when it is Room.
        /// </summary>
        private RoomTopStatus roomTopStatus;

        /// <summary>
        /// Created when the type is first used. Other code and this class's own handlers reach the
        /// dialog and its m_Dlg through this field.
        /// </summary>
        public static DlgWkRoomTopInfo _ins = new DlgWkRoomTopInfo();

        /// <summary>
        /// mLuxuryGo and the four texts after it form one header; mNormalGo and its texts form the
        /// other. SetRoomData and SetMyCoinsInfo write both, and the position getters pick
        /// whichever root is active.
        /// </summary>
        private GameObject mLuxuryGo;
        private UIText mObserverNum1;
        private UIText mCurrencyNum1;
        private UIText mRoomName1;
        private UIText mRoomType1;

        private GameObject mNormalGo;
        private UIText mObserverNum2;
        private UIText mCurrencyNum2;
        private UIText mRoomName2;
        private UIText mRoomType2;

        /// <summary>
        /// The extension area is shown by SetRoomShow and SetGameShow, hidden by SetOverShow, and
        /// toggled directly by OpenOrCloseExtendGroup.
        /// </summary>
        private GameObject mExtend;
        public GameObject mCdObj;
        public GameObject mCsObj;
        public GameObject mRankObj;
        public GameObject mLifeObj;
        public GameObject mCoinGroupObj;
        public GameObject mHotGroup;
        public GameObject mChampionGroup;
        private UIText mText_curency;
        private UIText mText_hot;
        private UIText mChapionText;
        /// <summary>
        /// Visible only while the audience count is above zero. observerRoot exposes it as the
        /// fallback position in GetObserverPosByUid.
        /// </summary>
        private GameObject observer_btnGroup;
        public GameObject observerRoot
        {
            get
            {
                return observer_btnGroup;
            }
        }
        private GameObject _memberRedDot;
        private GameObject _activityRedDot;

        /// <summary>
        /// Backing data for the recycled audience rows. OnItemUpdate indexes it by row, so its
        /// Count must equal the number last passed to itemContent.SetDataNum. OnHide sets it to
        /// null until the next audience result replaces it.
        /// </summary>
        private List<WatchPlayerData> playerDataList = new List<WatchPlayerData>();

        #region 提示
        private GameObject mTipsContentObj;
        private UIText mTipsText;
        private UITimeCountDown mTimeCountDown;
        #endregion

        #region 兑换
        /// <summary>
        /// Filled by OnAutoCoinsExchange and sent back to RoomMod.GetCoinExchange when the
        /// "CoinExchangeConfirm" event arrives.
        /// </summary>
        private ShortMoneyData _exchangeData;
        #endregion

        private GameObject Default_TopInfo;
        private GameObject WatchBattle;

        /// <summary>
        /// True while the audience panel is open. Audience results are ignored while it is false,
        /// and GetObserverPosByUid then falls back to observerRoot.
        /// </summary>
        private bool isOpenWatchUI;
        private UIWrapContent itemContent;
        private GameObject mRewardGroup;
        private GameObject mRewardParent;

        private UIScrollTextExt mRewardCarouselText;

        private UIText mRewardEmptyText;
        private UIImage mTutroialRedImg;

        /// <summary>
        /// Shown in place of observer_btnGroup when the audience count is zero.
        /// </summary>
        private GameObject observer_btnGroup2;

        private GameObject achievementObj;
        private GameObject imgRedCJ;

        private GameObject saishiRuleBtn;
        private GameObject saishiRuleRed;
        private GameObject roomRuleBtn;
        private GameObject roomRuleRed;

        /// <summary>
        /// Loads the prefab, then chooses the status. A RoomTopStatus argument is used as given,
        /// and any other non-null argument keeps the previous status. With null, GameState ROOM
        /// gives Room and every other state gives Game.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            base.LoadPrefab("DlgWkRoomTopInfo", closeF, trs, "");
            if (param != null)
            {
                if (param is RoomTopStatus)
                {
                    roomTopStatus = (RoomTopStatus)param;
                }
            }
            else
            {
                if (GameState.CurrentState.State == EWKStates.ROOM)
                {
                    roomTopStatus = RoomTopStatus.Room;
                }
                else
                {
                    roomTopStatus = RoomTopStatus.Game;
                }
            }
        }
       

        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Runs after the prefab loads. It binds the handlers and caches the widgets that OnShow
        /// and all later handlers depend on.
        /// </summary>
        public override void OnInit(GameObject Go)
        {
            InitEvent();
            InitUIObjs();

        }

        /// <summary>
        /// SetEvent takes an event code, a control id and a handler. Controls 4 to 6 reuse the
        /// handlers of 1 to 3, and controls 300 and 400 both open the tutorial. In dev builds,
        /// control 3 also gets codes 11, 13 and 14, which drive the long-press timer that opens the
        /// debug view.
        /// </summary>
        void InitEvent()
        {

            // 底部按钮
            SetEvent(10, 1, OnBackBtnClick);
            SetEvent(10, 2, OnRoomBtnClick);
            SetEvent(10, 3, OnSetBtnClick);
            if (AppConst.IS_DEV)
            {
                SetEvent(11, 3, OnSetBtnPressBegin);
                SetEvent(13, 3, OnSetBtnPressHold);
                SetEvent(14, 3, OnSetBtnPressHoldEnd);
            }

            SetEvent(10, 4, OnBackBtnClick);
            SetEvent(10, 5, OnRoomBtnClick);
            SetEvent(10, 6, OnSetBtnClick);
            SetEvent(10, 7, OnWatchBtnClick);
            SetEvent(10, 8, OnRoomActivityBtnClick);
            SetEvent(10, 9, OnSaishiRuleBtnClick);
            SetEvent(10, 10, OnRoomRuleBtnClick);
            SetEvent(10, 110, OnCareerSystemClick);
            SetEvent(10, 120, OnClickBtnAchievement);

            // 上方信息
            SetEvent(10, 200, OnCoinSettingClick);
            SetEvent(10, 100, OnRankClick);
            SetEvent(10, 300, OnRoomTutorial);
            SetEvent(10, 400, OnRoomTutorial);
            SetEvent(10, 500, OnOfferRewardClick);


            // 观察
            SetEvent(10, 1001, OnClick_CloseBtn);
            SetEvent(10, 1002, OnClick_PlayerBtn);
            SetEvent(10, 1003, OnClick_StandUpBtn);
            // Code 53 on control 1004 delivers row-refresh requests from the recycled audience
            // list to OnItemUpdate.
            SetEvent(53, 1004, OnItemUpdate);


            Events.Room.OnAudienceCountChanged += OnAudienceCountChanged;
            Events.Room.OnAutoCoinsExchange += OnAutoCoinsExchange;
        }

        /// <summary>
        /// Each index below is a fixed slot in the prefab's relatedGameObject list. Inserting or
        /// reordering entries in the prefab shifts every mapping after that point.
        /// </summary>
        void InitUIObjs()
        {
            var relatedGameObject = m_Dlg.relatedGameObject;
            mLuxuryGo = relatedGameObject[0];
            mObserverNum1 = relatedGameObject[1].GetComponent<UIText>();
            mCurrencyNum1 = relatedGameObject[2].GetComponent<UIText>();
            mRoomName1 = relatedGameObject[3].GetComponent<UIText>();
            mRoomType1 = relatedGameObject[4].GetComponent<UIText>();

            mNormalGo = relatedGameObject[5];
            mObserverNum2 = relatedGameObject[6].GetComponent<UIText>();
            mCurrencyNum2 = relatedGameObject[7].GetComponent<UIText>();
            mRoomName2 = relatedGameObject[8].GetComponent<UIText>();
            mRoomType2 = relatedGameObject[9].GetComponent<UIText>();

            mExtend = relatedGameObject[10];
            mCdObj = relatedGameObject[11];
            mRankObj = relatedGameObject[12];
            mLifeObj = relatedGameObject[13];
            mCoinGroupObj = relatedGameObject[14];
            mHotGroup = relatedGameObject[15];
            mText_curency = relatedGameObject[16].GetComponent<UIText>();
            mText_hot = relatedGameObject[17].GetComponent<UIText>();

            observer_btnGroup = relatedGameObject[18];

            _memberRedDot = relatedGameObject[19];
            _activityRedDot = relatedGameObject[20];

            mTipsContentObj = relatedGameObject[21];
            mTipsText = relatedGameObject[22].GetComponent<UIText>();
            mTimeCountDown = relatedGameObject[23].GetComponent<UITimeCountDown>();

            Default_TopInfo = relatedGameObject[24];
            WatchBattle = relatedGameObject[25];
            itemContent = relatedGameObject[26].GetComponent<UIWrapContent>();

            mCsObj = relatedGameObject[27];
            // Starts hidden and is shown only by GetSeasonInfo when the server reports a season.
            mCsObj.SetActive(false);

            mChampionGroup = relatedGameObject[28];
            mChapionText = relatedGameObject[29].GetComponent<UIText>();

            mRewardGroup = relatedGameObject[30];
            mRewardParent = relatedGameObject[31];
            mRewardCarouselText = mRewardParent.GetComponent<UIScrollTextExt>();
            mRewardEmptyText = relatedGameObject[32].GetComponent<UIText>();

            mTutroialRedImg = relatedGameObject[33].GetComponent<UIImage>();
            observer_btnGroup2 = relatedGameObject[34];
            achievementObj = relatedGameObject[35];
            imgRedCJ = relatedGameObject[36];

            saishiRuleBtn = relatedGameObject[37];
            saishiRuleRed = relatedGameObject[38];
            roomRuleBtn = relatedGameObject[39];
            roomRuleRed = relatedGameObject[40];

            // Both rule buttons start hidden. RefreshRuleBtn in OnShow decides which one, if any,
            // appears.
            saishiRuleBtn.SetActive(false);
            roomRuleBtn.SetActive(false);
            
        }

        /// <summary>
        /// Listeners are added before the refresh calls so that events raised afterwards reach
        /// handlers such as RefreshMemberRedDot. The remaining steps then rebuild each section from
        /// RoomMod's current data.
        /// </summary>
        public override void OnShow()
        {
            LE_Event_Mgr.Get().DispatchEvent("UI_SHOWWOLF_SPLASH", 0);

            base.OnShow();

            InitEventListener();
            // Asks RoomMod for the star-rise red-dot data that RefreshMemberRedDot reads.
            IxsaRa.Singleton<RoomMod>.Inst.GetBaseInfo_upStarRedDotType();

            SetRoomData();

            StartUpShow();
            SetLayout();

            RefreshMemberRedDot();
            // Passes the cached score object. RefreshRoomActivity does nothing when this is null.
            RefreshRoomActivity(IxsaRa.Singleton<RoomMod>.Inst.SCPermanentRoomScore);
            RefreshChampion();
            RefreshTutorial();
            RefreshRuleBtn();
            // Drops rows left from the previous showing and reactivates the list container that
            // OnHide deactivated.
            itemContent.DestroyOldItem();
            itemContent.gameObject.SetActive(true);
            // Runs after RefreshRoomActivity, so the hot group stays hidden on show until a later
            // "RefreshRoomActivity" event turns it on.
            mHotGroup.SetActive(false);
            // Every showing starts with the audience panel closed and the default top info
            // visible.
            OnTopInfo_watchBattleChanged(false);
            GetSeasonInfo();
            OnRoomShowPaiMing();
            OnRoomShowAchievement(null);
        }


        void InitEventListener()
        {
            LE_Event_Mgr.Get().AddEvent("RefreshMemberRedDot", RefreshMemberRedDot);
            LE_Event_Mgr.Get().AddEvent("RefreshRoomActivity", RefreshRoomActivity);
            LE_Event_Mgr.Get().AddEvent("EnterCdTimeChange", EnterCdTimeChange);
            LE_Event_Mgr.Get().AddEvent("RoomNeedCoinChange", RoomNeedCoinChange);
            LE_Event_Mgr.Get().AddEvent("CoinExchangeConfirm", CoinExchangeConfirm);
            LE_Event_Mgr.Get().AddEvent("UI_RefreshTopInfoCoin", RefreshTopInfoCoin);
            LE_Event_Mgr.Get().AddEvent("OpenCommonRoomConfig", OpenCommonRoomConfig);
            LE_Event_Mgr.Get().AddEvent("BossCreateDeskIDSuccess", OnBossCreateDeskID);
            LE_Event_Mgr.Get().AddEvent("OnRoomShowPaiMing", OnRoomShowPaiMing);
            LE_Event_Mgr.Get().AddEvent("OnRoomJinBiUpdate", OnRoomJinBiUpdate);
            LE_Event_Mgr.Get().AddEvent("Achievement_RefreshTopBtn", OnRoomShowAchievement);

            // 隐藏顶部UI监听事件
            LE_Event_Mgr.Get().AddEvent("HideTopInfo", HideUI);
            LE_Event_Mgr.Get().AddEvent("ShowTopInfo", ShowUI);

            Events.Room.OnStandUpSuccess += OnStandUpSuccess;
            Events.Room.OnAudienceListResult += OnAudienceListResult;
            Events.Room.OnTopInfo_watchBattleChanged += OnTopInfo_watchBattleChanged;
        }
        /// <summary>
        /// Forces the size fitters to recompute widths for texts that SetRoomData has just written.
        /// </summary>
        void SetLayout()
        {
            mText_curency.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            mText_hot.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            mCurrencyNum1.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            mObserverNum1.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            observer_btnGroup.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
        }

        /// <summary>
        /// In matching rooms the season marker is hidden without a request. Otherwise RoomMod
        /// answers asynchronously; the callback drops the reply if the dialog closed in the
        /// meantime, and shows the marker only for a seasonId above zero, so an id of 0 or a null
        /// reply hides it.
        /// </summary>
        private void GetSeasonInfo()
        {
            if (IxsaRa.Singleton<RoomMod>.Inst.IsMatching())
            {
                mCsObj.SetActive(false);
                return;
            }
            IxsaRa.Singleton<RoomMod>.Inst.GetSeasonInfo((data) =>
            {
                if (!m_OnOpen)
                {
                    return;
                }

                if (data == null)
                {
                    mCsObj.SetActive(false);
                    return;
                }

                mCsObj.SetActive(data.seasonId > 0);
            });
        }

        /// <summary>
        /// Swaps the default top info for the audience panel. Opening the panel requests a fresh
        /// audience list, which returns through OnAudienceListResult.
        /// </summary>
        void OnTopInfo_watchBattleChanged(bool isOpen)
        {
            Default_TopInfo.SetActive(!isOpen);
            WatchBattle.SetActive(isOpen);
            isOpenWatchUI = isOpen;
            if (isOpen)
            {
                IxsaRa.Singleton<RoomMod>.Inst.OnRequestAudienceList();
            }
        }

        /// <summary>
        /// Removes every listener that InitEventListener added, plus the two Events.Room handlers
        /// that InitEvent subscribed. It also clears the recycled rows, and sets playerDataList to
        /// null, which OnShow does not rebuild.
        /// </summary>
        public override void OnHide(int Code)
        {
            base.OnHide(Code);

            LE_Event_Mgr.Get().DelEvent("RefreshMemberRedDot", RefreshMemberRedDot);
            LE_Event_Mgr.Get().DelEvent("RefreshRoomActivity", RefreshRoomActivity);
            LE_Event_Mgr.Get().DelEvent("EnterCdTimeChange", EnterCdTimeChange);
            LE_Event_Mgr.Get().DelEvent("RoomNeedCoinChange", RoomNeedCoinChange);
            LE_Event_Mgr.Get().DelEvent("CoinExchangeConfirm", CoinExchangeConfirm);
            LE_Event_Mgr.Get().DelEvent("UI_RefreshTopInfoCoin", RefreshTopInfoCoin);
            LE_Event_Mgr.Get().DelEvent("OpenCommonRoomConfig", OpenCommonRoomConfig);
            LE_Event_Mgr.Get().DelEvent("BossCreateDeskIDSuccess", OnBossCreateDeskID);
            LE_Event_Mgr.Get().DelEvent("OnRoomShowPaiMing", OnRoomShowPaiMing);
            LE_Event_Mgr.Get().DelEvent("OnRoomJinBiUpdate", OnRoomJinBiUpdate);
            LE_Event_Mgr.Get().DelEvent("Achievement_RefreshTopBtn", OnRoomShowAchievement);
            Events.Room.OnAudienceCountChanged -= OnAudienceCountChanged;
            Events.Room.OnAutoCoinsExchange -= OnAutoCoinsExchange;
            Events.Room.OnTopInfo_watchBattleChanged -= OnTopInfo_watchBattleChanged;

            Events.Room.OnStandUpSuccess -= OnStandUpSuccess;
            Events.Room.OnAudienceListResult -= OnAudienceListResult;
            
            LE_Event_Mgr.Get().DelEvent("HideTopInfo", HideUI);
            LE_Event_Mgr.Get().DelEvent("ShowTopInfo", ShowUI);
            itemContent.DestroyOldItem();
            itemContent.gameObject.SetActive(false);
            playerDataList = null;
        }

        /// <summary>
        /// Shows the member red dot if any of the three RoomMod flags is set. The argument is
        /// ignored, so the method works both as an event handler and as a direct call.
        /// </summary>
        private void RefreshMemberRedDot(object b = null)
        {
            _memberRedDot.SetActive(
                IxsaRa.Singleton<RoomMod>.Inst.IsHasStarRiseRedDot || 
                IxsaRa.Singleton<RoomMod>.Inst.IsHasMemberRedDot || 
                IxsaRa.Singleton<RoomMod>.Inst.HavaRenewRedDot
                );
        }

        /// <summary>
        /// The payload must be an SCPermanentRoomScore, and null is ignored. The activity red dot
        /// needs both the server's RedDot flag and the local player being the room owner. The
        /// group's layout is then rebuilt immediately so that a changed score width applies in the
        /// same frame; the rebuild runs once for each LayoutGroup found under it.
        /// </summary>
        private void RefreshRoomActivity(object b = null)
        {
            if (b == null)
            {
                return;
            }

            SCPermanentRoomScore scPermanentRoomScore = (SCPermanentRoomScore)b;

            mHotGroup.SetActive(scPermanentRoomScore.IsShow);

            mText_hot.SetText(CommonUIUtils.FormatNumber(scPermanentRoomScore.Score));
            _activityRedDot.SetActive(scPermanentRoomScore.RedDot && IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo.RoomOwner);
            RectTransform rect = mHotGroup.GetComponent<RectTransform>();
            LayoutGroup[] layoutGroups = rect.GetComponentsInChildren<LayoutGroup>();
            if (layoutGroups != null)
            {
                for (int i = 0; i < layoutGroups.Length; i++)
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
                }
            }
        }

        /// <summary>
        /// The label follows KMatchSession: session 1 gives "第1场", session 2 gives "第2场", and 3 or
        /// more gives "决赛". Outside championship matching the whole group is hidden.
        /// </summary>
        void RefreshChampion()
        {
            if (IxsaRa.Singleton<RoomMod>.Inst.IsChampionshipMatching())
            {
                mChampionGroup.SetActive(true);
                mChapionText.SetText(IxsaRa.Singleton<JinBiaoSaiMod>.Inst.KMatchSession >= 3 ? "决赛" : string.Format("第{0}场", IxsaRa.Singleton<JinBiaoSaiMod>.Inst.KMatchSession));
                RectTransform rect = mChampionGroup.GetComponent<RectTransform>();
                LayoutGroup[] layoutGroups = rect.GetComponentsInChildren<LayoutGroup>();
                if (layoutGroups != null)
                {
                    for (int i = 0; i < layoutGroups.Length; i++)
                    {
                        LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
                    }
                }
            }
            else
            {
                mChampionGroup.SetActive(false);
            }
        }

        void RefreshTutorial()
        {
            // Uses one PlayerPrefs key per table board; for example, board 12 reads
            // "room_tutorial_12". A missing key reads as 0 (unread) and turns the red dot on.
            // OnRoomTutorial writes 1 once a tutorial has loaded.
            var readTutorial = PlayerPrefs.GetInt(string.Format("room_tutorial_{0}", IxsaRa.Singleton<RoomMod>.Inst.RoomTableBoardId), 0);
            if (mTutroialRedImg != null)
            {
                mTutroialRedImg.gameObject.SetActive(readTutorial == 0);
            }
        }

        /// <summary>
        /// There are three cases. In championship matching both buttons are hidden. If competition
        /// rule info exists, its button shows with its red dot on every time. Otherwise the room
        /// rule button shows.
        /// </summary>
        void RefreshRuleBtn()
        {
            if (IxsaRa.Singleton<RoomMod>.Inst.IsChampionshipMatching())
            {
                saishiRuleBtn.SetActive(false);
                roomRuleBtn.SetActive(false);
            }
            else if (IxsaRa.Singleton<RoomMod>.Inst.saiRuleInfo != null)
            {
                roomRuleBtn.SetActive(false);
                saishiRuleBtn.SetActive(true);
                saishiRuleRed.SetActive(true);
            }
            else
            {
                roomRuleBtn.SetActive(true);
                saishiRuleBtn.SetActive(false);
            }
        }

        private void SetMidInfo()
        {
            // A negative value means no countdown, so the coin badge and reward are shown right
            // away. Any value of 0 or more, exactly 0 included, takes the countdown branch: those
            // sections stay hidden until the timer's callback, which does the same work as the
            // negative branch.
            float cdTime = IxsaRa.Singleton<RoomMod>.Inst.GetEnterCdTime();

            if (cdTime < 0)
            {
                mTipsContentObj.SetActive(false);
                // 没有CD时间或cd时间已走完，才会提示金币识别
                SetRoomCoinTable();
                SetRoomReward();
            }
            else
            {
                mTipsContentObj.SetActive(true);
                mCoinGroupObj.SetActive(false);
                mRewardGroup.SetActive(false);
                mTimeCountDown.SetTimer(cdTime, () =>
                {
                    mTipsContentObj.SetActive(false);
                    SetRoomCoinTable();
                    SetRoomReward();
                });
            }

        }


        /// <summary>
        /// The badge needs NeedCoins above 0 and a state other than GAME. The text is written
        /// either way, so a hidden badge still holds the current amount.
        /// </summary>
        void SetRoomCoinTable()
        {
            mCoinGroupObj.SetActive(IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.RoomInfo.NeedCoins > 0 &&
                                    GameState.CurrentState.State != EWKStates.GAME);
            mText_curency.SetText(IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.RoomInfo.NeedCoins.ToString());
        }

        /// <summary>
        /// Returns without changing anything if the board has no config or the snapshot has no
        /// reward data. The group shows only for boards with more than 6 seats (for example 9 or
        /// 12), outside GAME, with no coin requirement, and not offline. A posted reward scrolls
        /// its amount and poster's name; otherwise the empty-state text shows.
        /// </summary>
        private void SetRoomReward()
        {
            ConfTableBoardBase table = ConfTableBoardBase.Get(IxsaRa.Singleton<RoomMod>.Inst.RoomTableBoardId);
            if (table == null)
            {
                return;
            }
            if (IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.BossCreateDesk == null || IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.BossCreateDesk.RewardInfo == null)
            {
                return;
            }
            bool isShow = table.number > 6 &&
                          GameState.CurrentState.State != EWKStates.GAME &&
                          IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.RoomInfo.NeedCoins == 0 &&
                          !IxsaRa.Singleton<RoomMod>.Inst.IsOfflineRoom();
            mRewardGroup.SetActive(isShow);
            if (isShow)
            {
                if (IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.BossCreateDesk.IsPushMoney)
                {
                    mRewardParent.SetActive(true);
                    mRewardCarouselText.gameObject.SetActive(true);
                    mRewardCarouselText.enabled = true;
                    mRewardCarouselText.ResetText(string.Format(WkStrHelper.GetSafeStr(10180089), IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.BossCreateDesk.RewardInfo.Money, IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.BossCreateDesk.RewardInfo.UserName));
                    mRewardEmptyText.gameObject.SetActive(false);
                }
                else
                {
                    mRewardEmptyText.gameObject.SetActive(true);
                    mRewardEmptyText.SetText(WkStrHelper.GetSafeStr(10180088));
                    mRewardParent.SetActive(false);
                    mRewardCarouselText.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Nothing happens without reward data. If a reward is posted by someone else, a message
        /// appears. If the local player posted it, the interrupt info is requested. If no reward is
        /// posted, room settings are fetched with mode 2.
        /// </summary>
        void OnOfferRewardClick(int a, object b)
        {
            Debugger.LogError("Click OfferReward");
            if (IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.BossCreateDesk == null)
            {
                return;
            }

            if (IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.BossCreateDesk.IsPushMoney)
            {
                if (IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.BossCreateDesk.RewardInfo.UserId != Selrevio.Const.Store.userData.uid)
                {
                    DlgWkMessage._ins.Open(null, null, "已发布奖励");
                    return;
                }
                IxsaRa.Singleton<RoomMod>.Inst.GetRewardInterruptInfo();
            }
            else
            {
                IxsaRa.Singleton<RoomMod>.Inst.GetRoomSetInfo(2);
            }
        }

        /// <summary>
        /// The payload is only checked for null. The countdown value itself is read again from
        /// RoomMod inside SetMidInfo, and the update is skipped unless the status is Room.
        /// </summary>
        private void EnterCdTimeChange(object b = null)
        {
            if (b == null)
            {
                return;
            }

            if (roomTopStatus != RoomTopStatus.Room)
            {
                return;
            }

            SetMidInfo();
        }

        /// <summary>
        /// The payload is the new coin requirement. A positive value schedules a one-shot toast
        /// after 1 second. The badge needs an entry countdown of 0 or less, a positive requirement,
        /// and a state other than GAME. The text is read from the snapshot, not from the payload.
        /// </summary>
        private void RoomNeedCoinChange(object b = null)
        {
            if (b == null)
            {
                return;
            }

            int needCoins = Convert.ToInt32(b);

            if (needCoins > 0)
            {
                TimerManager.Instance.CreateTimer(TimerType.ONCEINTERVAL_TIMER, false, 1f, () =>
                {
                    CommonUIUtils.ShowToast(string.Format(string.Format("本房间开启了{0}档的金币桌", needCoins)));
                });
            }
            mCoinGroupObj.SetActive(IxsaRa.Singleton<RoomMod>.Inst.GetEnterCdTime() <= 0 && needCoins > 0 && GameState.CurrentState.State != EWKStates.GAME);
            mText_curency.SetText(IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.RoomInfo.NeedCoins.ToString());
        }

        /// <summary>
        /// Also set by SetRoomShow and SetGameShow from the same RoomMod flag.
        /// </summary>
        void OnRoomShowPaiMing(object b = null)
        {
            bool show = IxsaRa.Singleton<RoomMod>.Inst.isShowPaiMing;
            
            mRankObj.SetActive(show);
        }

        /// <summary>
        /// A coin update reruns SetRoomData, which also rewrites the room id, type and audience
        /// count.
        /// </summary>
        void OnRoomJinBiUpdate(object b = null)
        {
            SetRoomData();
        }

        /// <summary>
        /// The red dot is updated only while the button is visible. A hidden button keeps its last
        /// red-dot state.
        /// </summary>
        void OnRoomShowAchievement(object obj)
        {
            RoomMod mod = IxsaRa.Singleton<RoomMod>.Inst;
            var show = mod.showAchievementBtn;
            achievementObj.SetActive(show);
            if (show)
            {
                imgRedCJ.SetActive(mod.showAchievementRed);
            }
        }

        void StartUpShow()
        {
            // None leaves every widget as it was.
            switch (roomTopStatus)
            {
                case RoomTopStatus.Room:
                    SetRoomShow();
                    break;
                case RoomTopStatus.Game:
                    SetGameShow();
                    break;
                case RoomTopStatus.Over:
                    SetOverShow();
                    break;
                case RoomTopStatus.None:
                    break;
            }
        }

        /// <summary>
        /// Only stores the value. It takes effect at the next OnShow or EnterCdTimeChange.
        /// </summary>
        public void SetRoomTopStatus(RoomTopStatus status)
        {
            roomTopStatus = status;
        }

        /// <summary>
        /// Unlike SetGameShow, this runs SetMidInfo, so the countdown, coin badge and reward banner
        /// are chosen from room data. Both routines hide the cd and life objects.
        /// </summary>
        public void SetRoomShow()
        {
            mExtend.SetActive(true);
            mRankObj.SetActive(IxsaRa.Singleton<RoomMod>.Inst.isShowPaiMing);
            mCdObj.SetActive(false);
            mLifeObj.SetActive(false);
            SetMidInfo();
        }

        public void SetOverShow()
        {
            // The null check allows this call before OnInit has cached the widgets.
            if (mExtend == null)
            {
                return;
            }

            mExtend.SetActive(false);
        }

        /// <summary>
        /// In a game, the coin badge and tips are hidden directly and the reward banner is left
        /// untouched.
        /// </summary>
        public void SetGameShow()
        {
            mExtend.SetActive(true);
            mRankObj.SetActive(IxsaRa.Singleton<RoomMod>.Inst.isShowPaiMing);
            mCdObj.SetActive(false);
            mLifeObj.SetActive(false);
            mCoinGroupObj.SetActive(false);
            mTipsContentObj.SetActive(false);
        }

        void SetRoomData()
        {
            // Both headers get the room id. In match-limited rooms the id labels are hidden.
            mRoomName1.text = IxsaRa.Singleton<RoomMod>.Inst.RoomID.ToString();
            mRoomName2.text = IxsaRa.Singleton<RoomMod>.Inst.RoomID.ToString();
            if (IxsaRa.Singleton<RoomMod>.Inst.IsMatchRoomLimit())
            {
                mRoomName1.gameObject.SetActive(false);
                mRoomName2.gameObject.SetActive(false);
            }
            SetMyCoinsInfo();
            string room_wan = IxsaRa.Singleton<RoomMod>.Inst.GetRoomType();
            // An empty type from RoomMod falls back to the fixed "6人狼人杀" label.
            mRoomType1.text = string.IsNullOrEmpty(room_wan) ? "6人狼人杀" : room_wan;
            mRoomType2.text = string.IsNullOrEmpty(room_wan) ? "6人狼人杀" : room_wan;
            // Passes the cached audience count through the change handler so the count texts and
            // the two observer groups agree with it.
            OnAudienceCountChanged(IxsaRa.Singleton<RoomMod>.Inst.audienceCount);
        }

        void SetMyCoinsInfo()
        {
            // Uses RoomMod's preformatted coin string when it has one. An empty string falls back
            // to the raw CoinCount.
            string myCoins = IxsaRa.Singleton<WkCurrencyMod>.Inst.CoinCountStr;
            if (string.IsNullOrEmpty(myCoins))
            {
                myCoins = IxsaRa.Singleton<WkCurrencyMod>.Inst.CoinCount.ToString();
            }

            mCurrencyNum1.SetText(myCoins);
            if (mCurrencyNum1.GetComponent<ContentSizeFitter>() != null)
            {
                mCurrencyNum1.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            }
            mCurrencyNum2.SetText(myCoins);
            if (mCurrencyNum2.GetComponent<ContentSizeFitter>() != null)
            {
                mCurrencyNum2.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            }
        }

        /// <summary>
        /// In GAME, a BCT game hands off to BctBackClickHandle. An unseated player or an audience
        /// member stands up, then either enters the luxury flow (when LuxuryGameMod has a room id
        /// above 0) or stops the game. With the settlement dialog open, the player stands up and
        /// leaves. Otherwise a confirm dialog opens; its text id depends on fake death, and
        /// confirming runs RightComfirmFunc. In ROOM, a player with a posted reward gets
        /// DlgDeluxeOfferRewardLeave instead of leaving. Any other state does nothing.
        /// </summary>
        private void OnBackBtnClick(int a, object b)
        {
            if (GameState.CurrentState.State == EWKStates.GAME)
            {
                if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
                {
                    BctBackClickHandle();
                    return;
                }
                TablePlayer self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
                if (self == null || self.IsAudience())
                {
                    IxsaRa.Singleton<RoomMod>.Inst.RequestStandUp();
                    if (IxsaRa.Singleton<LuxuryGameMod>.Inst.RoomId > 0)
                    {
                        IxsaRa.Singleton<LuxuryGameMod>.Inst.EnterLuxuryEvent(true);
                        return;
                    }
                    WolfKillGame.Instance.StopGame();
                }
                else if (UIManager.instance.IsUIOpen(nameof(DlgWkGamingSettlement)))
                {
                    IxsaRa.Singleton<RoomMod>.Inst.RequestStandUp();
                    WolfKillGame.Instance.StopGame();
                }
                else
                {
                    CommonUIUtils.ShowDialogCommon(IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelfIsFakeDeath()? 10160224: 10180004, 10180002, 10180001, RightComfirmFunc);
                }
            }
            else if (GameState.CurrentState.State == EWKStates.ROOM)
            {
                if (IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.BossCreateDesk != null &&
                    IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.BossCreateDesk.IsPushMoney &&
                    IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.BossCreateDesk.RewardInfo != null &&
                    IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.BossCreateDesk.RewardInfo.UserId == Selrevio.Const.Store.userData.uid)
                {
                    DlgDeluxeOfferRewardLeave._ins.Open();
                    return;
                }
                IxsaRa.Singleton<RoomMod>.Inst.RequestStandUp();
                if (IxsaRa.Singleton<LuxuryGameMod>.Inst.RoomId > 0)
                {
                    IxsaRa.Singleton<LuxuryGameMod>.Inst.EnterLuxuryEvent(true);
                    return;
                }
                WolfKillGame.Instance.StopGame();
            }
        }

        private void BctBackClickHandle()
        {
            // Follows the GAME branch of OnBackBtnClick without the luxury-room check. When
            // BctGameMod.isHasVote is set, a different dialog opens and confirming runs
            // BctRightComfirmFunc.
            TablePlayer self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self == null || self.IsAudience())
            {
                IxsaRa.Singleton<RoomMod>.Inst.RequestStandUp();
                WolfKillGame.Instance.StopGame();
               
            }
            else if (UIManager.instance.IsUIOpen(nameof(DlgWkGamingSettlement)))
            {
                IxsaRa.Singleton<RoomMod>.Inst.RequestStandUp();
                WolfKillGame.Instance.StopGame();
            }
            else
            {
                if (IxsaRa.Singleton<BctGameMod>.Inst.isHasVote)
                {
                    CommonUIUtils.ShowDialogCommon(10160205, 10180002, 10180001, BctRightComfirmFunc);
                    return;
                }

                CommonUIUtils.ShowDialogCommon(10180004, 10180002, 10180001, RightComfirmFunc);
            }
        }

        private void RightComfirmFunc()
        {
            // The player queues straight into a new match only if all four hold: not a teacher,
            // not match-room-limited, quitRematchAllow equal to 1 on the current board, and dead
            // in the game. Every other case stands up and stops the game.
            TablePlayer self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            bool isTeacher = IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo != null && IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo.isTeacher;
            bool reMatchRoomNum = IxsaRa.Singleton<RoomMod>.Inst.IsMatchRoomLimit();
            var curBoard = ConfTableBoardBase.Get(IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.BoardId);
            bool quitRematchAllow = curBoard != null && curBoard.quitRematchAllow == 1;
            if (!isTeacher && !reMatchRoomNum && quitRematchAllow && self.IsDead)
            {
                IxsaRa.Singleton<RoomMod>.Inst.RequestStandUp();
                int nowRoomNum = curBoard != null ? curBoard.number : 6;
                int gameArea = curBoard != null ? curBoard.sn : 49;
                int roomType;
                // Maps the seat count to an entry type: 6 gives RoomType6P, 9 gives RoomType9P, 12
                // gives RoomType12P, and any other count, such as 10, falls back to RoomType6P.
                switch (nowRoomNum)
                {
                    case 6:
                        roomType = (int)EnterRoomType.RoomType6P;
                        break;
                    case 9:
                        roomType = (int) EnterRoomType.RoomType9P;
                        break;
                    case 12:
                        roomType = (int) EnterRoomType.RoomType12P;
                        break;
                    default:
                        roomType = (int) EnterRoomType.RoomType6P;
                        break;
                }
                
                // On success, marks the rematch, shows a 15-second wait dialog, fills
                // AppConst._gameParamInfo with seat count, area, type and room id, then connects.
                // For a 9-seat board this gives roleNum 9 and RoomType9P. On failure it stands up
                // and stops the game.
                IxsaRa.Singleton<RoomMod>.Inst.CanEnterWkRoom(nowRoomNum, () =>
                {
                    IxsaRa.Singleton<RoomMod>.Inst.IsReMatchGame = true;
                    DlgWkWait._ins.Open(null, null, new object[] { 15f, WkStrHelper.GetSafeStr(10180006) });
                    AppConst._gameParamInfo["roleNum"] = nowRoomNum;
                    AppConst._gameParamInfo["gameArea"] = gameArea.ToString();
                    AppConst._gameParamInfo["roomType"] = roomType;
                    AppConst._gameParamInfo["roomId"] = -999;
                    IxsaRa.Singleton<NetMod>.Inst.ConnectGame();
                }, () =>
                {
                    IxsaRa.Singleton<RoomMod>.Inst.RequestStandUp();
                    WolfKillGame.Instance.StopGame();
                });
            }
            else
            {
                IxsaRa.Singleton<RoomMod>.Inst.RequestStandUp();
                WolfKillGame.Instance.StopGame();
            }
        }
        private void BctRightComfirmFunc()
        {
            // Runs the same checks and steps as RightComfirmFunc. It is the confirm callback of
            // the dialog shown when BctGameMod.isHasVote is set.
            TablePlayer self = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            bool isTeacher = IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo != null && IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo.isTeacher;
            bool reMatchRoomNum = IxsaRa.Singleton<RoomMod>.Inst.IsMatchRoomLimit();
            var curBoard = ConfTableBoardBase.Get(IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.BoardId);
            bool quitRematchAllow = curBoard != null && curBoard.quitRematchAllow == 1;
            if (!isTeacher && !reMatchRoomNum && quitRematchAllow && self.IsDead)
            {
                IxsaRa.Singleton<RoomMod>.Inst.RequestStandUp();
                int nowRoomNum = curBoard != null ? curBoard.number : 6;
                int gameArea = curBoard != null ? curBoard.sn : 49;
                int roomType;
                switch (nowRoomNum)
                {
                    case 6:
                        roomType = (int)EnterRoomType.RoomType6P;
                        break;
                    case 9:
                        roomType = (int)EnterRoomType.RoomType9P;
                        break;
                    case 12:
                        roomType = (int)EnterRoomType.RoomType12P;
                        break;
                    default:
                        roomType = (int)EnterRoomType.RoomType6P;
                        break;
                }

                IxsaRa.Singleton<RoomMod>.Inst.CanEnterWkRoom(nowRoomNum, () =>
                {
                    IxsaRa.Singleton<RoomMod>.Inst.IsReMatchGame = true;
                    DlgWkWait._ins.Open(null, null, new object[] { 15f, WkStrHelper.GetSafeStr(10180006) });
                    AppConst._gameParamInfo["roleNum"] = nowRoomNum;
                    AppConst._gameParamInfo["gameArea"] = gameArea.ToString();
                    AppConst._gameParamInfo["roomType"] = roomType;
                    AppConst._gameParamInfo["roomId"] = -999;
                    IxsaRa.Singleton<NetMod>.Inst.ConnectGame();
                }, () =>
                {
                    IxsaRa.Singleton<RoomMod>.Inst.RequestStandUp();
                    WolfKillGame.Instance.StopGame();
                });
            }
            else
            {
                IxsaRa.Singleton<RoomMod>.Inst.RequestStandUp();
                WolfKillGame.Instance.StopGame();
            }
        }
        private void OnRoomBtnClick(int a, object b)
        {
            // Reports the click through DaDianSystem.DaDian. Permanent rooms then fetch base info,
            // and every other room type fetches its select-room extension.
            DaDianSystem.DaDian(new KeyValue<string, int>("click", 3), "welf_home", "welf_home", "");
            if (IxsaRa.Singleton<RoomMod>.Inst.RoomCreateType == RoomCreateType.PermanentRoom)
            {
                IxsaRa.Singleton<RoomMod>.Inst.GetBaseInfo(true);
            }
            else
            {
                IxsaRa.Singleton<RoomMod>.Inst.GetSelectRoomExtend(true);
            }
        }
        private void OnRoomActivityBtnClick(int a, object b)
        {
            DlgRoomActivity._ins.Open();
        }
        private void OnSaishiRuleBtnClick(int a, object b)
        {
            // Does nothing without rule info. Opening the rule turns its red dot off, but
            // RefreshRuleBtn turns it on again at the next OnShow.
            var data = IxsaRa.Singleton<RoomMod>.Inst.saiRuleInfo;
            if (data != null)
            {
                saishiRuleRed.SetActive(false);
                var ruleParam = new DlgWkSimpleHelpParam
                {
                    titleText = data.RuleTitle,
                    infoText = data.RuleInfo,
                };
                DlgWkSimpleHelp._ins.Open(null, null, ruleParam);
            }
        }

        private void OnRoomRuleBtnClick(int a, object b)
        {
            // The room rule text is passed through Utils.SubString with 60 before being shown in a
            // fixed 660 by 500 help panel.
            var roomRule = Utils.SubString(IxsaRa.Singleton<RoomMod>.Inst.SnapshotData.RoomInfo.RoomRule, 60);
            var ruleParam = new DlgWkSimpleHelpParam
            {
                titleText = "房间规则",
                infoText = roomRule,
                width = 660.0f,
                height = 500.0f
            };
            DlgWkSimpleHelp._ins.Open(null, null, ruleParam);
        }
        /// <summary>
        /// 隐藏窗口
        /// </summary>
        /// <param name="b"></param>
        private void HideUI(object b)
        {
            // Deactivates the dialog's GameObject without calling OnHide, so every listener stays
            // registered while the bar is hidden.
            _ins.m_Dlg.gameObject.SetActive(false);
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        /// <param name="b"></param>
        private void ShowUI(object b)
        {
            // Reverses HideUI. Because OnShow is not run here, the bar's contents are not
            // refreshed.
            _ins.m_Dlg.gameObject.SetActive(true);
        }

        private void OnSetBtnClick(int a, object b)
        {
            // Unless speech is automatic, the mic is closed before settings open. In GAME the
            // Agora mic is closed; in ROOM, only if the room dialog is open, voice status 2 is
            // sent and its speak button is set off.
            DaDianSystem.DaDian(new KeyValue<string, int>("click", 4), "welf_home", "welf_home", "");
            if (!IxsaRa.Singleton<TableBoardMod>.Inst.IsGameSpeakAuto())
            {
                if (GameState.CurrentState.State == EWKStates.GAME) //游戏状态
                {
                    IxsaRa.Singleton<WolfKillAgoraMod>.Inst.HandleCloseAgoraMic();
                }
                else if (GameState.CurrentState.State == EWKStates.ROOM) //房间状态
                {
                    if (DlgWkRoom._ins.m_OnOpen)
                    {
                        DlgWkRoom._ins.SendVoiceStatusReq(2);
                        DlgWkRoom._ins.SetSpeakButtonStatus(false);
                    }
                }
            }

            DlgRoomCommonSetting._ins.Open();
        }

        private void OnWatchBtnClick(int a, object b)
        {
            // Reports the click, then opens the audience panel, which also requests the audience
            // list.
            DaDianSystem.DaDian(new KeyValue<string, int>("click", 1), "welf_home", "welf_home", "");
            OnTopInfo_watchBattleChanged(true);
        }

        private void OnCareerSystemClick(int arg1, object arg2)
        {
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.LuxuryRoomJump(WKJumpType.SaijiMain);
        }

        private void OnClickBtnAchievement(int conId,object obj)
        {
            IxsaRa.Singleton<AchievementMod>.Inst.OpenAchievement(0);
        }


        private void OnCoinSettingClick(int a, object b)
        {
            // Works only in deluxe rooms, and only for the room owner or builder. Room settings
            // are requested with mode 1.
            if (!IxsaRa.Singleton<RoomMod>.Inst.IsDeluxeRoom())
            {
                return;
            }
            if (IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo.RoomOwner ||
                IxsaRa.Singleton<RoomMod>.Inst.IsRoomBuilder())
            {
                IxsaRa.Singleton<RoomMod>.Inst.GetRoomSetInfo(1);
            }
        }

        private void OnRankClick(int a, object b)
        {
            // Opens the ranking page in a web view, and only when RoomMod holds a non-empty URL.
            var paiMingUrl = IxsaRa.Singleton<RoomMod>.Inst.paiMingUrl;
            if (!string.IsNullOrEmpty(paiMingUrl))
            {
                RALBETOR.OpenWebView(paiMingUrl);
            }
        }

        private void OnRoomTutorial(int a, object b)
        {
            // Two asynchronous steps run here. First the templates load and the current board id
            // is looked up; an sn of -1 means the board has none, and nothing opens. Then the
            // template detail is fetched, the tutorial is marked read in PlayerPrefs, and its red
            // dot is hidden. A seated non-audience player in GAME gets the in-game tutorial, and
            // only that branch reports the click. Everyone else gets the room tutorial.
            IxsaRa.Singleton<WkTutorialMod>.Inst.GetTutorialGetTemplates(() =>
            {
                var sn = IxsaRa.Singleton<WkTutorialMod>.Inst.GetSnByTemplateCode(IxsaRa.Singleton<RoomMod>.Inst.RoomTableBoardId);
                if (sn != -1)
                {
                    IxsaRa.Singleton<WkTutorialMod>.Inst.GetTutorialGetTemplateById(sn, (WkTutorialGetTemplateByIdDetail detail) =>
                    {
                        PlayerPrefs.SetInt(string.Format("room_tutorial_{0}", IxsaRa.Singleton<RoomMod>.Inst.RoomTableBoardId), 1);
                        PlayerPrefs.Save();
                        mTutroialRedImg.gameObject.SetActive(false);
                        if (GameState.CurrentState.State == EWKStates.GAME && IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf() != null && !IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf().IsAudience())
                        {
                            DaDianSystem.DaDian(new KeyValue<string, int>("click", 2), "welf_home", "welf_home", "");
                            DlgWkTutorialRoomGaming._ins.Open(null, null, detail);
                        }
                        else
                        {
                            DlgWkTutorialRoom._ins.Open(null, null, detail);
                        }
                    });
                }
            });
        }

        private void OnAudienceCountChanged(int _count)
        {
            // A count of 0 shows observer_btnGroup2 and hides observer_btnGroup. A count of 3, for
            // example, reverses that.
            Debugger.Log(" 观众数 刷新 ：" + _count);
            mObserverNum1.text = _count.ToString();
            mObserverNum2.text = _count.ToString();
            var isInRoom = _count > 0;
            observer_btnGroup.SetActive(isInRoom);
            observer_btnGroup2.SetActive(!isInRoom);
        }

        private void OnAutoCoinsExchange(SCWWDiamondExCoinID scwwDiamondExCoinID)
        {
            // The data must be stored here before the confirm dialog replies, because
            // CoinExchangeConfirm sends this field back to the server.
            _exchangeData = scwwDiamondExCoinID.ExchangeData;
            DlgCoinExchangeConfirm._ins.Open(null, null, _exchangeData);
        }

        private void CoinExchangeConfirm(object b)
        {
            // The payload is converted to an int status and forwarded unchanged. After the
            // exchange completes, the wallet info is requested again.
            if (b == null)
            {
                return;
            }

            int autoExStatus = Convert.ToInt32(b);

            Debugger.LogError(string.Format("CoinInsufficientTipConfirm autoExStatus={0}", autoExStatus));

            IxsaRa.Singleton<RoomMod>.Inst.GetCoinExchange(_exchangeData, autoExStatus, () =>
            {
                IxsaRa.Singleton<WkCurrencyMod>.Inst.GetWallInfo();
            });

        }

        private void RefreshTopInfoCoin(object b)
        {
            SetMyCoinsInfo();
        }

        private void OnCoinsShowChange()
        {
            SetMyCoinsInfo();
        }

        private void OpenCommonRoomConfig(object obj)
        {
            DlgCommonRoomConfig._ins.Open(null , null , obj);
        }
        void OnRefreshAudienceListResult()
        {
            // Does nothing while the panel is closed. The list is reloaded from
            // RoomMod.audienceList rather than taken from the event, and null becomes an empty
            // list.
            if (!isOpenWatchUI) return;
            playerDataList = IxsaRa.Singleton<RoomMod>.Inst.audienceList;
            if (playerDataList == null)
            {
                playerDataList = new List<WatchPlayerData>();
            }

            bool isInRoom = false;
            if (GameState.CurrentState.State == EWKStates.ROOM) //准备状态
            {
                Debugger.Log("准备中 ---------");
                
                // 如果此玩家在坐  , 那么就会停在 两套位置 ， 如果立即返回站着 ， 手再次点击 视图头像 ， 就会报错
                // 所以  ， 这里要判断 是否在坐上
                SeatInfo seatInfo = IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo;
                // Checks whether the local player's user id is already among the audience.
                for (int i = 0; i < playerDataList.Count; i++)
                {
                    if (seatInfo.UserID == playerDataList[i].uid)
                    {
                        isInRoom = true;
                        break;
                    }
                }
                
                if (isInRoom)
                {
                    // 此时顶部观察   已在座位上 ， 因此 ， 不需要 加 “站起”图片
                    itemContent.SetDataNum(playerDataList.Count);
                }
                else
                {
                    // 重新准备了 数据 ，是为了 使 itemContent 数据 ====== playerDataList 数据
                    // DataList 用于记录 真数据
                    List<WatchPlayerData> _playerList = new List<WatchPlayerData>();
                    // The copy carries only uid, name and icon. Inserting the stand-up placeholder
                    // at index 0 adds one row; for example, 3 audience entries without the local
                    // player give 4 rows, with row 0 being the stand-up button. The copy replaces
                    // playerDataList so row indices line up with the placeholder.
                    for (int i = 0; i < playerDataList.Count; i++)
                    {
                        WatchPlayerData watchPlayerData = new WatchPlayerData();
                        watchPlayerData.uid = playerDataList[i].uid;
                        watchPlayerData.name = playerDataList[i].name;
                        watchPlayerData.iconStr = playerDataList[i].iconStr;
                        _playerList.Add(watchPlayerData);
                    }
                    WatchPlayerData watchPlayerData2 = new WatchPlayerData();
                    watchPlayerData2.isStandUp = true;
                    _playerList.Insert(0, watchPlayerData2);
                    playerDataList = _playerList;
                    // 此时 ， 顶部观察 不在座位上 ， 因此 ，需要 加 “站起”图片
                    itemContent.SetDataNum(_playerList.Count);
                }


            }
            else // 游戏 中  游戏状态
            {
                Debugger.Log("游戏中 ---------");
                // During a game no stand-up row is added, so the rows match the list one for one.
                itemContent.SetDataNum(playerDataList.Count);
            }

        }

        /// <summary>
        /// 循环列表， 刷新 item  数据
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        public void OnItemUpdate(int a, object b)
        {
            // b carries the row index, the row Transform and a config id, in that order. The index
            // selects the playerDataList entry, so it must stay below the count last given to
            // SetDataNum.
            object[] res = b as object[];
            int index = (int)res[0];
            Transform item = (Transform)res[1];
            int configId = (int)res[2];
            item.transform.GetComponent<WatchPlayerUIData>().SetData(playerDataList[index].uid,
                                                                     playerDataList[index].iconStr,
                                                                     playerDataList[index].isStandUp);
            Debugger.Log("每个 item  " + playerDataList[index].uid);
        }
        void OnAudienceListResult(List<WatchPlayerData> _list)
        {
            // OnRefreshAudienceListResult then reloads playerDataList from RoomMod.audienceList.
            // The list passed in here remains only when the panel is closed.
            playerDataList = _list;
            OnRefreshAudienceListResult();
        }

        // 关闭按钮
        void OnClick_CloseBtn(int a, object b)
        {
            // Closing only swaps the panels back; the rows are left in place until the next
            // refresh.
            OnTopInfo_watchBattleChanged(false);
        }

        // 站起
        void OnClick_StandUpBtn(int a, object b)
        {
            Debugger.Log("点击了 站起  " + a + "__" + (b != null ? b.ToString() : null));
            // A player who is ready and not the room owner gets a message instead. Owners and
            // players who are not ready request a stand-up for their own user id.
            if (!IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo.RoomOwner && IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo.IsReady)
            {
                DlgWkMessage._ins.Open(null, null, WkStrHelper.GetSafeStr(10180018)); 
                return;
            }
            IxsaRa.Singleton<RoomMod>.Inst.OnRequestStandUp(IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo.UserID, EStandUpState.self);
        }

        // 观察玩家
        void OnClick_PlayerBtn(int a, object b)
        {
            // The row's value is converted to an int uid and matched against playerDataList. With
            // no match, a SeatInfo with default fields is still passed to OpenPlayerInfo.
            SeatInfo seatInfo = new SeatInfo();
            for (int i = 0; i < playerDataList.Count; i++)
            {
                if (playerDataList[i].uid == Convert.ToInt32(b))
                {
                    seatInfo.UserID = playerDataList[i].uid;
                    seatInfo.HeadImg = playerDataList[i].iconStr;
                    seatInfo.NickName = playerDataList[i].name;
                    break;
                }
            }
            Debugger.Log("点击了 某个 观察玩家  " + a + "__" + (b != null ? b.ToString() : null) + (seatInfo != null ? seatInfo.UserID.ToString() : "没有数据"));

            PersonalInfo personalInfo = new PersonalInfo();
            personalInfo.seatInfo = seatInfo;
            IxsaRa.Singleton<RoomMod>.Inst.OpenPlayerInfo(personalInfo);

        }


        void OnStandUpSuccess()
        {
            Debugger.Log("上树 成功， 请求 观众列表");
            // Requests the list again so the panel gains or loses its stand-up row after the seat
            // change.
            IxsaRa.Singleton<RoomMod>.Inst.OnRequestAudienceList();
        }

        public Vector3? GetObserverPosByUid(int uid)
        {
            // Returns the row position whose PlayerButton value equals the uid. It falls back to
            // the observer group position when there is no audience list, when the panel is
            // closed, or when no row matches. Every path shown returns a value.
            if (IxsaRa.Singleton<RoomMod>.Inst.audienceList == null || !isOpenWatchUI)
            {
                return observerRoot.transform.position;
            }
            foreach (Transform item in itemContent.transform)
            {
                if (item.GetComponent<WatchPlayerUIData>().PlayerButton.value == uid)
                {
                    return item.position;
                }
            }

            return observerRoot.transform.position;
        }

        /// <summary>
        /// 获得设置按钮的位置
        /// </summary>
        public Transform GetSettingBtnPos()
        {
            // Returns null while the dialog is closed; otherwise it returns the "set_btn" child of
            // whichever header is active.
            if (!DlgWkRoomTopInfo._ins.m_OnOpen)
            {
                return null;
            }

            if (mLuxuryGo.activeSelf)
            {
                return mLuxuryGo.transform.Find("set_btn");
            }
            return mNormalGo.transform.Find("set_btn");
        }

        /// <summary>
        /// 获得引导按钮的位置
        /// </summary>
        public Transform GetTutorialBtnPos()
        {
            // Works like GetSettingBtnPos, but looks up the "tutorial_btn" child.
            if (!DlgWkRoomTopInfo._ins.m_OnOpen)
            {
                return null;
            }

            if (mLuxuryGo.activeSelf)
            {
                return mLuxuryGo.transform.Find("tutorial_btn");
            }
            return mNormalGo.transform.Find("tutorial_btn");
        }

        /// <summary>
        /// 获得消息提示发送文本的父节点位置
        /// </summary>
        public Transform GetSetTextParent()
        {
            // Returns null while the dialog is closed. Otherwise it always uses the luxury
            // header's parent, whichever header is active.
            if (!DlgWkRoomTopInfo._ins.m_OnOpen)
            {
                return null;
            }
            return mLuxuryGo.transform.parent;
        }

        /// <summary>
        /// 打开关闭扩展信息区域
        /// </summary>
        /// <param name="open"></param>
        public void OpenOrCloseExtendGroup(bool open)
        {
            // A direct toggle; the next StartUpShow sets the area again from the status.
            mExtend.SetActive(open);
        }

        void OnBossCreateDeskID(object b)
        {
            // A new reward desk id reruns SetRoomReward, so the banner reflects the latest
            // snapshot.
            SetRoomReward();
        }

        #region 长按进入调试界面
        /// <summary>
        /// Holds the press start time in Utils.GetCurrentTime units. A value of 0 means no press is
        /// in progress, and the hold handler checks this.
        /// </summary>
        private long debugLongPressBeginTime;

        private void OnSetBtnPressBegin(int a, object b)
        {
            if (!AppConst.IS_DEV)
            {
                return;
            }
            debugLongPressBeginTime = Utils.GetCurrentTime();
        }

        private void OnSetBtnPressHold(int a, object b)
        {
            if (!AppConst.IS_DEV)
            {
                return;
            }
            // Opens the debug view once the press has lasted at least 2 Utils.GetCurrentTime
            // units. The check against m_OnOpen stops repeated hold events from opening it again.
            var time = Utils.GetCurrentTime();
            if (debugLongPressBeginTime > 0 && time > debugLongPressBeginTime)
            {
                var duration = time - debugLongPressBeginTime;
                if (duration >= 2 && !DlgWkDebugView._ins.m_OnOpen)
                {
                    DlgWkDebugView._ins.Open();
                }
            }
        }

        private void OnSetBtnPressHoldEnd(int a, object b)
        {
            if (!AppConst.IS_DEV)
            {
                return;
            }
            // Resetting to 0 makes later hold events fail the start-time check until a new press
            // begins.
            debugLongPressBeginTime = 0;
        }
        #endregion

        /// <summary>
        /// Room, Game and Over each select a show routine in StartUpShow; None leaves the widgets
        /// unchanged.
        /// </summary>
        public enum RoomTopStatus
        {
            None,
            Room,
            Game,
            Over
        }
    }
}
