/*
 * Keeps the in-room drawer of feature shortcuts and the first-win gift package offered after a
 * game. Gift details reach gameEndGiftInfo either from the ScgameEndShowPackage server push or
 * from RequestDrawer_giftPack, which also rebuilds drawerInfoDic through SetDrawerData and
 * GetOneDrawInfo. Each drawer entry carries an icon name, an open action and a red-dot flag. Red
 * dots are computed from other modules when entries are built, re-checked by
 * GetInit_RedPoint_Drawer, and changed later through SetRedPoint by the lucky-bag and month-card
 * events. Opening the gift sets a PlayerPrefs flag that keeps its red dot off afterwards, and Init
 * must run for the push and event handlers to exist, registering none in luxury mode.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Selrevio;

namespace WolfKill
{
    public class DrawerAndGiftPackMod : IxsaRa.ModuleBase<DrawerAndGiftPackMod>
    {
        #region 抽屉&首胜礼包
        /// <summary>
        /// Set true by OnSCGameEndShowPackage when a matching package arrives; only a call to
        /// SetFirstWinGift(false) clears it, and it does not follow whether gameEndGiftInfo is
        /// still set.
        /// </summary>
        bool isHasFirstWinGift = false;
        /// <summary>
        /// true 首胜礼包开启
        /// </summary>
        public bool GetIsFirstWinGift()
        {
            return isHasFirstWinGift;
        }
        public void SetFirstWinGift(bool isHas)
        {
            isHasFirstWinGift = isHas;
        }

        /// <summary>
        /// The current gift package, where null means none; filled by the server push and by
        /// RequestDrawer_giftPack, cleared by SetGameEndGiftInfo and at the start of
        /// RequestDrawer_giftPack, and the open, buy and settlement-request methods that read it
        /// return early or do nothing while it is null.
        /// </summary>
        GameEndGiftInfo gameEndGiftInfo;

        #region 抽屉 相关
        /// <summary>
        /// 抽屉中现在有的图标数据
        /// </summary>
        private Dictionary<EDrawerItemType, DrawerInfo> drawerInfoDic = new Dictionary<EDrawerItemType, DrawerInfo>();  

        /// <summary>
        /// 抽屉中 的红点
        /// </summary>
        private Dictionary<ERoomRedPoint, RedPointInfo> redPointDic_homePage = new Dictionary<ERoomRedPoint, RedPointInfo>();  

        /// <summary>
        /// 抽屉 中每种功能 的图标后缀
        /// </summary>
        Dictionary<EDrawerItemType, string> kDrawerIconDic = new Dictionary<EDrawerItemType, string>()
        {
            {EDrawerItemType.LIBAO,"libao"},
            {EDrawerItemType.TUTORIAL,"tutorial"},
            {EDrawerItemType.CAPTAIN_TASK,"captain_task"},
            {EDrawerItemType.TUWANXIU,"tuwanxiu"},
            {EDrawerItemType.FUDAI,"fudai"},
            {EDrawerItemType.BARRAGE, "barrage"},
            {EDrawerItemType.TASK, "task"},
            {EDrawerItemType.YUEKA,"yueka"},
            {EDrawerItemType.PASSPORT,"passport"},
            {EDrawerItemType.SHOP,"shop"},
        };

        /// <summary>
        /// 初始化 抽屉数据
        /// </summary>
        void SetDrawerData(bool isHasLiBao, long endTime = 0L)
        {
            // Cleared first because Dictionary.Add throws on a key already present; every rebuild
            // ends with the same five entries, SHOP, PASSPORT, FUDAI, TUWANXIU and BARRAGE, each a
            // new DrawerInfo with endTime 0 whose red dot reflects the other modules at this
            // moment.
            drawerInfoDic.Clear();
            drawerInfoDic.Add( EDrawerItemType.SHOP, GetOneDrawInfo(EDrawerItemType.SHOP ));
            drawerInfoDic.Add( EDrawerItemType.PASSPORT, GetOneDrawInfo(EDrawerItemType.PASSPORT ));
            drawerInfoDic.Add( EDrawerItemType.FUDAI, GetOneDrawInfo(EDrawerItemType.FUDAI ));
            drawerInfoDic.Add( EDrawerItemType.TUWANXIU, GetOneDrawInfo(EDrawerItemType.TUWANXIU ));
            drawerInfoDic.Add( EDrawerItemType.BARRAGE, GetOneDrawInfo(EDrawerItemType.BARRAGE ));
        }
        /// <summary>
        /// 抽屉 图标 信息
        /// </summary>
        public Dictionary<EDrawerItemType, DrawerInfo> GetDrawerData()
        {
            // Returns the live dictionary, so a reference taken earlier sees later SetRedPoint
            // changes, and sees its contents replaced when SetDrawerData clears and refills it.
            return drawerInfoDic;
        }
        /// <summary>
        /// 通过type 返回每种数据
        /// </summary>
        private DrawerInfo GetOneDrawInfo(EDrawerItemType type, long endTime = 0L)
        {
            DrawerInfo info = new DrawerInfo();
            string tmpIcon;
            // A type missing from kDrawerIconDic keeps name and icon unset; for FUDAI the lookup
            // gives name "fudai" and icon "Drawer_fudai".
            if (kDrawerIconDic.TryGetValue(type, out tmpIcon))
            {
                info.name = tmpIcon;
                info.icon = $"Drawer_{tmpIcon}";
            }

            info.endTime = endTime;
            info.type = type;
            // Each case binds the open method stored in action; FUDAI, YUEKA, PASSPORT and SHOP
            // take their red dot from the owning module's state at build time, while TUTORIAL,
            // CAPTAIN_TASK, TUWANXIU, BARRAGE and TASK leave showRedPoint at its default.
            switch (type)
            {
                case EDrawerItemType.LIBAO:
                    info.action = OpenLibao;
                    if (gameEndGiftInfo != null)
                    {
                        // endTimespan is an absolute Unix-seconds deadline, so the dot shows only
                        // while the current time is before it and the stored click flag is still
                        // 0, e.g. a deadline of now plus 300 with no earlier open gives a red dot.
                        if (gameEndGiftInfo.endTimespan > DateTimeOffset.Now.ToUnixTimeSeconds() &&
                        GetFirstWinClick() <= 0)
                        {
                            info.showRedPoint = true;
                        }
                    }
                    break;
                case EDrawerItemType.TUTORIAL:
                    info.action = OpenTutorial;
                    break;
                case EDrawerItemType.CAPTAIN_TASK:
                    info.action = OpenCaptain_task;
                    break;
                case EDrawerItemType.TUWANXIU:
                    info.action = OpenSelrevioXiu;
                    break;
                case EDrawerItemType.FUDAI:
                    info.action = OpenFudai;
                    info.showRedPoint = LuckyBagMod.GetRedState();
                    break;
                case EDrawerItemType.BARRAGE:
                    info.action = OpenBarrage;
                    break;
                case EDrawerItemType.TASK:
                    info.action = OpenTask;
                    break;
                case EDrawerItemType.YUEKA:
                    info.action = OpenYueka;
                    info.showRedPoint = MonthCardMod.GetRedState();
                    break;
                case EDrawerItemType.PASSPORT:
                    info.action = OpenPassport;
                    info.showRedPoint = IxsaRa.Singleton<WKPassportMod>.Inst.IsPassportRed();
                    break;
                case EDrawerItemType.SHOP:
                    info.action = OpenShop;
                    info.showRedPoint = IxsaRa.Singleton<WKShopMod>.Inst.GetShopRed();
                    break;
            }

            return info;
        }

        void OpenYueka() 
        {   
            MonthCardMod.GetMonthCardInfo();
        }
        void OpenFudai()
        {
            // OpenFudai, OpenBarrage, OpenLibao, OpenPassport, OpenShop and OpenSelrevioXiu
            // dispatch ClosePackTimer before their own work; OpenYueka, OpenCaptain_task, OpenTask
            // and OpenTutorial do not.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ClosePackTimer", null);
            Debugger.LogError("打开福袋");
            LuckyBagMod.GetLuckyBagList();
        }
        void OpenBarrage()
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ClosePackTimer", null);
            Debugger.LogError("打开弹幕");

            // 游戏中存活的玩家不能发弹幕
            TablePlayer info = IxsaRa.Singleton<TablePlayerMod>.Inst.GetSelf();
            // Only a seated, living player is stopped, and only while the state is GAME; audience
            // members, dead players, a null self and every other state reach the toggle below.
            if (GameState.CurrentState.State == EWKStates.GAME)
            {
                if (info != null && (!info.IsAudience()) && !info.IsDead)
                {
                    CommonUIUtils.ShowToast(10190055);
                    return;
                }
            }
            
            Events.Barrage.OpenCloseBarrage.SafeInvoke();
        }
        void OpenLibao()
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ClosePackTimer", null);
            Debugger.LogError("打开礼包");
            if (gameEndGiftInfo != null)
            {
                // The flag is written before the request, so GetFirstWinClick already returns 1
                // when the red dot is next evaluated, and it stays set whether or not the request
                // succeeds.
                SetFirstWinClick();
                RequestGiftInfo(gameEndGiftInfo.configId, gameEndGiftInfo.platform);

                // 清除 礼包红点
                SetRedPoint(EDrawerItemType.LIBAO, false );
            }    
        }
        void OpenCaptain_task()
        {
            Debugger.LogError("打开队长任务");
            // The web view uses WEBDISPLAYMODE_WEBFULL on Android and WEBDISPLAYMODE_WEBHALF on
            // every other platform; the address switches on AppConst.IS_DEV and carries
            // WolfKillGame.msCid.
            RALBETOR.OpenWebView($"https://y{ (AppConst.IS_DEV ? "-test": "")}.game-portal.example/captain_task_u3d?cid={WolfKillGame.msCid}&index=1&ver=1", "队长任务", Application.platform == RuntimePlatform.Android ? RALBETOR.WebDisplayMode.WEBDISPLAYMODE_WEBFULL : RALBETOR.WebDisplayMode.WEBDISPLAYMODE_WEBHALF);
        }
        void OpenTask()
        {
            Debugger.LogError("打开任务");
            IxsaRa.Singleton<WKDailyTaskMod>.Inst.GetDailyTaskData();
        }
        void OpenTutorial()
        {
            Debugger.LogError("打开新手教程");
            // The third value passed to the tutorial dialog is the current room's
            // RoomTableBoardId.
            DlgWkTutorialMain._ins.Open(null, null, new int[] {1, 1, IxsaRa.Singleton<RoomMod>.Inst.RoomTableBoardId} ); 
        }

        /// <summary>
        /// 节日福利
        /// </summary>
        void OpenPassport()
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ClosePackTimer", null);
            WKJumpMod.Jump(WKJumpType.Passport);
        }

        /// <summary>
        /// 商店
        /// </summary>
        void OpenShop()
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ClosePackTimer", null);
            IxsaRa.Singleton<WKShopMod>.Inst.OpenShopView();
        }

        void OpenSelrevioXiu()
        {
            Debugger.LogError("打开兔玩秀");
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ClosePackTimer", null);
            // A match-limited user gets only a toast and returns, so DaDian is not reached;
            // otherwise DaDian fires whether the GAME message or the avatar-open event was chosen.
            if (IxsaRa.Singleton<RoomMod>.Inst.IsMatchLimitUserInfo())
            {
                CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10191008));
                return;
            }
            if (GameState.CurrentState.State == EWKStates.GAME)
            {
                DlgWkMessage._ins.Open(null,null,"请准备环节进行前往");
            }
            else
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_AVATAR_ONOPEN", new object[] {ConstDefine.AvatarOpenFrom.ROOMSHOPPING, 0} );
            }
            
            DaDianSystem.DaDian(49, "selrevio_show", "selrevio_show", "");
        }
        #endregion

        #region 游戏结算 抽屉 中礼包动画表现
        #region 野猪进屋动画
        bool _inGameDrawShow = false;
        /// <summary>
        /// Set by outside code and dropped back to null whenever InGameDrawShow is set to false.
        /// </summary>
        public Transform OpenParentTransform;
        /// <summary>
        /// Every assignment, even one that repeats the current value, raises CheckDrawBlockBtn with
        /// the new value, and a false value also clears OpenParentTransform first.
        /// </summary>
        public bool InGameDrawShow { get 
            { 
                return _inGameDrawShow;
            } 
            set
            {
                _inGameDrawShow = value;
                if (!_inGameDrawShow)
                {
                    OpenParentTransform = null;
                }
                Events.TableBoard.CheckDrawBlockBtn.SafeInvoke(_inGameDrawShow);
            } 
        }

        public void BuyFirstGift(Action callback)
        {
            // Without gift data the method returns before paying, and callback is never run.
            if (gameEndGiftInfo ==null)
            {
                Debugger.Log("去 购买 礼包----礼包数据 为空");
                return;
            }

            IxsaRa.Singleton<WKPayMod>.Inst.Pay(gameEndGiftInfo.packageId, callback, 0);
        }
        public void BuyFirstGiftSuccess()
        {
            if (gameEndGiftInfo ==null)
            {
                Debugger.LogError("首胜礼包数据 为空");
                return;
            }

            // Reports the purchase to the endpoint formatted with configId; the reply only decides
            // which log line is written, and no state in this class changes.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.FirstWinGift_BuySuccess, gameEndGiftInfo.configId), "", 
            (string data) => {

                // A reply that is not a JSON object makes JObject.Parse throw inside the callback;
                // a reply without a code field converts from null to 0 and logs success.
                int code = Convert.ToInt32(JObject.Parse(data)["code"]);
                if (code == 0)
                {
                    Debugger.Log("购买首胜礼包后 ，通知服务器成功");
                }
                else
                {
                    Debugger.Log("购买首胜礼包后 ，通知服务器失败");
                }
            });
        }
        #endregion
        void OnSCGameEndShowPackage(object obj)
        {
            Debugger.Log("服务器 推送   ---- 收到首胜礼包");
            SCGameEndShowPackage data = obj as SCGameEndShowPackage;

            string platform = "2";
            // Only PackageType 2 is handled; a null or other payload leaves gameEndGiftInfo and
            // the first-win flag unchanged.
            if (data == null || data.PackageType != 2)
            {
                return;
            }
            
            // Takes the first package whose Platform equals "2" and stops; with no match nothing
            // changes, so an earlier gift stays in place.
            for (int i = 0; i < data.ShowPackages.Count; i++)
            {
                if (data.ShowPackages[i].Platform == platform)
                {
                    gameEndGiftInfo = new GameEndGiftInfo();
                    gameEndGiftInfo.configId = data.ShowPackages[i].ConfigId;
                    gameEndGiftInfo.rewardName = data.ShowPackages[i].RewardName;
                    gameEndGiftInfo.level = data.ShowPackages[i].Level;
                    gameEndGiftInfo.sort = data.ShowPackages[i].Sort;
                    gameEndGiftInfo.packageId = data.ShowPackages[i].PackageId;
                    gameEndGiftInfo.templateId = data.ShowPackages[i].TemplateId;
                    gameEndGiftInfo.platform = data.ShowPackages[i].Platform;
                    gameEndGiftInfo.countDown = data.ShowPackages[i].CountDown;

                    // The relative CountDown seconds become an absolute deadline, e.g. CountDown
                    // "600" received at Unix time 1000000 gives endTimespan 1000600.
                    gameEndGiftInfo.endTimespan = DateTimeOffset.Now.ToUnixTimeSeconds()+ Convert.ToInt64(data.ShowPackages[i].CountDown);
                    gameEndGiftInfo.showType = data.ShowPackages[i].ShowType;

                    SetFirstWinGift(true);
                    return;
                }
            }
            
        }

        /// <summary>
        /// true 有首胜礼包
        /// </summary>
        public bool IsHasData_Settlement()
        {
            // Tests presence only; an expired gift still counts, since endTimespan is not checked
            // here.
            return gameEndGiftInfo != null;
        }
        public void SetGameEndGiftInfo()
        {
            // Clears the stored gift, after which the open, buy and settlement-request methods do
            // nothing and the LIBAO red-dot checks return false.
            gameEndGiftInfo = null;
        }
        /// <summary>
        /// 请求 游戏结算 首胜礼包数据
        /// </summary>
        public void RequestFirstWinGift_Settlement()
        {
            Debugger.Log("客户端  请求首胜数据 ");
            if (gameEndGiftInfo ==null)
            {
                Debugger.LogError("礼包数据为空");
                return;
            }
            // Same request as opening the drawer gift, but without setting the click flag or
            // touching any red dot.
            RequestGiftInfo(gameEndGiftInfo.configId, gameEndGiftInfo.platform);
        }

        void RequestGiftInfo(string configId, string platform)
        {
            // Both ids are parsed with Convert.ToInt32 before formatting, so a non-numeric
            // configId or platform throws here before any request is sent, while a null one
            // becomes 0.
            string url = string.Format(LE_API_WolfKill.FirstWinGift2, Convert.ToInt32(configId), Convert.ToInt32(platform));
            Debugger.Log("客户端  请求礼包信息  " + url);
            HttpRequestUtil.AsyncGet(url, "", 
            (string data) => {
                Debugger.Log("服务器   返回 首胜礼包信息 ");
                FirstWinGiftPack_2_Response result = JsonConvert.DeserializeObject<FirstWinGiftPack_2_Response>(data);

                FirstWinGiftData newGift = new FirstWinGiftData();
                // Each packageStype value read with as string becomes null when it is not a
                // string.
                newGift.bg_Texture_url = result.data.packageStype.packageBgUrl as string;
                newGift.buy_Texture_url = result.data.packageStype.buttonBuyUrl as string;

                string itemFontColor = result.data.packageStype.itemFontColor as string;
                string itemBgColor = result.data.packageStype.itemBgColor as string;

                newGift.itemList = new List<FirstWinGiftDataItem>();

                newGift.closeBtn_Texture_url = result.data.packageStype.buttonCloseUrl as string;

                newGift.itemBgColor = itemBgColor;
                // One item per goodsSet entry, each carrying the shared itemFontColor, while
                // itemBgColor is set once on the gift itself; an empty goodsSet gives an empty,
                // non-null itemList.
                for (int i = 0; i < result.data.goodsSet.Count; i++)
                {
                    FirstWinGiftDataItem newItem = new FirstWinGiftDataItem();
                    newItem.icon_Url = result.data.goodsSet[i].icon;
                    newItem.num = result.data.goodsSet[i].num;
                    newItem.color = itemFontColor;

                    newGift.itemList.Add(newItem);
                }

                // The dialog opens from the response callback, so it appears only once the reply
                // arrives and is parsed.
                DlgWkFirstWinGift._ins.Open(null, null, newGift);
            });
        }

        #region 访问 抽屉接口中的 礼包数据
        /// <summary>
        /// 游戏中 请求桌内抽屉_首胜礼包
        /// </summary>
        public void RequestDrawer_giftPack(Action callback = null)
        {
            Debugger.Log("客户端 请求桌内抽屉_首胜礼包");
            // Cleared before the request so that, until the reply arrives, IsHasData_Settlement is
            // false and the gift actions do nothing.
            gameEndGiftInfo = null;
            IxsaRa.Singleton<RoomMod>.Inst.GetUrl(LE_API_WolfKill.Room_Drawer, "", (string data) => {
                
                GiftPack_response result = JsonConvert.DeserializeObject<GiftPack_response>(data);

                // Any non-null data list, even an empty one, counts as a gift being present.
                if (result.data != null)  // 存在礼包数据
                {
                    Debugger.Log("服务器 桌内抽屉_首胜礼包");
                    List<GiftPack_Data> packageDataList = result.data;
                    string platform = "2";
                    platform = "2";

                    // Starts as an empty package; if no entry matches platform "2", the gift info
                    // below is built from its default field values instead of being skipped.
                    GiftPack_Data firstWinPackage = new GiftPack_Data();                // 最终 多平台 的礼包数据
                    if (packageDataList.Count > 0)
                    {
                        for (int i = 0; i < packageDataList.Count; i++)
                        {
                            if (packageDataList[i].platform == platform)
                            {
                                firstWinPackage = packageDataList[i];
                                break;
                            }
                        }
                    }

                    gameEndGiftInfo = new GameEndGiftInfo();
                    gameEndGiftInfo.configId = firstWinPackage.configId;
                    gameEndGiftInfo.rewardName = firstWinPackage.rewardName;
                    gameEndGiftInfo.level = firstWinPackage.level;
                    gameEndGiftInfo.sort = firstWinPackage.sort;
                    gameEndGiftInfo.packageId = firstWinPackage.packageId;
                    gameEndGiftInfo.templateId = firstWinPackage.templateId;
                    gameEndGiftInfo.platform = firstWinPackage.platform;
                    gameEndGiftInfo.endTimespan = DateTimeOffset.Now.ToUnixTimeSeconds()+ Convert.ToInt64(firstWinPackage.countDown);
                    gameEndGiftInfo.countDown = firstWinPackage.countDown;
                    gameEndGiftInfo.showType = firstWinPackage.showType;

                    // Convert.ToInt64 reads a null countDown as 0 and throws on a non-numeric one. That stops the
                    // callback before the red dot is set and before the caller's callback runs.
                    SetDrawerData(true, Convert.ToInt64(firstWinPackage.countDown));  // 进入房间可以有礼包的需求

                    SetRedPoint(EDrawerItemType.LIBAO,true);   // 请求/推送 包存在  设置礼包红点
                }
                else    // 不存在礼包数据
                {
                    SetDrawerData(false);        // 抽屉 移除礼包图标

                    SetRedPoint(EDrawerItemType.LIBAO,false);  // 请求/推送  无包存在  移除礼包红点
                }

                // Runs after either branch has rebuilt the drawer, so the caller can read
                // GetDrawerData at that point; it is not reached if an earlier step in this
                // callback throws.
                if (callback != null)
                {
                    callback();
                }
            });
        }

        public void RequestHomePageRedPoint()
        {
            // Emptied as soon as the request is sent, so it holds no entries until the reply; the
            // reply adds YUEKA and FUDAI only for flags that are true, and a null data adds
            // nothing.
            redPointDic_homePage.Clear();

            IxsaRa.Singleton<RoomMod>.Inst.GetUrl(LE_API_WolfKill.Room_RedPoint, "", (string data) =>
            {
                Debugger.Log("请求homepage页 红点 response:" + data);
                RedPointResponse result = JsonConvert.DeserializeObject<RedPointResponse>(data);

                if (result.data != null)
                {
                    if (result.data.redDotOfVipCard)
                    {
                        RedPointInfo newInfo = new RedPointInfo();
                        newInfo.type = ERoomRedPoint.YUEKA;
                        newInfo.isShow = true;

                        redPointDic_homePage.Add(ERoomRedPoint.YUEKA ,newInfo);
                    }

                    if (result.data.redDotOfLuckyBag)
                    {
                        RedPointInfo newInfo = new RedPointInfo();
                        newInfo.type = ERoomRedPoint.FUDAI;
                        newInfo.isShow = true;

                        redPointDic_homePage.Add(ERoomRedPoint.FUDAI ,newInfo);
                    }
                }
            });
        }

        /// <summary>
        /// 根据 单独type 判断红点
        /// </summary>
        bool IsShowRedPoint_One(EDrawerItemType type)
        {
            // LIBAO repeats the deadline and click-flag rule of GetOneDrawInfo; FUDAI, YUEKA and
            // SHOP ask their modules, and every other type, PASSPORT included, returns false.
            switch (type)
            {
                case EDrawerItemType.LIBAO:

                    if (gameEndGiftInfo != null)
                    {
                        if (gameEndGiftInfo.endTimespan > DateTimeOffset.Now.ToUnixTimeSeconds()  &&
                        GetFirstWinClick() <= 0)
                        {
                            // 游戏中有   并且  本次游戏没有打开过礼包
                            return true;
                        }
                    }
                    break;
                case EDrawerItemType.FUDAI:
                    return LuckyBagMod.GetRedState();
                case EDrawerItemType.YUEKA:
                    return MonthCardMod.GetRedState();
                case EDrawerItemType.SHOP:
                    return IxsaRa.Singleton<WKShopMod>.Inst.GetShopRed();
            }

            return false;
        }

        /// <summary>
        /// 初始化抽屉中红点代码         返回true代表抽屉有红点
        /// </summary>
        /// <returns></returns>
        public bool GetInit_RedPoint_Drawer()
        {
            // An empty drawer, as before any SetDrawerData, reports no red dot.
            if (drawerInfoDic.Count <= 0)
            {
                return false;
            }

            // Live state is recomputed only for LIBAO, FUDAI, YUEKA and SHOP entries; the first
            // one found red gets its stored flag set and ends the scan with true, later entries
            // are left as they were, and a false result clears no flag.
            foreach(var item in drawerInfoDic)
            {
                switch (item.Value.type)
                {
                    case EDrawerItemType.LIBAO:
                        bool isShowLiBao = IsShowRedPoint_One(EDrawerItemType.LIBAO);
                        if (isShowLiBao)
                        {
                            SetRedPoint(EDrawerItemType.LIBAO, true );
                            return true;
                        }

                        break;
                    case EDrawerItemType.FUDAI:
                        bool isShowFudai = IsShowRedPoint_One(EDrawerItemType.FUDAI);
                        if (isShowFudai)
                        {
                            SetRedPoint(EDrawerItemType.FUDAI, true );
                            return true;
                        }

                        break;
                    case EDrawerItemType.YUEKA:
                        bool isShowYueka = IsShowRedPoint_One(EDrawerItemType.YUEKA);
                        if (isShowYueka)
                        {
                            SetRedPoint(EDrawerItemType.YUEKA, true );
                            return true;
                        }

                        break;
                    case EDrawerItemType.SHOP:
                        bool isShowShop = IsShowRedPoint_One(EDrawerItemType.SHOP);
                        if (isShowShop)
                        {
                            SetRedPoint(EDrawerItemType.SHOP, true);
                            return true;
                        }
                        break;
                }
            }

            return false;
        }

        // 抽屉 动态更新 效果  两个地方
        public bool GetUpdate_RedPoint_Drawer()
        {
            // Reads only the stored showRedPoint flags without asking other modules, so it
            // reflects the last build or SetRedPoint call; an empty drawer gives false.
            foreach(var item in drawerInfoDic)
            {
                if (item.Value.showRedPoint)
                {
                    return true;
                }
            }

            return false;
        }

        // 设置抽屉图标红点
        void SetRedPoint(EDrawerItemType type, bool isShow)
        {
            if (drawerInfoDic.Count <= 0)
            {
                return;
            }

            // Types not in the current drawer are skipped silently, so marking a type that
            // SetDrawerData did not add has no effect.
            if (!drawerInfoDic.ContainsKey(type))
            {
                return;
            }

            // This indexer assignment is valid C# only because DrawerInfo is a reference type, so
            // the change lands on the same object GetDrawerData exposes.
            drawerInfoDic[type].showRedPoint = isShow;
        }

        #region 监听抽屉内的服务器数据推送
        void OnLuckyBagNewInfo(object obj)
        {
            // The payload must be a boxed bool: null throws NullReferenceException and any other
            // type throws InvalidCastException. The stored flag is set before the UI event, so
            // listeners that read the drawer see the new value.
            bool isShow = (bool)obj;
            SetRedPoint(EDrawerItemType.FUDAI, isShow);
            Events.DrawerEvent.drawer_update_red_point_item.SafeInvoke(EDrawerItemType.FUDAI, isShow);
        }

        void OnMonthCardNewInfo(object obj)
        {
            // Same unboxing rule and ordering as OnLuckyBagNewInfo, applied to the YUEKA entry.
            bool isShow = (bool)obj;
            SetRedPoint(EDrawerItemType.YUEKA, isShow);
            Events.DrawerEvent.drawer_update_red_point_item.SafeInvoke(EDrawerItemType.YUEKA, isShow);
        }
        #endregion 
        #endregion

        #region 首胜礼包 展示 设定
        /// <summary>
        /// 0 表示 没有打开首胜礼包
        /// </summary>
        public int GetFirstWinClick()
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so 0 means not yet opened;
            // SetFirstWinClick writes 1 and this class never writes 0 back.
            return PlayerPrefs.GetInt(CommonUIUtils.GetPlayerPrefs_key("firstWinPlayerClicked"));
        }

        public void SetFirstWinClick()
        {
            PlayerPrefs.SetInt(CommonUIUtils.GetPlayerPrefs_key("firstWinPlayerClicked"), 1);
        }

        public override void Init()
        {
            base.Init();
            // In luxury mode no handler is registered, and Dispose checks the same flag so it
            // removes only what Init added.
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            MsgHandler.RegisterListener(MsgId.ScgameEndShowPackage, OnSCGameEndShowPackage);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LuckyBagNewInfo", OnLuckyBagNewInfo);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("MonthCardNewInfo", OnMonthCardNewInfo);
        }

        public override void Dispose()
        {
            // Mirrors Init: in luxury mode nothing was registered, and base.Dispose is skipped
            // here as well.
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            base.Dispose();
            MsgHandler.UnRegisterListener(MsgId.ScgameEndShowPackage, OnSCGameEndShowPackage);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuckyBagNewInfo", OnLuckyBagNewInfo);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("MonthCardNewInfo", OnMonthCardNewInfo);
        }
        #endregion
        #endregion
        #endregion
    }
}
