/*
 * Drives the tutorial window, which has three tabs: roles, boards (templates) and scripts. Open
 * takes an int array holding the tab index, an open-action type and an open-action id. OnShow
 * subscribes to four refresh events and picks the starting tab; each tab switch asks WkTutorialMod
 * for data, and the refresh handlers rebuild the item lists. The roles tab pages through three
 * role types with PageMgr, keeping the title toggles and the paging in step. A pending open action
 * runs once, after a board or script list arrives, and either requests a board's detail or scrolls
 * the script list.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkTutorialMain : DlgBase
    {
        private PageMgr _pageMgr;
        private GameObject _roleItem;
        private GameObject _ruleItem;
        private GameObject _boardItem;
        private GameObject _boardContent;
        private GameObject _ruleContent;
        private GameObject _topRightToggleGroup;
        private GameObject _toAnswerGameObject;
        
        /// <summary>
        /// The tab to show on open: 0 is roles, 1 is boards, 2 is scripts. Open ignores any value
        /// outside 0–2.
        /// </summary>
        private int _originalIndex;
        private int _openActionType; // 打开动作类型：1=跳转到指定板子
        private int _openActionId;
        /// <summary>
        /// SetOpenAction sets this to false and ExecuteOpenAction sets it to true, so the action
        /// runs once per Open.
        /// </summary>
        private bool _hasExecutedOpenAction;
        
        /// <summary>
        /// _currRoleIndex is the role page (0–2), _currTutorialIndex is the active tab, and
        /// _lastClickBoardId is the board whose detail is expanded, with 0 meaning none.
        /// </summary>
        private int _currRoleIndex = 0;
        private int _currTutorialIndex = 0;
        private int _lastClickBoardId = 0;

        /// <summary>
        /// Board items are keyed by board id and script items are kept in list order. Both are
        /// rebuilt on each list response and emptied by Clear.
        /// </summary>
        private Dictionary<int, TutorialBoardItem>  _boardDic = new Dictionary<int, TutorialBoardItem>();
        private List<TutorialRuleItem> _ruleDic = new List<TutorialRuleItem>();


        /// <summary>
        /// Height of the board template before any detail expands it. It is used as the row height
        /// when scrolling to a board.
        /// </summary>
        private float _boardItemNormalHeight;

        public override void Open(Action closeF, Transform trs, object param)
        {
            // param must be an int[] with at least three values: tab index, action type and action
            // id.
            int[] param2 = param as int[];
            _originalIndex = param2[0];
            if (_originalIndex < 0 || _originalIndex >= 3)
            {
                return;
            }
            
            // 设置打开动作
            SetOpenAction(param2[1], param2[2]);
            
            if (m_OnOpen)
            {
                OnShow();
            }
            else
            {
                LoadPrefab("DlgWkTutorialMain", closeF, trs);
            }
        }
        
        public override void Clear()
        {
            _boardDic.Clear();
            _ruleDic.Clear();
            base.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
            // 加载节点
            m_Cmp["TitleToggle0"] = relatedGameObject[0].GetComponent<UIToggle>();
            m_Cmp["TitleToggle1"] = relatedGameObject[1].GetComponent<UIToggle>();
            m_Cmp["TitleToggle2"] = relatedGameObject[2].GetComponent<UIToggle>();
            
            m_Cmp["GameObject0"] = relatedGameObject[3];
            m_Cmp["GameObject1"] = relatedGameObject[4];
            m_Cmp["GameObject2"] = relatedGameObject[5];
            
            m_Cmp["RoleContent0"] = relatedGameObject[6];
            m_Cmp["RoleContent1"] = relatedGameObject[7];
            m_Cmp["RoleContent2"] = relatedGameObject[8];
            
            _roleItem = relatedGameObject[9];
            _ruleItem = relatedGameObject[10];
            _boardItem = relatedGameObject[11];
            _boardContent = relatedGameObject[12];
            _ruleContent = relatedGameObject[13];
            _pageMgr = relatedGameObject[14].GetComponent<PageMgr>();
            _topRightToggleGroup = relatedGameObject[15];
            
            m_Cmp["MidToggle0"] = relatedGameObject[16].GetComponent<UIToggle>();
            m_Cmp["MidToggle1"] = relatedGameObject[17].GetComponent<UIToggle>();
            m_Cmp["MidToggle2"] = relatedGameObject[18].GetComponent<UIToggle>();
            
            // Read from the template item, which is never expanded, so this stays the collapsed
            // height.
            _boardItemNormalHeight = _boardItem.GetComponent<RectTransform>().sizeDelta.y;
            
            _toAnswerGameObject = relatedGameObject[19];
            
            // 监听事件
            SetEvent(10, -1, OnBackBtnClick);
            
            SetEvent(22, 500, OnToggleClick);           // 角色、技能、按钮切换
            SetEvent(22, 600, OnMidToggleClick);         // 左边按钮组切换
            SetEvent(160, 701, OnPageChanged);          // 左右滑动界面完成事件          
            
            SetEvent(10, 801, OnShowDetail);             // 显示子弹窗详情
            SetEvent(10, 802, OnShowDetail);
            SetEvent(10, 803, OnShowDetail);
            
            SetEvent(10, 1000, OnToAnswer); // 跳转答疑官网
        }

        public override void OnHide(int Code)
        {
            // Removes the same four listeners that OnShow adds, so each show/hide pair leaves no
            // handler behind.
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_TutorialFreshRoles", RefreshTutorialRoles);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_TutorialFreshScripts", RefreshTutorialScripts);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_TutorialFreshTemplates", RefreshTutorialBoard);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_TutorialFreshTemplateDetail", RefreshTutorialBoardDetail);
            base.OnHide(Code);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Each show starts on the first role page and the roles tab, with no board expanded.
            _currRoleIndex = 0;
            _currTutorialIndex = 0;
            _lastClickBoardId = 0;
            
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_TutorialFreshRoles", this.RefreshTutorialRoles);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_TutorialFreshScripts", this.RefreshTutorialScripts);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_TutorialFreshTemplates", this.RefreshTutorialBoard);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_TutorialFreshTemplateDetail", this.RefreshTutorialBoardDetail);
            
            // 指定跳转到 游戏类型页面
            if (this._originalIndex == 0)
            {
                this._pageMgr.Page2Index(0);
            }
            else
            {
                // 播放动画
                Tp<UIToggle>.Get(m_Cmp[$"MidToggle{this._originalIndex}"]).isOn = true;
                // Calling the handler directly sets up the panels and the data request for the
                // chosen tab as the window shows.
                this.OnMidToggleClick(1, this._originalIndex);
            }
            
            // 答疑按钮 旁观者 或 不在游戏中 时显示
            if (_toAnswerGameObject != null)
            {
                // Shown when the player has no seat, is an audience member, or the game state is
                // not GAME. It is hidden only for a seated player during a game.
                _toAnswerGameObject.SetActive(IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo == null || IxsaRa.Singleton<RoomMod>.Inst.MySelfSeatInfo.isAudience || EWKStates.GAME != GameState.CurrentState.State);
            }
        }

        private void OnBackBtnClick(int a, object b)
        {
            Close();
        }

        private void OnPageChanged(int Code, object Param)
        {
            // Page swipes only sync the roles tab; while another tab is active they are ignored.
            if (_currTutorialIndex != 0)
            {
                return;
            }

            // 角色类型x
            object[] arr = (object[])Param;
            // Param is an object[] whose first element is the page index, which is also the
            // role-type index.
            int index = (int)arr[0];
            // 角色按钮获取
            Tp<UIToggle>.Get(m_Cmp[$"TitleToggle{index}"]).isOn = true;
            _currRoleIndex = index;
            // Requests the role list for this page. GetRoleHttpIndex reverses the order, so page 0
            // asks for type 2.
            IxsaRa.Singleton<WkTutorialMod>.Inst.GetTutorialGetRolesByType(GetRoleHttpIndex());
        }

        private void OnToggleClick(int Code, object Param)
        {
            if (_currTutorialIndex != 0)
            {
                // Outside the roles tab the title toggles can't switch pages, so the current
                // page's toggle is switched back on.
                Tp<UIToggle>.Get(m_Cmp[$"TitleToggle{_currRoleIndex}"]).isOn = true;
                return;
            }
            if (Param == null)   return;
            
            int index = Convert.ToInt32(Param);
            // Clicking the current page again does nothing. Otherwise PageMgr is moved to the new
            // page.
            if (_currRoleIndex == index)  return;

            _currRoleIndex = index;
            this._pageMgr.Page2Index(this._currRoleIndex);
        }

        private void OnMidToggleClick(int Code, object Param)
        {
            if (Param == null) return;
            
            int index = Convert.ToInt32(Param);
            this._currTutorialIndex = index;
            // Only the panel matching index stays active, and the top-right role toggles show only
            // on the roles tab.
            for (int i = 0; i < 3; i++)
            {
                Tp<GameObject>.Get(m_Cmp[$"GameObject{i}"]).SetActive(i == index);
            }

            if (index == 0)
            {
                _topRightToggleGroup.SetActive(true);
                this._pageMgr.Page2Index(this._currRoleIndex);
            }
            else if (index == 1)
            {
                _topRightToggleGroup.SetActive(false);
                // Boards and scripts are fetched again on every switch to their tab, and each
                // response rebuilds that list.
                IxsaRa.Singleton<WkTutorialMod>.Inst.GetTutorialGetTemplates();
            }
            else if (index == 2)
            {
                _topRightToggleGroup.SetActive(false);
                IxsaRa.Singleton<WkTutorialMod>.Inst.GetTutorialGetScript();
            }
        }

        private void CreateRoleItem(List<TutorialTemplateRole> lst)
        {
            // The container is chosen by _currRoleIndex at the moment the response arrives, so the
            // list lands on whichever page is current then.
            GameObject goContent = Tp<GameObject>.Get(m_Cmp[$"RoleContent{this._currRoleIndex}"]);
        
            // 清除旧的子对象
            foreach (Transform child in goContent.transform)
            {
                // Object.Destroy takes effect at the end of the frame, so the old children still
                // exist during this loop and the new items are appended after them.
                UnityEngine.Object.Destroy(child.gameObject);
            }

            // 列
            for (int i = 0; i < lst.Count; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(_roleItem, goContent.transform);
                go.SetActive(true);
                TutorialRoleItem roleItem = go.GetComponent<TutorialRoleItem>();
                roleItem.SetInfo(lst[i], 80);
            }
        }

        private void RefreshTutorialRoles(object obj = null)
        {
            if (obj == null)
            {
                return;
            }
            CreateRoleItem((List<TutorialTemplateRole>)obj);
        }

        private void RefreshTutorialScripts(object obj = null)
        {
            if (obj == null)
            {
                return;
            }
            
            // After the list is built, any pending open action runs. Because of the once-only
            // flag, it doesn't run again when the board list arrives.
            CreateRuleItem((List<TutorialScriptData>)obj);
            
            // 执行打开动作
            ExecuteOpenAction();
        }

        private void CreateRuleItem(List<TutorialScriptData> lst)
        {
            // 先清空原来的
            foreach (Transform child in _ruleContent.transform)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
            // _ruleDic is refilled in the same order as lst, so script index i matches _ruleDic[i]
            // in ScrollToScriptItem.
            _ruleDic.Clear();

            for (int i = 0; i < lst.Count; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(_ruleItem, _ruleContent.transform);
                go.SetActive(true);
                TutorialRuleItem ruleItem = go.GetComponent<TutorialRuleItem>();
                ruleItem.SetInfo(lst[i].typeName, lst[i].scripts);
                _ruleDic.Add(ruleItem);
            }
        }

        private void RefreshTutorialBoard(object obj = null)
        {
            if (obj == null)
            {
                return;
            }
            CreateBoardItem((List<TutorialTemplateInfo>)obj);
            
            // 执行打开动作
            ExecuteOpenAction();
        }
        
        /// <summary>
        /// 生成 板子 Item
        /// </summary>
        /// <param name="lst"></param>
        private void CreateBoardItem(List<TutorialTemplateInfo> lst)
        {
            // 先清空原来的
            foreach (Transform child in _boardContent.transform)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
            _boardDic.Clear();

            for (int i = 0; i < lst.Count; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(_boardItem, _boardContent.transform);
                go.SetActive(true);
                TutorialBoardItem boardItem = go.GetComponent<TutorialBoardItem>();
                boardItem.SetInfo(lst[i], i);
                // A repeated id keeps only the later item in _boardDic, though both objects are
                // created.
                _boardDic[lst[i].id] = boardItem;
            }
        }

        private void OnShowDetail(int Code, object Param)
        {
            if (Param == null)  return;
            int index = Convert.ToInt32(Param);
            // Param is an index into WkTutorialMod.TemplateInfoLst. Its id must be a key of
            // _boardDic, or the lookup throws KeyNotFoundException.
            _boardDic[IxsaRa.Singleton<WkTutorialMod>.Inst.TemplateInfoLst[index].id].ShowDetail();
        }

        /// <summary>
        /// 刷新 板子的 详情
        /// </summary>
        /// <param name="obj"></param>
        private void RefreshTutorialBoardDetail(object obj = null)
        {
            if (obj == null)
            {
                return;
            }
            int boardId = Convert.ToInt32(obj);
            // The board's position in the module's list, used for scrolling; -1 when the id isn't
            // found.
            int index = IxsaRa.Singleton<WkTutorialMod>.Inst.TemplateInfoLst.FindIndex(
                (a) => a.id == boardId);
                
            // Only one board stays expanded: the previous one folds before the new one opens.
            if (_lastClickBoardId != 0 && _boardDic.TryGetValue(_lastClickBoardId, out var lastDetail))
            {
                lastDetail.FoldUp();
            }
            
            // The new board expands only when its detail is cached in TemplateDetailDict and its
            // item exists; otherwise _lastClickBoardId keeps its old value.
            if (IxsaRa.Singleton<WkTutorialMod>.Inst.TemplateDetailDict.TryGetValue(boardId, out var templateDetail) && _boardDic.TryGetValue(boardId, out var item))
            {
                this._lastClickBoardId = boardId;
                item.ShowDetail(templateDetail);
            }
            
            // 刷新木版布局
            if (index != -1)
            {
                // The layout is rebuilt first, so its sizes reflect the board that just folded or
                // expanded.
                LayoutRebuilder.ForceRebuildLayoutImmediate(_boardContent.GetComponent<RectTransform>());
                VerticalLayoutGroup verticalLayoutGroup = _boardContent.GetComponent<VerticalLayoutGroup>();
                float middleHIgh = (index == 0) ? 0 : (index - 1) * verticalLayoutGroup.spacing;
                int topPadd = index == 0 ? 0 : verticalLayoutGroup.padding.top;

                Vector2 contentRect = _boardContent.GetComponent<RectTransform>().anchoredPosition;
                // Scrolls so the board sits near the top. With index 3, spacing 10, top padding 20
                // and row height 100, y is 20 + 2*10 + 300 = 340; index 0 gives 0.
                contentRect.y = (topPadd + middleHIgh + this._boardItemNormalHeight * index);
                _boardContent.GetComponent<RectTransform>().anchoredPosition = contentRect;
            }
        }

        /// <summary>
        /// Maps page 0 to 2, page 2 to 0, and every other value to 1.
        /// </summary>
        private int GetRoleHttpIndex()
        {
            if (_currRoleIndex == 0)   return 2;
            if (_currRoleIndex == 2)  return 0;

            return 1;
        }

        /// <summary>
        /// 设置打开动作
        /// </summary>
        /// <param name="actionType">动作类型：1=跳转到指定板子</param>
        /// <param name="actionId">动作ID</param>
        public void SetOpenAction(int actionType, int actionId)
        {
            _openActionType = actionType;
            _openActionId = actionId;
            _hasExecutedOpenAction = false;
        }
        
        /// <summary>
        /// 执行打开动作
        /// </summary>
        private void ExecuteOpenAction()
        {
            // Both list refreshes call this, so whichever list arrives first uses up the action.
            if (_hasExecutedOpenAction)
                return;
                
            switch (_openActionType)
            {
                case 1: // 跳转到指定板子
                    // 通过 templateCode 查找对应的板子
                    int templateId = IxsaRa.Singleton<WkTutorialMod>.Inst.GetSnByTemplateCode(_openActionId);
                    if (templateId != -1)
                    {
                        // 获取板子详情
                        IxsaRa.Singleton<WkTutorialMod>.Inst.GetTutorialGetTemplateById(templateId);
                    }
                    break;
                case 2:
                    // Type 2 finds a script's index and scrolls the rule list to it. The index is
                    // only in range once _ruleDic has been built.
                    int scriptIndex = IxsaRa.Singleton<WkTutorialMod>.Inst.GetScriptIndexById(_openActionId);
                    if (scriptIndex != -1)
                    {
                        ScrollToScriptItem(scriptIndex);
                    }
                    break;
            }
            
            // The action is cleared whatever its type, including unknown types.
            _openActionType = 0;
            _openActionId = 0;
            _hasExecutedOpenAction = true;
        }

        private void ScrollToScriptItem(int index)
        {
            // An index outside the built items logs an error and leaves the scroll position
            // unchanged.
            if (index < 0 || index >= _ruleDic.Count)
            {
                Debugger.LogError($"Index out of range");
                return;
            }

            // 计算目标 item 的累计高度
            float itemPosition = 0f;
            // Sums the current heights of the items before the target, so expanded items count at
            // their present size.
            for (int i = 0; i < index; i++)
            {
                var itemRectTransform = _ruleDic[i].transform.GetComponent<RectTransform>();
                itemPosition += itemRectTransform.sizeDelta.y;
            }
            
            LayoutRebuilder.ForceRebuildLayoutImmediate(_boardContent.GetComponent<RectTransform>());
            
            // 添加 spacing 和 padding
            VerticalLayoutGroup verticalLayoutGroup = _ruleContent.GetComponent<VerticalLayoutGroup>();
            float middleHeight = index == 0 ? 0 : (index - 1) * verticalLayoutGroup.spacing;
            int topPadding = index == 0 ? 0 : verticalLayoutGroup.padding.top;

            Vector2 contentRect = _ruleContent.GetComponent<RectTransform>().anchoredPosition;
            // With index 2, spacing 8, top padding 10 and earlier heights 120 and 150, y is 10 + 8
            // + 270 = 288.
            contentRect.y = (topPadding + middleHeight + itemPosition);
            _ruleContent.GetComponent<RectTransform>().anchoredPosition = contentRect;
        }

        private void OnToAnswer(int Code, object Param)
        {
            if (Param == null) return;
            // Opens the answer web page and dispatches UI_ANSWER_ONOPEN; a null Param skips both.
            RALBETOR.OpenWebView(LE_API_WolfKill.AnswerWebUrl);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_ANSWER_ONOPEN");
        }
        
        public static DlgWkTutorialMain _ins = new DlgWkTutorialMain();
    }
}
