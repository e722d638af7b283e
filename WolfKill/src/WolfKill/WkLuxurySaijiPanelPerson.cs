/*
 * Fills the personal-info tab of the season screen. Init loads a rank spine prefab, and only once
 * it is loaded asks SaiJiMod for the user's season game info. That reply fills the rank and
 * battle-record sections. When seasonRankLevel is at least 0, it also reveals the quest and
 * ranking sections and requests their data, which come back through two more events. The task data
 * and the selected reward set are kept in fields shared by the quest refresh and by the click
 * handlers for switching the reward set, showing item tips and claiming. Other buttons jump
 * elsewhere through LuxuryRoomMod or send requests through SaiJiMod and WkRecordMod.
 */
using IxsaRa;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using WolfKill.Config;

namespace WolfKill
{
    /// <summary>赛季界面  个人信息</summary>
    public class WkLuxurySaijiPanelPerson : DlgBase
    {
        /// <summary>The page's buttons, by the control ids their prefab gives them.</summary>
        private enum Events
        {
            /// <summary>
            /// Values start at 1 and rise by one, so the order of these members fixes each button's
            /// id; reordering them changes which control reaches which handler.
            /// </summary>
            BattleRecordBtn = 1,
            RankBtn,
            PassportBtn,
            QuestChangeBtn,
            QuestGetBtn,
            RewardItemBtn,
            SeasonLevelHelpBtn,
            DuanweiRewardBtn,
        }

        /// <summary>
        /// One static readonly instance, which WkLuxurySaijiPanelPerson's parent dialog opens under
        /// its person tab root.
        /// </summary>
        public static readonly WkLuxurySaijiPanelPerson _ins = new WkLuxurySaijiPanelPerson();
        #region 成员变量
        private const string UIName = "WkLuxurySaijiPanelPerson";
        /// <summary>
        /// Kept so that OnDestroy can clear the spine prefab loader.
        /// </summary>
        private ResLoader loader;

        #region UI
        //段位部分
        private DlgWkDuanweiSpine levelSpine;
        private GameObject level_goStarCount;
        private UIText level_txtCount;
        private UIText level_txtTitle;
        private UISlider level_slider;
        private UIText level_txtSlider;

        // 战绩部分
        private UIText record_txtName;
        /// <summary>
        /// Four texts, in the order RefreshBattleRecordPart writes them: count, win rate, MVP count
        /// and alive rate.
        /// </summary>
        private List<UIText> record_txtRecordList = new List<UIText>();
        // 任务部分
        private GameObject questPart;
        private UIText quest_txtName;
        private UIText quest_txtCondition;
        private Transform quest_rewardListTrans;
        /// <summary>
        /// One GoodsItem per child of the reward list transform. Its count sets how many reward
        /// slots RefreshRewardList fills.
        /// </summary>
        private List<GoodsItem> quest_rewardItemList = new List<GoodsItem>();
        private GameObject quest_goChangeBtn;
        private UIText quest_txtChangeBtn;
        private UIButton quest_btnGet;
        private UIText quest_txtGetBtn;

        // 排行榜部分
        private GameObject rankPart;
        private List<UIText> rank_txtTitleList = new List<UIText>();
        private RectTransform rank_rectTitle;
        private SaijiPersonRankItem rank_rankItem;
        // 赛季通行证部分
        private UISlider passport_slider;
        private UIText passport_txtValue;
        private UIText passport_txtLevel;
        private UIButton passport_btnJump;
        private GameObject passport_img;

        #endregion

