/*
 * Runs the luxury-season screen, with four tabs and a season time label. Open reads an optional
 * object[] holding a tab index and an entry route, then loads the prefab. OnInit binds the buttons
 * and the toggle group, caches the four tab roots and their CanvasGroups, and maps each tab index
 * to the method that fills that tab. Each OnShow subscribes to the season-info and luxury-room
 * events, requests season info, and replays the stored tab through OnClickTopToggle. That tab
 * switch hides the other panels with alpha and raycast blocking, then opens the chosen sub-panel
 * under its root. OnHide removes both listeners again.
 */
using IxsaRa;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace WolfKill
{
    public class DlgWkLuxurySaiji_Main : DlgBase
    {
        /// <summary>
        /// One static readonly instance; the fields below keep their values across openings until
        /// Open, OnDestroy or Clear resets them.
        /// </summary>
        public static readonly DlgWkLuxurySaiji_Main _ins = new DlgWkLuxurySaiji_Main();

        #region  成员变量
        private const string UIName = "DlgWkLuxurySaiji_Main";
        private UIText txtTime;
        private WkSaiShiMenu_4 topMenu;
        private GameObject panelMainObj;
        private GameObject panelPersonObj;
        private GameObject panelLuxuryObj;
        private GameObject panelSaishiObj;
        private Transform mainTrans;
        private Transform personTrans;
        private Transform roomTrans;
        private Transform saishiTrans;

        private int selectSubIndex = 0;// 当前所选赛季界面下标
        private int FromType = 0;// 进入途径： 0默认   1：大厅点击入口 
        /// <summary>
        /// CanvasGroups of the four tab panels in tab order 0 to 3; OnClickTopToggle shows one and
        /// hides the rest through these.
        /// </summary>
        private CanvasGroup[] _panels;
        /// <summary>
        /// Maps tab index 0 to 3 to the method that opens that tab's content; it is built at the
        /// end of OnInit.
        /// </summary>
        private Dictionary<int, Action> _panelActions;
        #endregion

        #region 生命周期
        /// <summary>
        /// When given, param is read as an object[] with at least two entries: [0] the tab index
        /// and [1] the entry route, each falling back to 0 when null. Without param both reset to
        /// 0, so an earlier tab is not carried over. OnShow uses both values later.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            if(param != null)
            {
                object[] objs = param as object[];

                selectSubIndex = objs[0] != null ? (int)objs[0] : 0;
                FromType = objs[1] != null ? (int)objs[1] : 0;
            }
            else
            {
                selectSubIndex = 0;
                FromType = 0;
            }

            LoadPrefab(UIName, closeF, trs, "");
        }

        /// <summary>
        /// OnClickTopToggle depends on _panels from InitUIObjs and on _panelActions built below, so
        /// neither may be skipped before the dialog is shown.
        /// </summary>
        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();
            InitUIObjs();

            _panelActions = new Dictionary<int, Action>
            {
                { 0,ShowPanelMain},
                { 1,ShowPanelPerson},
                { 2,ShowPanelLuxury},
                { 3,ShowPanelSaishi },
            };
        }

        #region 初始化UI
        private void InitUIObjs()
        {
            // Child panel roots are read in the order main, person, room, saishi; they become the
            // parent transforms for the sub-dialogs each tab opens.
            GameObject[] panelObjs = m_Dlg.relatedChildPanelRoots;
            // 子页面根节点
            mainTrans = panelObjs[0].transform;
            personTrans = panelObjs[1].transform;
            roomTrans = panelObjs[2].transform;
            saishiTrans = panelObjs[3].transform;

            // The relatedGameObject layout is [0] the time label, [1] the top menu, and [2] to [5]
            // the four tab panels in tab order.
            GameObject[] goObjs = m_Dlg.relatedGameObject;

            txtTime = goObjs[0].GetComponent<UIText>();
            topMenu = goObjs[1].GetComponent<WkSaiShiMenu_4>();
            panelMainObj = goObjs[2];
            panelPersonObj = goObjs[3];
            panelLuxuryObj = goObjs[4];
            panelSaishiObj = goObjs[5];
            // This order must match the tab indices used by topMenu and _panelActions, or a tab
            // would reveal the wrong panel.
            _panels = new CanvasGroup[]
            {
                panelMainObj.GetComponent<CanvasGroup>(),
                panelPersonObj.GetComponent<CanvasGroup>(),
                panelLuxuryObj.GetComponent<CanvasGroup>(),
                panelSaishiObj.GetComponent<CanvasGroup>()
            };
        }

        #endregion

        #region 注册UI事件
        /// <summary>
        /// Binds each control id from DlgWkLuxurySaiji_Main_Events to its handler; the toggle
        /// handler receives the selected index as its payload.
        /// </summary>
        private void InitUIEvent()
        {
            SetEvent((int)UiExtType.Click, (int)DlgWkLuxurySaiji_Main_Events.CloseBtn, OnClickBtnClose);
            SetEvent((int)UiExtType.Click, (int)DlgWkLuxurySaiji_Main_Events.HelpBtn, OnClickBtnHelp);

            // 注册顶部菜单栏Toggle点击回调
            SetEvent((int)UiExtType.Toggle, (int)DlgWkLuxurySaiji_Main_Events.TopToggle, OnClickTopToggle);
        }

        #endregion
        /// <summary>
        /// Listeners are added before the season-info request, so the reply event can reach
        /// InitTime.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SHOWWOLF_SPLASH", 0);
            InitEventListener();

            // -------------- 数据请求 ------------
            IxsaRa.Singleton<SaiJiMod>.Inst.GetSeasonInfo();

            // -------------- UI初始化 ------------
            // 顶部菜单栏
            OnClickTopToggle((int)DlgWkLuxurySaiji_Main_Events.TopToggle, selectSubIndex);
        }

        #region 初始化事件监听器
        /// <summary>
        /// Each AddEvent here has a matching DelEvent in DelEventListener, called from OnHide;
        /// event names and handlers must stay identical in both.
        /// </summary>
        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LuxurySaiji_GetSeasonInfo", InitTime);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LuxurySaiji_OpenLuxuryRoom", OpenLuxuryRoom);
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
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuxurySaiji_GetSeasonInfo", InitTime);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuxurySaiji_OpenLuxuryRoom", OpenLuxuryRoom);
        }

        #endregion
        /// <summary>
        /// Only the tab index is reset here; Clear also resets FromType.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            selectSubIndex = 0;
        }

        public override void Clear()
        {
            base.Clear();
            FromType = 0;
            selectSubIndex = 0;
        }


        #endregion

        #region 请求数据返回回调
        private void InitTime(object obj)
        {
            // The payload is cast directly to SeasonInfoData, so this event must carry that type.
            SeasonInfoData data = (SeasonInfoData)obj;

            DateTime startTime = WKDateTimeConvert.FromTimetag(data.startTime, true);
            DateTime endTime = WKDateTimeConvert.FromTimetag(data.endTime, true);
            // Both timestamps go through FromTimetag with true. The text shows only the start
            // year, and the month and day of both ends padded to two digits, so a month of 3 shows
            // as "03".
            txtTime.text = $"{startTime.Year}年-{startTime.Month.ToString("00")}月{startTime.Day.ToString("00")}日 - {endTime.Month.ToString("00")}月{endTime.Day.ToString("00")}日";
        }

        // 赛季豪宅升级赠送页面打开
        private void OpenLuxuryRoom(object obj)
        {
            // A null payload returns without opening anything.
            if(obj == null)
            {
                return;
            }
            // The response is passed unchanged as the param of WkLuxurySaijiPanelLuxuryRoom, which
            // opens under roomTrans, the root of tab 2.
            LuxuryRoomSaijiUpgradePageResponse data = (LuxuryRoomSaijiUpgradePageResponse)obj;

            // 打开豪宅升级页

            WkLuxurySaijiPanelLuxuryRoom._ins.Open(null, roomTrans, data);
        }

        #endregion

        #region UI事件点击回调
        #region 顶部菜单栏
        // 关闭按钮点击
        private void OnClickBtnClose(int conId, object obj)
        {
            // Entry route 1 stops the game without calling Close. Any other route closes this
            // dialog first, and the game stops only if GetShowUINum then reports no UI shown.
            if(FromType == 1)
            {
                WolfKillGame.Instance.StopGame();
            }
            else
            {
                Close();
                if (UIManager.instance.GetShowUINum()==0)
                {
                    WolfKillGame.Instance.StopGame();
                }
                
            }
        }

        private void OnClickBtnHelp(int conId, object obj)
        {
            RALBETOR.OpenWebView("https://activity.example/activity/911C0bf879m?full_screen=1&platform=1#/", "", 1);
        }
        // 顶部菜单栏Toggle
        private void OnClickTopToggle(int conId, object obj)
        {
            // The payload is the tab index; OnShow passes a boxed int, and Convert.ToInt32 also
            // accepts other numeric payloads from the toggle group.
            int idx = Convert.ToInt32(obj);
            // Stored so that the next OnShow reopens the same tab.
            selectSubIndex = idx;
            // Keeps the toggle visuals in step when the switch comes from code rather than a
            // click.
            topMenu.SelectToggle(selectSubIndex);
            for (int i = 0; i < _panels.Length; i++)
            {
                // Panels stay active and are only faded and made unclickable. For example, idx 2
                // leaves only _panels[2] at alpha 1. An index outside 0 to 3 hides every panel,
                // and no action is found for it.
                bool show = i == idx;
                _panels[i].alpha = show ? 1 : 0;
                _panels[i].blocksRaycasts = show;  // 只让激活的面板接收输入
            }

            // 调用面板内部初始化
            if (_panelActions.TryGetValue(idx, out Action action) && action != null)
                action.Invoke();
        }
        #endregion

        #region 页面跳转
        private void ShowPanelMain()
        {
            // The sub-panels get no close callback and a null param; each fetches its own data.
            WkLuxurySaijiPanelOverview._ins.Open(null, mainTrans, null);
        }
        private void ShowPanelPerson()
        {
            WkLuxurySaijiPanelPerson._ins.Open(null, personTrans, null);
        }
        private void ShowPanelLuxury()
        {
            // Unlike the other tabs, nothing is opened under a root transform here; this tab calls
            // LuxuryRoomMod, while OpenLuxuryRoom places a room page under roomTrans when its
            // event arrives.
            LuxuryRoomMod.ShowSaijiLuxuryRoomPanel(false);
        }
        private void ShowPanelSaishi()
        {
            WkLuxurySaijiPanelSaishi._ins.Open(null, saishiTrans, null);
        }
        #endregion
        #endregion
    }
}
