/*
 * Drives the wolf-kill middle page: it binds prefab widgets, reacts to manager events, and builds
 * the server-driven left and right button columns. OnInit runs once to bind the parts of the
 * prefab and register click handlers. OnShow subscribes to events, requests wallet and page data,
 * and then either redirects to another dialog, connects to a pending game, or shows the panel and
 * avatar. OnHide removes the same subscriptions. Replies arrive through the subscribed events:
 * RefreshMidButtons fills two reusable item pools and btnDic, which every red-dot handler later
 * looks up by key.
 */
using System;
using System.Collections.Generic;
using System.Security.Policy;
using GameCode.Scripts.Manager;
using LitJson;
using SelveVia;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public partial class DlgWkMidPage : DlgBase
{
	/// <summary>
	/// Single shared instance that other code uses to open and close this page.
	/// </summary>
	public static DlgWkMidPage _ins = new DlgWkMidPage();

    /// <summary>
    /// Only loads the prefab by name; the param argument is not read here.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgWkMidPage", closeF, trs);
    }

    public override void Clear()
    {
        // The pools and btnDic are emptied along with the base state so the next RefreshBtns
        // starts with nothing to reuse and instantiates fresh items.
        base.Clear();
        btnDic.Clear();
        leftBtns.Clear();
        rightBtns.Clear();
    }

    private Transform midLeftTrans;
    private Transform midRightTrans;
    private Transform midBtnTrans;
    /// <summary>
    /// Maps the button key produced by InitButtonData to its live item; it is rebuilt on each
    /// RefreshMidButtons so the red-dot handlers only reach buttons from the latest response.
    /// </summary>
    private Dictionary<string, WKMidBtnItem> btnDic = new Dictionary<string, WKMidBtnItem>();

    /// <summary>
    /// Pools of button items reused by position across refreshes; an index here lines up with the
    /// same index in the server's left or right list.
    /// </summary>
    private List<WKMidBtnItem> leftBtns = new List<WKMidBtnItem>();
    private List<WKMidBtnItem> rightBtns = new List<WKMidBtnItem>();

    private GameObject groupBtns_1;   //新手用
    private GameObject groupBtns_2;   //老手用
    private GameObject duanweiGo;
    PlayerSeasonStarItem seasonStarIterm;

    /// <summary>
    /// Binds the prefab's related objects by index, so the order of relatedGameObject in the prefab
    /// must match these indices.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        InitUIEvent();
        
        var related = m_Dlg.relatedGameObject;
        // A missing or wrong related object is reported through the OnILCodeMainException event
        // instead of stopping init; volume setup and the NimMod init event below still run.
        try
        {
            m_Cmp["panelRoot"] = related[0];

            m_Cmp["txtName"] = related[1].GetComponent<UIText>();
            m_Cmp["rankTitle"] = related[2].GetComponent<UIImage>();

            duanweiGo = related[3];
            m_Cmp["imgDuanwei"] = related[3].GetComponent<UIImage>();
            m_Cmp["txtDuanwei"] = related[4].GetComponent<UIText>();
            seasonStarIterm = related[5].GetComponent<PlayerSeasonStarItem>();

            m_Cmp["txtCoin"] = related[6].GetComponent<UIText>();
            m_Cmp["txtDiamond"] = related[7].GetComponent<UIText>();

            groupBtns_1 = related[8];
            groupBtns_2 = related[9];

            //按钮相关
            UIItem midbt = related[10].GetComponent<UIItem>();
            midLeftTrans = midbt.relatedGameObject[0].transform;
            midRightTrans = midbt.relatedGameObject[1].transform;
            midBtnTrans = midbt.relatedGameObject[2].transform;

            // Both button groups start hidden and stay that way until RefreshUserInfo picks one.
            groupBtns_1.SetActive(false);
            groupBtns_2.SetActive(false);
        }
        catch (Exception e)
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException", new KeyValueEntry<string, string>("MidPage Init", e.ToString()));
        }
        SetEffectAndMusicVolume();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("TW_NimMod_InitIm");
    }

    private void InitUIEvent()
    {
        //返回
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_back, OnBack2Hall);
        //金币商城
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_coin, OnClickBtnCoin);
        //钻石商城
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_diamond, OnClickBtnDiamond);
        //钻石商城 长按事件，临时测试入口用
        if (AppConst.IS_DEV)
        {
            SetEvent(e_XuLie_ID.E_XL_GO_PRESS_BEGIN, chip_btn_diamond, OnBtnDiamondPressBegin);
            SetEvent(e_XuLie_ID.E_XL_GO_PRESS_HOLD, chip_btn_diamond, OnBtnDiamondPressHold);
            SetEvent(e_XuLie_ID.E_XL_GO_PRESS_HOLD_END, chip_btn_diamond, OnBtnDiamondPressHoldEnd);
        }
        //福袋
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_fudai, OnClickBtnFudai);
        //赛事
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_saishi, OnClickBtnSaishi);
        //战绩
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_zhanji, OnClickBtnZhanji);
        //捕狼指引
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_buliangzhiyin, OnClickBtnTutorial);
        //月卡
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_yueka, OnClickBtnYueka);
        //礼包
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_libao, OnClickBtnLibao);
        //赛季
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_saiji, OnClickBtnSaiji);
        //豪华房
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_luxuryRoom, OnClickBtnLuxuryRoom);

        //专属成就
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_achievement, OnClickBtnAchievement);
        //关注看房间活动
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_guanzhan, OnClickBtnGuanzhan);
        //幻装入口
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_huanzhuang, OnClickBtnHuanzhuang);
        //关注好友的房间
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_FollowRoom, OnClickBtnFollowRoom);
        //选择桌子
        SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_ChooseBoard, OnClickChooseBoard);

		SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_six, OnClickBtnSix);
		SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_nine, OnClickBtnNine);
		SetEvent(e_XuLie_ID.E_XL_MID_PAGE, chip_btn_twelve, OnClickBtnTwelve);
	}

    /// <summary>
    /// Applies stored effect and music volumes to AgoraManager; a preference that was never saved
    /// falls back to 100.
    /// </summary>
    private void SetEffectAndMusicVolume()
    {
        int effVolume = PlayerPrefs.GetInt(RoomSettingConst.EffectSoundVolume, 100);
        int bgVolume = PlayerPrefs.GetInt(RoomSettingConst.MusicVolume, 100);

        AgoraManager.inst.SetEffectVolume(effVolume);
        AgoraManager.inst.SetMusicVolume(bgVolume);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Zero means no long press is in progress; it is set on press begin and reset to zero on hold
    /// end.
    /// </summary>
    private long debugLongPressBeginTime = 0;
    /// <summary>
    /// Order matters: events are subscribed before the wallet and page requests go out, so their
    /// replies can reach the handlers.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshMidPlayerInfo", RefreshUserInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshMidButtons", RefreshMidButtons);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("MoneyUpdate", RefreshMoneyInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshTopInfoCoin", RefreshTopInfoCoin);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("AvatarDataLoad", OnAvatarDataLoad);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("LuckyBagNewInfo", RefreshLuckyBagRed);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("DailyTaskRed", RefreshRenwuRed);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("MonthCardNewInfo", RefreshMonthCardRed);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("ThreeDayPackage_RefreshRed", RefreshLibaoRed);
        if (AppConst.IS_DEV)
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("DebugTriggerAnim", DebugPlayAnim);
        }

        // The panel is hidden first and is only shown again on the no-room path at the end.
        if (m_Cmp.ContainsKey("panelRoot") && m_Cmp["panelRoot"] != null)
        {
            (m_Cmp["panelRoot"] as GameObject).SetActive(false);
        }

        WkCurrencyMod.Inst.GetWallInfo();
        RoomMod.Inst.GetMidPageInfo();

        JsonData data = AppConst._gameParamInfo;
        // Saiji, achievement and luxury modes close this page and open their own screen instead;
        // the room parameters below are not read in those cases.
        if (WolfKillGame.Instance.IsSaiji)
        {
            Close();
            DlgWkLuxurySaiji_Main._ins.Open(null, null, new object[]{0, 1});
            return;  
        }

        if (WolfKillGame.Instance.IsAchievement)
        {
            Close();
            AchievementMod.Inst.OpenAchievement(1);
            return;
        }

        if (WolfKillGame.Instance.IsLuxury)
        {
            Close();
            LuxuryGameMod.Inst.OpenLuxuryRank(0, 0);
            return;
        }
        
        // These casts assume _gameParamInfo carries roomId, gameArea, roleNum and roomType with
        // these JSON types; a missing key or a different type throws here.
        int roomId = (int)data["roomId"];
        string gameArea = (string)data["gameArea"];
        int roleNum = (int)data["roleNum"];
        int roomType = (int)data["roomType"];
        // Any nonzero room value or a non-empty gameArea means a game is pending. For example
        // roomId 0, gameArea "" and roleNum 9 still takes this branch because roleNum is not 0.
        if (roomId != 0 || !string.IsNullOrEmpty(gameArea) || roleNum != 0 || roomType != 0)
        {
            // backToMidPage records which path was taken: 0 while connecting to a game, 1 when the
            // page itself is shown.
            data["backToMidPage"] = 0;
            // The wait dialog gets 15f and a localized string as its two parameters.
            DlgWkWait._ins.Open(null, null, new object[2]
            {
                15f,
                WkStrHelper.GetSafeStr(10180006)
            });
            DaDianSystem.DaDian(new KeyValueEntry<string, string>("OnMidPage Show", "开始建立连接"), "wolf_game", "wolf_game", "");
            NetMod.Inst.ConnectGame();
            
           
        }
        else
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOWWOLF_SPLASH", 0);
            data["backToMidPage"] = 1;
            (m_Cmp["panelRoot"] as GameObject).SetActive(true);
            // Shows the avatar of the logged-in user.
            m_Dlg.GetComponent<CommonAvatarModel>().ShowActor(Selrevio.Const.Store.userData.uid,true);

            WKDailyTaskMod.Inst.GetDailyTaskData();

            WKNimMod.Inst.QueryAllSessionAndContacts();
        }
    }

    /// <summary>
    /// Removes exactly the handlers added in OnShow; a name added there without a matching DelEvent
    /// here stays registered after hide.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        m_Dlg.GetComponent<CommonAvatarModel>().HideActor();
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshMidPlayerInfo", RefreshUserInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshMidButtons", RefreshMidButtons);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("MoneyUpdate", RefreshMoneyInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshTopInfoCoin", RefreshTopInfoCoin);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("AvatarDataLoad", OnAvatarDataLoad);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("LuckyBagNewInfo", RefreshLuckyBagRed);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("DailyTaskRed", RefreshRenwuRed);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("MonthCardNewInfo", RefreshMonthCardRed);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("ThreeDayPackage_RefreshRed", RefreshLibaoRed);
        if (AppConst.IS_DEV)
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("DebugTriggerAnim", DebugPlayAnim);
        }
    }

    private void OnBtnDiamondPressBegin(int a, object b)
    {
        if (AppConst.IS_DEV == false)
        {
            return;
        }
        debugLongPressBeginTime = Utils.GetCurrentTime();
    }

    private void OnBtnDiamondPressHold(int a, object b)
    {
        if (AppConst.IS_DEV == false)
        {
            return;
        }
        long currentTime = Utils.GetCurrentTime();
        // Opens the debug view once the hold has lasted at least 2 units of Utils.GetCurrentTime.
        // For example, begin at 100 and current 102 gives a difference of 2, so the view opens.
        // The m_OnOpen check keeps repeated hold events from opening it again.
        if (debugLongPressBeginTime > 0 && currentTime > debugLongPressBeginTime)
        {
            if (currentTime - debugLongPressBeginTime >= 2)
            {
                if (DlgWkDebugView._ins.m_OnOpen == false)
                {
                    DlgWkDebugView._ins.Open();
                }
            }
        }
    }

    private void OnBtnDiamondPressHoldEnd(int a, object b)
    {
        if (AppConst.IS_DEV == false)
        {
            return;
        }
        debugLongPressBeginTime = 0;
    }

    /// <summary>
    /// A null payload shows the first button group and returns before the m_OnOpen check, so this
    /// happens even while the page is closed.
    /// </summary>
    private void RefreshUserInfo(object obj)
    {
        if (obj == null)
        {
            groupBtns_1.SetActive(true);
            groupBtns_2.SetActive(false);
            return;
        }
        if (!m_OnOpen)
        {
            return;
        }
        // Assumes a non-null payload is a PlayerMidInfoResponse; any other type makes response
        // null and the next line throws.
        PlayerMidInfoResponse response = obj as PlayerMidInfoResponse;
        Tp<UIText>.Get(m_Cmp["txtName"]).text = response.userName;
        HttpLoad.inst.LoadGifForAvatar(response.vipIcon, Tp<UIImage>.Get(m_Cmp["rankTitle"]));

        // A non-negative seasonRankLevel shows the season star item, and a negative one shows the
        // duanwei icon and full rating name instead.
        if (response.seasonRankLevel >= 0)
        {
            duanweiGo.SetActive(false);
            seasonStarIterm.SetActive(true);
            seasonStarIterm.SetSeasonStarLevel(response.seasonRankLevel);
        }
        else
        {
            duanweiGo.SetActive(true);
            seasonStarIterm.SetActive(false);
            HttpLoad.inst.LoadGif(response.ratingIcon, Tp<UIImage>.Get(m_Cmp["imgDuanwei"]), null, false);
            Tp<UIText>.Get(m_Cmp["txtDuanwei"]).text = response.ratingFullName;
        }

        // The first group is used only when both levels are low. For example, ratingLevel 1 and
        // ratingRankLevel 2 give isNew true, while ratingLevel 2 gives false and shows the second
        // group.
        bool isNew = response.ratingLevel <= 1 && response.ratingRankLevel <= 2;
        groupBtns_1.SetActive(isNew);
        groupBtns_2.SetActive(!isNew);
    }

    /// <summary>
    /// Only re-requests wallet data; the text itself is written by SetMoneyInfo when
    /// UI_RefreshTopInfoCoin fires.
    /// </summary>
    private void RefreshMoneyInfo(object b)
    {
        WkCurrencyMod.Inst.GetWallInfo();
    }

    /// <summary>
    /// Prefers the preformatted count strings and falls back to the raw numeric counts when a
    /// string is null or empty.
    /// </summary>
    private void SetMoneyInfo()
    {
        string coinCnt = WkCurrencyMod.Inst.CoinCountStr;
        if (string.IsNullOrEmpty(coinCnt))
        {
            coinCnt = WkCurrencyMod.Inst.CoinCount.ToString();
        }
        Tp<UIText>.Get(m_Cmp["txtCoin"]).SetText(coinCnt);

        string diamondCnt = WkCurrencyMod.Inst.DiamondCountStr;
        if (string.IsNullOrEmpty(diamondCnt))
        {
            diamondCnt = WkCurrencyMod.Inst.DiamondCount.ToString();
        }
        Tp<UIText>.Get(m_Cmp["txtDiamond"]).SetText(diamondCnt);
    }

    private void RefreshTopInfoCoin(object obj)
    {
        SetMoneyInfo();
    }

    private void CreateActor(string str)
    {
        CommonAvatarModel model = m_Dlg.GetComponent<CommonAvatarModel>();
        if (model != null)
        {
            model.CreateActor(str);
        }
    }

    /// <summary>
    /// Avatar data for any other uid is ignored, so only the logged-in user's actor is rebuilt on
    /// this page.
    /// </summary>
    private void OnAvatarDataLoad(object obj)
    {
        AvatarNetData avatarData = obj as AvatarNetData;
        if (avatarData == null)
        {
            return;
        }
        if (avatarData.Uid == Selrevio.Const.Store.userData.uid)
        {
            CreateActor(avatarData.Data);
        }
    }

    /// <summary>
    /// Dev only: expects an object array of length two or more whose first element is a trigger
    /// name, and sets that trigger on every Animator under the current actor.
    /// </summary>
    public void DebugPlayAnim(object obj)
    {
        if (AppConst.IS_DEV == false)
        {
            return;
        }
        object[] ary = obj as object[];
        if (ary.Length >= 2)
        {
            string animName = ary[0] as string;
            if (string.IsNullOrEmpty(animName) == false)
            {
                CommonAvatarModel model = m_Dlg.GetComponent<CommonAvatarModel>();
                if (null != model)
                {
                    var animators = model.ActorEntity.GameObject.GetComponentsInChildren<Animator>();
                    foreach (var anim in animators)
                    {
                        anim.SetTrigger(animName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// btnDic is cleared before both columns are rebuilt, so the keys from left and right together
    /// must be unique: Dictionary.Add throws on a duplicate key.
    /// </summary>
    private void RefreshMidButtons(object obj)
    {
        PlayerMidBttonsResponse response = obj as PlayerMidBttonsResponse;
        btnDic.Clear();

        RefreshBtns(response.left, leftBtns, midLeftTrans);
        RefreshBtns(response.right, rightBtns, midRightTrans);

        // Red dots set from the response data in SetData are then overwritten for the lucky bag
        // and month card by their mods' own states.
        RefreshButtonsRed();
    }

    /// <summary>
    /// Reuses pooled items by index and clones midBtnTrans under parent only when the pool is
    /// shorter than the list. For example, with 3 pooled items and 5 buttons, items 0 to 2 are
    /// reused and two clones are added. With 2 buttons, item 2 is hidden by the loop at the end.
    /// </summary>
    private void RefreshBtns(List<PlayerMidBttonData> btns, List<WKMidBtnItem> items, Transform parent)
    {
        for (int i = 0; i < btns.Count; i++)
        {
            InitButtonData(btns[i].buttonId, btns[i].gameId, out string btnKey, out int conId);

            // A button id with no mapping is skipped; it hides any item already pooled at that
            // position and adds nothing to btnDic.
            if (string.IsNullOrEmpty(btnKey))
            {
                if (items.Count > i)
                {
                    items[i].SetActive(false);
                }
                continue;
            }

            WKMidBtnItem btnItem;
            if (items.Count < i + 1)
            {
                btnItem = new WKMidBtnItem(UnityEngine.Object.Instantiate(midBtnTrans, parent).transform);
                items.Add(btnItem);
            }
            else
            {
                btnItem = items[i];
            }

            btnItem.SetActive(true);
            btnItem.SetData(btnKey, conId, btns[i]);

            btnDic.Add(btnKey, btnItem);
        }

        if (items.Count > btns.Count)
        {
            for (int i = btns.Count; i < items.Count; i++)
            {
                items[i].SetActive(false);
            }
        }
    }

    //button按钮数据赋值
    private void InitButtonData(int buttonId, int gameId, out string btnKey, out int controlID)
    {
        btnKey = "";
        controlID = 0;
        switch (buttonId)
        {
            case 4:
                {
                    btnKey = "Fudai";
                    controlID = chip_btn_fudai;
                    break;
                }
            case 7:
                {
                    btnKey = "Tutorial";
                    controlID = chip_btn_buliangzhiyin;
                    break;
                }
            case 11:
                {
                    btnKey = "Saishi";
                    controlID = chip_btn_saishi;
                    break;
                }
            case 16:
                {
                    // Id 16 is shared by three entries, and the gameId compared against PlayType
                    // picks which one is shown.
                    if (gameId == (int)PlayType.PLAY_TYPE_SEASON)
                    {
                        btnKey = "Saiji";
                        controlID = chip_btn_saiji;
                    }
                    else if (gameId == (int)PlayType.PLAY_TYPE_LUXURY)
                    {
                        btnKey = "LuxuryRoom";
                        controlID = chip_btn_luxuryRoom;
                    }
                    else if (gameId == (int)PlayType.PLAY_TYPE_ACHIEVEMENT)
                    {
                        btnKey = "Achievement";
                        controlID = chip_btn_achievement;
                    }
                    break;
                }
            case 18:
                {
                    btnKey = "Zhanji";
                    controlID = chip_btn_zhanji;
                    break;
                }
            case 19:
                {
                    btnKey = "MonthCard";
                    controlID = chip_btn_yueka;
                    break;
                }
            case 20:
                {
                    btnKey = "Libao";
                    controlID = chip_btn_libao;
                    break;
                }
            case 17:
                {
                    //其他
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    //按钮上的小红点数据
    private void RefreshButtonsRed()
    {
        // Pulls the current states from the mods directly, because the event-driven updates may
        // have fired before the buttons existed.
        RefreshLuckyBagRed(LuckyBagMod.GetRedState());
        RefreshMonthCardRed(MonthCardMod.GetRedState());
    }

    /// <summary>
    /// The payload must be a boxed bool, since a null or other type throws on the cast. It has no
    /// effect when no Fudai button is in the current layout.
    /// </summary>
    private void RefreshLuckyBagRed(object obj)
    {
        bool isRed = (bool)obj;
        if (btnDic.ContainsKey("Fudai"))
        {
            btnDic["Fudai"].SetRed(isRed);
        }
    }

    private void RefreshRenwuRed(object obj)
    {
        bool isRed = (bool)obj;
        if (btnDic.ContainsKey("Renwu"))
        {
            btnDic["Renwu"].SetRed(isRed);
        }
    }

    private void RefreshMonthCardRed(object obj)
    {
        bool isRed = (bool)obj;
        if (btnDic.ContainsKey("MonthCard"))
        {
            btnDic["MonthCard"].SetRed(isRed);
        }
    }

    private void RefreshLibaoRed(object obj)
    {
        bool isRed = (bool)obj;
        if (btnDic.ContainsKey("Libao"))
        {
            btnDic["Libao"].SetRed(isRed);
        }
    }

    /// <summary>
    /// The dot stays on until the stored flag equals 1; an unset preference reads as 0, so it
    /// starts red.
    /// </summary>
    private void RefreshRedPoint_QianDao()
    {
        bool isRed = PlayerPrefs.GetInt(CommonUIUtils.GetPlayerPrefs_key("wk_qiandao")) != 1;
        if (btnDic.ContainsKey("Qiandao"))
        {
            btnDic["Qiandao"].SetRed(isRed);
        }
    }

    /// <summary>
    /// Leaving resets msCid and the camera size, shows the root background, closes this page and
    /// the room, gaming and top-info dialogs, and then stops the game.
    /// </summary>
    private void OnBack2Hall(int a, object b)
    {
        WolfKillGame.msCid = 0;
        IxsaRa.SingletonMono<CameraAdjust>.Instance.ResetSize();
        UIRoot.instance.ShowBg(true);
        Close();
        DlgWkRoom._ins.Close();
        DlgWkGaming._ins.Close();
        DlgWkRoomTopInfo._ins.Close();
        WolfKillGame.Instance.StopGame();
    }
    //金币商城
    private void OnClickBtnCoin(int arg1, object arg2)
    {
        DlgWKCoinCharge._ins.Open();
    }
    //钻石商城
    private void OnClickBtnDiamond(int arg1, object arg2)
    {
        DlgWKIosRecharge._ins.Open(null, null, 1);
    }
    //抽奖
    private void OnClickBtnFudai(int arg1, object arg2)
    {
        LuckyBagMod.GetLuckyBagList();
    }
    //战绩
    private void OnClickBtnZhanji(int arg1, object arg2)
    {
        WKJumpMod.Jump(WKJumpType.BattleRecord);
    }
    //赛事
    private void OnClickBtnSaishi(int arg1, object arg2)
    {
        //比赛活动
        int saishiId = Convert.ToInt32(arg2);
        SaishiMod.Inst.EnterSaiShi(saishiId);
    }
    //新手指引
    private void OnClickBtnTutorial(int arg1, object arg2)
    {
        // Passes an int array of three zeros as the parameter.
        DlgWkTutorialMain._ins.Open(null, null, new int[3]);
    }
    //赛季
    private void OnClickBtnSaiji(int conId, object obj)
    {
        WKJumpMod.Jump(WKJumpType.SaijiMain);
    }

    private void OnClickBtnLuxuryRoom(int conId, object obj)
    {
        WKJumpMod.Jump(WKJumpType.LuxuryRoom);
    }

    //月卡
    private void OnClickBtnYueka(int arg1, object arg2)
    {
        MonthCardMod.GetMonthCardInfo();
    }
    //礼包
    private void OnClickBtnLibao(int conId, object obj)
    {
        int typeId = Convert.ToInt32(obj);
        LibaoMod.Inst.GetLibaoHomeInfo(typeId);
    }
    //专属成就
    private void OnClickBtnAchievement(int arg1, object arg2)
    {
        AchievementMod.Inst.OpenAchievement(0);
    }
    //任务
    private void OnClickBtnRenwu(int arg1, object arg2)
    {
    }
    //签到
    private void OnClickBtnQiandao(int arg1, object arg2)
    {
        PlayerPrefs.SetInt(CommonUIUtils.GetPlayerPrefs_key("wk_qiandao"), 1);
        RefreshRedPoint_QianDao();
        string url = LE_API_WolfKill.QianDao;
        RALBETOR.OpenWebView(url, "签到", Application.platform == RuntimePlatform.Android ? 4 : 3);
    }
    //路段
    private void OnClickBtnRoad(int arg1, object arg2)
    {
        CommonUIUtils.ShowToast(10190027);
    }
    //活动
    private void OnClickBtnHuodong(int arg1, object arg2)
    {
        CommonUIUtils.ShowToast(10190027);
    }
    //关注房间活动
    private void OnClickBtnGuanzhan(int arg1, object arg2)
    {
        FollowRoomMod.GetFollowRoomBanner( (int)ActivityFollowRoomEntry.Home );
    }

    /// <summary>
    /// Dispatches the avatar-open request with this entry point before closing the page.
    /// </summary>
    private void OnClickBtnHuanzhuang(int arg1, object arg2)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_AVATAR_ONOPEN", new object[] { ConstDefine.AvatarOpenFrom.WolfKillStart, 0 });
        Close();
    }

    /// <summary>
    /// Static, so it reads no page state; it calls the banner request with no entry argument,
    /// unlike OnClickBtnGuanzhan.
    /// </summary>
    private static void OnClickBtnFollowRoom(int arg1, object arg2)
    {
        FollowRoomMod.GetFollowRoomBanner();
    }

    //选择桌子
    private void OnClickChooseBoard(int arg1, object arg2)
    {
        WkChooseTableMod.Inst.OnRequestChooseTableData();
    }

    /// <summary>
    /// The six, nine and twelve buttons pass 6, 9 and 12 to RoomMod.Doclick.
    /// </summary>
    private void OnClickBtnSix(int a, object b)
	{
		RoomMod.Inst.Doclick(6);
	}

	private void OnClickBtnNine(int a, object b)
	{
		RoomMod.Inst.Doclick(9);
	}

	private void OnClickBtnTwelve(int a, object b)
	{
		RoomMod.Inst.Doclick(12);
	}

	/// <summary>
	/// Wraps one cloned button and binds its children by relatedGameObject index: 0 icon, 1 svga, 2
	/// red dot, 3 hot mark.
	/// </summary>
	private class WKMidBtnItem
    {
        private GameObject go;
        private UIButton btn;
        private UIImage icon;
        private SvgaComponent svga;
        private GameObject redGo;
        private GameObject hotGo;
        public WKMidBtnItem(Transform trans)
        {
            go = trans.gameObject;
            UIItem item = trans.GetComponent<UIItem>();
            btn = trans.GetComponent<UIButton>();
            icon = item.relatedGameObject[0].GetComponent<UIImage>();
            svga = item.relatedGameObject[1].GetComponent<SvgaComponent>();
            redGo = item.relatedGameObject[2];
            hotGo = item.relatedGameObject[3];
        }

        /// <summary>
        /// Renames the object to the key, and sets the control id that routes clicks plus the
        /// typeId carried as the button value. A non-empty urlSvga plays an animation; otherwise
        /// the icon loads from url.
        /// </summary>
        public void SetData(string name, int btnId, PlayerMidBttonData data)
        {
            go.name = name;
            btn.controlID = btnId;
            btn.value = data.typeId;
            bool isGif = string.IsNullOrEmpty(data.urlSvga);
            svga.gameObject.SetActive(!isGif);
            icon.gameObject.SetActive(isGif);

            if (!isGif)
            {
                svga.PlaySvga(data.urlSvga);
            }
            else
            {
                HttpLoad.inst.LoadGif(data.url, icon, () =>
                {
                    // Only .gif URLs are resized to their native size after loading; other images
                    // keep the layout size of the icon.
                    if (data.url.EndsWith(".gif"))
                    {
                        icon.SetNativeSize();
                    }
                });
            }

            SetRed(data.redDot);
            SetHot(data.hot);
        }

        public void SetRed(bool isRed)
        {
            redGo.SetActive(isRed);
        }

        private void SetHot(bool isHot)
        {
            hotGo.SetActive(isHot);
        }

        public void SetActive(bool isActive)
        {
            go.SetActive(isActive);
        }
    }
}