        #region 数据
        /// <summary>
        /// Latest task reply. RefreshRewardList and both quest click handlers read it, so they need
        /// a RefreshQuestPart to have run first.
        /// </summary>
        private SeasonTaskData _seasonTaskData;
        /// <summary>
        /// Last rating received, forwarded as-is by OnDuanweiRewardClick.
        /// </summary>
        private RatingInfo ratingInfo;
        /// <summary>
        /// Set in InitSeasonUserGameInfo from the rank table; RefreshPassportPart compares it with
        /// 5.
        /// </summary>
        private int curRatingLevel;// 比赛用的段位，特定段位要求才能领奖
        /// <summary>
        /// A value of 1 selects teamLeaderReward, and any other value selects defaultReward; the
        /// change button switches it between 1 and 2.
        /// </summary>
        private int _questRewardType = 1;
        #endregion
        #endregion

        #region 生命周期
        /// <summary>
        /// param is ignored; this page gets all its data from events.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();
            InitUIObjs();
        }
        #region 初始化UI
        private void InitUIObjs()
        {
            // Sections come in the order [0] rank, [1] record, [2] quest, [3] ranking, [4]
            // passport; each is a UIItem whose own relatedGameObject holds that section's widgets.
            GameObject[] goObjs = m_Dlg.relatedGameObject;

            UIItem item = goObjs[0].GetComponent<UIItem>();
            Transform parentTrans = item.relatedGameObject[0].transform;
            // 段位加载
            loader = ResourceManager.instance.CreateLoader(AssetType.Prefab, "DuanweiSpine", "DuanweiSpine", obj =>
            {
                GameObject go = obj as GameObject;
                // SetParent keeps world position by default, so local position and scale are reset
                // right after parenting.
                go.transform.SetParent(parentTrans);
                go.transform.localPosition = Vector2.zero;
                go.transform.localScale = Vector3.one;

                levelSpine = go.GetComponent<DlgWkDuanweiSpine>();
                // The spine stays hidden until RefreshSeasonLevelPart decides whether this rank
                // has an animation.
                levelSpine.SetActiveSpine(false);

                // 段位 + 战绩界面数据初始化
                Singleton<SaiJiMod>.Inst.GetSeasonUserGameInfo();
            });

            level_goStarCount = item.relatedGameObject[2];
            level_txtCount = item.relatedGameObject[3].GetComponent<UIText>();
            level_txtTitle = item.relatedGameObject[4].GetComponent<UIText>();
            level_slider = item.relatedGameObject[5].GetComponent<UISlider>();
            level_txtSlider = item.relatedGameObject[6].GetComponent<UIText>();

            // 战绩加载
            item = goObjs[1].GetComponent<UIItem>();
            record_txtName = item.relatedGameObject[0].GetComponent<UIText>();
            record_txtRecordList = new List<UIText>
            {
                item.relatedGameObject[1].GetComponent<UIText>(),
                item.relatedGameObject[2].GetComponent<UIText>(),
                item.relatedGameObject[3].GetComponent<UIText>(),
                item.relatedGameObject[4].GetComponent<UIText>(),
            };

            item = goObjs[2].GetComponent<UIItem>();
            questPart = goObjs[2];
            // The quest section starts hidden and is shown only when the rating reply has
            // seasonRankLevel of at least 0.
            questPart.SetActive(false);
            quest_txtName = item.relatedGameObject[0].GetComponent<UIText>();
            quest_txtCondition = item.relatedGameObject[1].GetComponent<UIText>();
            quest_rewardListTrans = item.relatedGameObject[2].transform;
            // Slots are added in child order, so slot i shows reward i and sends index i from its
            // click.
            for (int i = 0; i < quest_rewardListTrans.childCount; i++)
            {
                quest_rewardItemList.Add(quest_rewardListTrans.GetChild(i).GetComponent<GoodsItem>());
            }
            quest_goChangeBtn = item.relatedGameObject[3];
            quest_txtChangeBtn = item.relatedGameObject[4].GetComponent<UIText>();
            quest_btnGet = item.relatedGameObject[5].GetComponent<UIButton>();
            quest_txtGetBtn = item.relatedGameObject[6].GetComponent<UIText>();


            item = goObjs[3].GetComponent<UIItem>();
            rankPart = goObjs[3];
            // The ranking section starts hidden under the same rule as the quest section.
            rankPart.SetActive(false);

            rank_txtTitleList= new List<UIText>
            {
                item.relatedGameObject[0].GetComponent<UIText>(),
                item.relatedGameObject[1].GetComponent<UIText>(),
                item.relatedGameObject[2].GetComponent<UIText>(),
            };
            // Layout root rebuilt at the end of RefreshRankPart after the title texts change.
            rank_rectTitle = item.relatedGameObject[3].GetComponent<RectTransform>();

            rank_rankItem = item.relatedGameObject[4].GetComponent<SaijiPersonRankItem>();

            item = goObjs[4].GetComponent<UIItem>();
            passport_slider = item.relatedGameObject[0].GetComponent<UISlider>();
            passport_txtValue = item.relatedGameObject[1].GetComponent<UIText>();
            passport_txtLevel = item.relatedGameObject[2].GetComponent<UIText>();
            passport_btnJump = item.relatedGameObject[3].GetComponent<UIButton>();
            passport_img = item.relatedGameObject[4];
        }

        #endregion

        #region 注册UI事件
        private void InitUIEvent()
        {
            // 战绩部分按钮点击
            SetEvent((int)UiExtType.Click, (int)Events.BattleRecordBtn, OnBattleRecordBtnClick);
            // 排行榜按钮点击回调 
            SetEvent((int)UiExtType.Click, (int)Events.RankBtn, OnRankBtnClick);
            // 赛季通行证按钮点击回调 
            SetEvent((int)UiExtType.Click, (int)Events.PassportBtn, OnPassportBtnClick);
            // 更换主人/老板任务 
            SetEvent((int)UiExtType.Click, (int)Events.QuestChangeBtn, OnQuestChangeBtnClick);
            // 领取任务奖励按钮点击回调 
            SetEvent((int)UiExtType.Click, (int)Events.QuestGetBtn, OnQuestGetBtnClick);
            // 任务奖励物品点击回调 
            SetEvent((int)UiExtType.Click, (int)Events.RewardItemBtn, OnRewardItemBtnClick);
            // 段位帮助点击回调 
            SetEvent((int)UiExtType.Click, (int)Events.SeasonLevelHelpBtn, OnSeasonLevelHelpClick);
            // 段位奖励点击回调 
            SetEvent((int)UiExtType.Click, (int)Events.DuanweiRewardBtn, OnDuanweiRewardClick);
        }

        #endregion
        /// <summary>
        /// No request is sent here; the first data request comes from the loader callback in
        /// InitUIObjs.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();

            InitEventListener();
        }

        #region 初始化事件监听器
        /// <summary>
        /// Each listener has a matching DelEvent in DelEventListener, called from OnHide; names and
        /// handlers must stay identical in both.
        /// </summary>
        private void InitEventListener()
        {
            // 段位+战绩
            LE_Single<LE_Event_Mgr>.Get().AddEvent("GetSeasonUserGameInfo", InitSeasonUserGameInfo);
            // 排行榜
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshSeasonPersonalRank", RefreshRankPart);
            // 任务
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshSeasonTaskInfo", RefreshQuestPart);
        }

        #endregion
        public override void OnHide(int Code)
        {
            base.OnHide(Code);

            DelEventListener();
        }

        #region 删除事件监听器
        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("GetSeasonUserGameInfo", InitSeasonUserGameInfo);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshSeasonPersonalRank", RefreshRankPart);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshSeasonTaskInfo", RefreshQuestPart);
        }

        #endregion
        /// <summary>
        /// quest_rewardItemList is filled with Add rather than reassigned, so clearing it keeps a
        /// later init from appending duplicate slots.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            loader.Clear();
            record_txtRecordList.Clear();
            rank_txtTitleList.Clear();
            quest_rewardItemList.Clear();
        }

        public override void Clear()
        {
            base.Clear();
        }
        #endregion

        #region 请求数据返回回调
        // 段位 + 战绩
        private void InitSeasonUserGameInfo(object obj) // UserGameInfoData
        {
            // Both ratingInfo and gameRecordInfo of the reply are read without checks.
            UserGameInfoData data = obj as UserGameInfoData;
            // 段位设置
            RefreshSeasonLevelPart(data.ratingInfo);
            // 战绩设置
            RefreshBattleRecordPart(data.gameRecordInfo);

            // The rank table is keyed by ratingId + 1, so ratingId 0 reads row 1;
            // RefreshSeasonLevelPart uses the same offset.
            curRatingLevel = ConfTableRankBase.Get(data.ratingInfo.ratingId + 1).rating_level;

            // seasonRankLevel ： 大于等于0显示赛季、小于0显示常规
            if (data.ratingInfo.seasonRankLevel >= 0)
            {
                // When the level is below 0, these two sections keep their current state and
                // nothing more is requested.
                questPart.SetActive(true);
                rankPart.SetActive(true);
                // 赛季排行
                Singleton<SaiJiMod>.Inst.GetSeasonPersonalRank(Singleton<SaiJiMod>.Inst.SeasonId);
                // 任务（周任务）
                Singleton<SaiJiMod>.Inst.GetSeasonTaskInfo(10001);
            }
        }

        // 赛季段位设置
        private void RefreshSeasonLevelPart(RatingInfo data)
        {
            // The season branch shows stars, a star count and score progress. The regular branch
            // hides the stars and shows points against the rating threshold.
            ratingInfo = data;
            if (data.seasonRankLevel >= 0)
            {
                // 根据星级改变
                levelSpine.SetActiveStar(true);
                levelSpine.InitStarGroup(data.seasonRankLevel);

                level_goStarCount.gameObject.SetActive(true);
                level_txtCount.text = $"x{data.seasonRankLevel}";
                // The star table is keyed by seasonRankLevel + 1, so level 0 reads row 1; its
                // rating_level picks the spine clip, such as "idle3".
                ConfTableRankStar star = ConfTableRankStar.Get(data.seasonRankLevel + 1);
                levelSpine.SetActiveSpine(true);
                levelSpine.PlaySpine($"idle{star.rating_level}");
                level_txtTitle.text = star.rating;
                // With N rows, the top level is N - 1, the last level that still has a row at
                // level + 1.
                int maxStar = ConfTableRankStar.array.Count - 1;
                if (data.seasonRankLevel == maxStar) // 最大星级
                {
                    level_slider.value = 1;
                    level_txtSlider.text = WkStrHelper.GetSafeStr(10180138);//已是赛季最高段位
                }
                else // 非满星状态
                {
                    // Progress is current score over the level's maximum: 30 of 120 gives a slider
                    // of 0.25 and a P1 text of 25.0%.
                    float curScore = Singleton<SaiJiMod>.Inst.GetSeasonStarCurrentScoreByData(data.seasonRankLevel, data.seasonsScore);
                    float maxScore = Singleton<SaiJiMod>.Inst.GetSeasonStarMaxScoreByLevel(data.seasonRankLevel);
                    level_slider.value = curScore / maxScore;
                    level_txtSlider.text = $"当前段位 {(curScore / maxScore):P1}";
                }
            }
            else // 常规段位
            {
                levelSpine.SetActiveStar(false);
                level_goStarCount.gameObject.SetActive(false);

                ConfTableRankBase baseConfig = ConfTableRankBase.Get(data.ratingId + 1);

                // The spine is shown, and a clip played, only for rating_level above 0.
                levelSpine.SetActiveSpine(baseConfig.rating_level > 0);
                if (baseConfig.rating_level > 0)
                {
                    levelSpine.PlaySpine($"idle{baseConfig.rating_level}");
                }
                level_txtTitle.text = data.ratingName;
                // For example, 300 points of 500 gives a slider of 0.6 and the text 300/500.
                float curScore = data.score;
                float maxScore = data.ratingScore;
                level_slider.value = curScore / maxScore;
                level_txtSlider.text = $"当前段位积分 {curScore}/{maxScore}";
            }
        }


        private void RefreshBattleRecordPart(GameRecordInfo data)
        {
            // 刷新战绩名称
            record_txtName.text = Singleton<SaiJiMod>.Inst.GetSeasonNameById(Singleton<SaiJiMod>.Inst.SeasonId) + "战绩";
            // The values are shown as received, with a percent sign appended to the two rates.
            record_txtRecordList[0].text = data.count;
            record_txtRecordList[1].text = data.winRate + "%";
            record_txtRecordList[2].text = data.mvpCount;
            record_txtRecordList[3].text = data.aliveRate + "%";
        }

        // 任务栏
        private void RefreshQuestPart(object obj) // TaskData
        {
            SeasonTaskData data = obj as SeasonTaskData;
            _seasonTaskData = data;

            // 任务名称 根据当前值和总值显示
            string curProgress = data.progress[1].curProgress.ToString();
            // progress[1] supplies the numbers in the quest name, and progress[0] decides the
            // locked text below, so progress needs at least two entries.
            string totalProgress = data.progress[1].totalProgress.ToString();
            quest_txtName.text = string.Format(WkStrHelper.GetSafeStr(10180141), curProgress, totalProgress);

            // Only roleType 1 can switch reward sets. The same roleType also picks the set shown
            // first, through RefreshRewardList.
            quest_goChangeBtn.SetActive(data.roleType == 1);

            // The button's value is set to the status, 0, 1 or 2, and the label is chosen from the
            // same status.
            quest_btnGet.value = data.taskStatus;
            if (data.taskStatus == 0) //未完成
            {
                // 跳转文案
                if (data.progress[0].curProgress < data.progress[0].totalProgress)
                {
                    quest_txtGetBtn.text = "<color=#C5AE7C>未解锁</color>";
                }
                else
                {
                    quest_txtGetBtn.text = "<color=#C5AE7C>未达成</color>";
                }
            }
            else if (data.taskStatus == 1) // 完成
            {
                quest_txtGetBtn.text = "领取奖励";
            }
            else if (data.taskStatus == 2) // 已领取
            {
                quest_txtGetBtn.text = "<color=#C5AE7C>已领取</color>";
            }
            // 根据类型处理列表
            RefreshRewardList(data.roleType);
        }

        // 刷新奖励列表
        private void RefreshRewardList(int questRewardType)
        {
            _questRewardType = questRewardType;
            // Type 1 shows the team-leader rewards, and the change button and condition text
            // switch with the set.
            List<TaskRewardData> rewardList = questRewardType == 1? _seasonTaskData.teamLeaderReward : _seasonTaskData.defaultReward;
            quest_txtChangeBtn.text = questRewardType == 1 ? "老板奖励" : "队长奖励";
            quest_txtCondition.text = questRewardType == 1 ? WkStrHelper.GetSafeStr(10180167) : WkStrHelper.GetSafeStr(10180142);

            // A single itemData is overwritten for each slot before being handed to SetData.
            GoodsItemData itemData=default;
            // The loop runs over the slots rather than the rewards and reads rewardList[i] for
            // each one, so the list needs an entry per slot; a null entry hides its slot.
            for (int i = 0; i < quest_rewardItemList.Count; i++)
            {
                if (rewardList[i] != null)
                {
                    itemData.itemId = rewardList[i].itemId;
                    itemData.icon = rewardList[i].icon;
                    itemData.count = rewardList[i].count;
                    itemData.itemName = rewardList[i].itemName;
                    itemData.goodTypeName = rewardList[i].goodTypeName;
                    itemData.desc = rewardList[i].desc;

                    quest_rewardItemList[i].SetActive(true);
                    quest_rewardItemList[i].SetData(itemData);
                }
                else
                {
                    quest_rewardItemList[i].SetActive(false);
                }
            }
        }

        // 排行榜
        private void RefreshRankPart(object obj) //SeasonPersonalRankData
        {
            // Your own row is filled first, whatever the title branch below.
            SeasonPersonalRankData data = obj as SeasonPersonalRankData;

            // 自己的Item面板
            rank_rankItem.SetDetail(data.myRank);

            // Not ranked: with no compareRank, or with your own level at 0 or below, the count is
            // fixed at x1. Otherwise it is the gap to compareRank plus one, so compare 12 and
            // yours 9 give x4.
            if (data.myRank.inRank == 0)
            {
                if (data.compareRank == null)
                {
                    // 显示自己的段位
                    rank_txtTitleList[0].text = WkStrHelper.GetSafeStr(10180143);
                    rank_txtTitleList[1].text = $"      x1 ";
                    rank_txtTitleList[2].text = WkStrHelper.GetSafeStr(10180146);
                }
                else
                {
                    if (data.myRank.seasonRankLevel <= 0)
                    {
                        // 显示自己的段位
                        rank_txtTitleList[0].text = WkStrHelper.GetSafeStr(10180144);
                        rank_txtTitleList[1].text = $"      x1 ";
                        rank_txtTitleList[2].text = WkStrHelper.GetSafeStr(10180147);
                    }
                    else
                    {
                        int star = data.compareRank.seasonRankLevel - data.myRank.seasonRankLevel + 1;
                        rank_txtTitleList[0].text = WkStrHelper.GetSafeStr(10180143);
                        rank_txtTitleList[1].text = $"      x{star} ";
                        rank_txtTitleList[2].text = WkStrHelper.GetSafeStr(10180146);
                    }
                }
            }
            else
            {
                // Ranked below first: the gap is counted up to compareRank, so 20 against 18 gives
                // x3.
                if (data.myRank.rank > 1) // inRank = true && rank>1
                {
                    int star = data.compareRank.seasonRankLevel - data.myRank.seasonRankLevel + 1;
                    rank_txtTitleList[0].text = WkStrHelper.GetSafeStr(10180143);
                    rank_txtTitleList[1].text = $"      x{star} ";
                    rank_txtTitleList[2].text = WkStrHelper.GetSafeStr(10180145);
                }
                else// inRank = true && rank=1
                {
                    // First place reverses the gap, measuring your lead over compareRank: yours
                    // 15, compare 13 gives x3, and the third line is cleared.
                    int star = data.myRank.seasonRankLevel - data.compareRank.seasonRankLevel + 1;
                    rank_txtTitleList[0].text = WkStrHelper.GetSafeStr(10180148);
                    rank_txtTitleList[1].text = $"      x{star} ";
                    rank_txtTitleList[2].text = "";
                }
            }
            // Forces the title layout to rebuild at once so it fits the new text widths.
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(rank_rectTitle);
        }

        // 赛季通行证部分
        private void RefreshPassportPart(object data) // this._allPackData
        {
            // The jump type stays 0 unless curRatingLevel is at least 5 and some banner has
            // passColor 4 and hasBuy 1. The first such banner sets it to 4 and ends the scan.
            int jumpType = 0;
            if(curRatingLevel >= 5)
            {
                List<WKPassportBanner> banners = data as List<WKPassportBanner>;
                for (int i = 0; i < banners.Count; i++)
                {
                    if (ConfTablePassMain.Get(banners[i].sn).passColor == 4 && banners[i].hasBuy == 1)
                    {
                        jumpType = 4;
                        break;
                    }
                }
            }
            passport_btnJump.value = jumpType;
        }
        #endregion

        #region UI事件点击回调 
        //角色段位说明点击回调
        private void OnSeasonLevelHelpClick(int a, object b) 
        {
            RALBETOR.OpenWebView("https://activity.example/activity/916C54b61em?full_screen=1&platform=1#/", "", 1);
        }
        // 段位奖励点击回调 
        private void OnDuanweiRewardClick(int a, object b)
        {
            // Sends the stored ratingInfo in an object[]; it stays null until the first rating
            // reply arrives.
            Singleton<LuxuryRoomMod>.Inst.LuxuryRoomJump(WKJumpType.DuanweiRewardShow, new object[] { ratingInfo });
        }

        // 战绩页点击回调 
        private void OnBattleRecordBtnClick(int a, object b) 
        {
            // 本赛季对局记录面板
            Singleton<WkRecordMod>.Inst.SendCsBattleRecordInfoRequest(true);
        }
        // 排行榜按钮点击回调 
        private void OnRankBtnClick(int a, object b) 
        {
            Singleton<LuxuryRoomMod>.Inst.LuxuryRoomJump(WKJumpType.SaijiPersonRanking, null);
        }
        // 赛季通行证按钮点击回调 
        private void OnPassportBtnClick(int a, object b)
        {
            Singleton<LuxuryRoomMod>.Inst.LuxuryRoomJump(WKJumpType.Passport,null);
        }

        // 任务奖励物品点击回调 
        private void OnRewardItemBtnClick(int a, object b)
        {
            // The payload is the slot index. It is read from the same set chosen by
            // _questRewardType, so the tip matches the reward the player sees.
            int itemIdx = System.Convert.ToInt16(b);
            List<TaskRewardData> rewardList = _questRewardType == 1 ? _seasonTaskData.teamLeaderReward : _seasonTaskData.defaultReward;
            TaskRewardData data = rewardList[itemIdx];
            ItemTipsInfo item = new ItemTipsInfo
            {
                itemId = data.itemId,
                iconPath = data.icon,
                itemName = data.itemName,
                goodsType = data.goodTypeName,
                itemNumber = data.count.ToString(),
                itemDescription = data.desc
            };
            DlgWKItemTips.Ins.Open(null, null, item);
        }
        // 更换主人/老板任务 
        private void OnQuestChangeBtnClick(int a, object b) 
        {
            // Switches between 1 and 2; RefreshRewardList treats anything other than 1 as the
            // default set.
            if(_questRewardType == 1)
            {
                RefreshRewardList(2);
            }
            else
            {
                RefreshRewardList(1);
            }
        }
        // 领取任务奖励按钮点击回调 
        private void OnQuestGetBtnClick(int a, object b) 
        {
            // The state comes from the click payload and follows the taskStatus codes written in
            // RefreshQuestPart.
            int state = Convert.ToInt16(b);
            //0： 未完成(未解锁、未达成三item对战)
            //1： 已完成
            //2： 已领取
            if (state == 1) // 领取奖励
            {
                // Claims task 10001, the same id used for GetSeasonTaskInfo, and passes whether
                // the team-leader set is selected.
                Singleton<SaiJiMod>.Inst.GetSeasonTaskReward(10001,_questRewardType == 1);
            }
            else if (state == 0)  // 任务未完成
            {
                // taskIndex becomes the first unfinished progress entry, or the list count when
                // all are done. For example, [done, unfinished] gives 1. Only 0 and 1 show a
                // toast.
                int taskIndex = _seasonTaskData.progress.Count;
                for (int i = 0; i < _seasonTaskData.progress.Count; i++)
                {
                    if (_seasonTaskData.progress[i].curProgress < _seasonTaskData.progress[i].totalProgress)
                    {
                        taskIndex = i;
                        break;
                    }
                }
                // 点击任务（默认任务已完成的情况下如果队长任务没完成，提示需完成更多任务）
                if (taskIndex == 0)
                {
                    CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10180151));
                }
                // 点击初级任务（需完成上一级，才可以接这次任务 ，该情况是队长任务未完成）
                else if (taskIndex == 1)
                {
                    CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10180150));
                }

            }
        }
        #endregion


    }
}
