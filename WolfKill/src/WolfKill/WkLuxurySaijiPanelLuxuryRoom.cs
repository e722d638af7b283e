/*
 * Drives a three-tab luxury room season panel from a LuxuryRoomSaijiUpgradePageResponse passed to
 * Open. OnShow subscribes to two events and calls InitInfo. InitInfo fills the room card, rebuilds
 * the privilege items, loads the tab-3 image, reapplies the remembered tab and may open a
 * new-rewards popup. A contribution-success event calls
 * LuxuryRoomMod.ShowSaijiLuxuryRoomPanel(true), and the refresh event replaces _data and reruns
 * InitInfo. Several button handlers read _roomData, which only InitRoomArea assigns, and Clear
 * resets the tab to 1 and marks the panel inactive so late image callbacks skip resizing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class WkLuxurySaijiPanelLuxuryRoom : DlgBase
    {
        public static readonly WkLuxurySaijiPanelLuxuryRoom _ins = new WkLuxurySaijiPanelLuxuryRoom();

        private const string UIName = "WkLuxurySaijiPanelLuxuryRoom";

        #region page1

        private GameObject _privilegeItemTemplate;
        private GameObject _privilegeItemParent;
        private GameObject _maxPrivilegeItem;

        #endregion page1
        private GameObject _page1;
        private GameObject _page2;
        private GameObject _page3;

        private GameObject _roomNode;
        private GameObject _noRoomNode;
        private GameObject _btnStoreGo;
        private GameObject _btnRecordGo;
        private GameObject _imgStoreRedGo;

        /// <summary>
        /// Remembered tab number from 1 to 3. It survives OnHide, so showing the panel again
        /// returns to the last tab, and only Clear resets it to 1.
        /// </summary>
        private int _clickSubPage = 1;

        private UIImage _imgPage2;
        private UIImage _imgPage3;

        private GameObject _content;

        /// <summary>
        /// Comes from Open or from the refresh event. InitInfo dereferences it without a null
        /// check, so it must hold a response before OnShow.
        /// </summary>
        private LuxuryRoomSaijiUpgradePageResponse _data = null;
        /// <summary>
        /// Assigned only when the response has a room with a positive id. Otherwise it keeps
        /// whatever value it held before.
        /// </summary>
        private LuxuryRoomSaijiUpgradePageData _roomData = null;

        /// <summary>
        /// Set to true in OnShow and false in Clear. Image-load callbacks check it before calling
        /// SetNativeSize.
        /// </summary>
        private bool _isActive;

        public override void Open(Action closeF, Transform trs, object param)
        {
            // The `as` cast leaves _data null if the parameter is any other type.
            _data = param as LuxuryRoomSaijiUpgradePageResponse;
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        void InitUIObjs()
        {
            // Indices 0 to 13 must match the order of the prefab's related objects.
            var objs = m_Dlg.relatedGameObject;
            _privilegeItemTemplate = objs[0];
            _privilegeItemParent = objs[1];
            _maxPrivilegeItem = objs[2];
            _page1 = objs[3];
            _page2 = objs[4];
            _page3 = objs[5];
            _roomNode = objs[6];
            _noRoomNode = objs[7];
            _btnStoreGo = objs[8];
            _btnRecordGo = objs[9];
            _imgStoreRedGo = objs[10];
            _imgPage2 = objs[11].GetComponent<UIImage>();
            _imgPage3 = objs[12].GetComponent<UIImage>();
            _content = objs[13];
            
        }

        void InitUIEvent()
        {
            SetEvent(10, 303, OnClickBtnTodayDetail);
            SetEvent(10, 311, OnClickBtnStarUpHelp);
            SetEvent(10, 312, OnClickBtnContribute);
            SetEvent(10, 313, OnClickBtnCreateRoom);
            SetEvent(10, 314, OnClickBtnSearchRoom);
            // Controls 315 and 316 both route to the same room-rank handler.
            SetEvent(10, 315, OnClickBtnRoomRank);
            SetEvent(10, 316, OnClickBtnRoomRank);
            // Toggle group 320 sends the tab number as its value to OnClickToggleSubPage.
            SetEvent(22, 320, OnClickToggleSubPage);
            //page1
            SetEvent(10, 321, OnClickBtnPrivilegeItem);
            SetEvent(10, 322, OnClickBtnPrivilegeStore);
            SetEvent(10, 323, OnClickBtnPrivilegeHistory);
        }
        
        public override void OnShow()
        {
            base.OnShow();
            // Listeners are added here and removed in OnHide, so refresh events are heard only
            // while the panel is shown.
            InitEventListener();
            _isActive = true;
            InitInfo();
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LuxuryRoomContributionSuccess", DoReqRefresh);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LuxurySaiji_RefreshLuxuryRoom", RefreshView);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }
        
        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuxuryRoomContributionSuccess", DoReqRefresh);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuxurySaiji_RefreshLuxuryRoom", RefreshView);
        }
        
        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        
        public override void Clear()
        {
            base.Clear();
            _isActive = false;
            _clickSubPage = 1;
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        #region SubPage
        
        private void InitInfo()
        {
            // InitRoomArea must run before CheckPlayNewRewards, because that method reads the
            // _roomData set here.
            InitRoomArea();
            InitPrivilegeSubPage();
            InitPage2();
            InitPage3();
            // Reapplies the stored tab with 320 as the control id, as a click would. This keeps
            // page visibility and layout correct after every refresh.
            OnClickToggleSubPage(320, _clickSubPage);
            CheckPlayNewRewards();
        }
        
        private void DoReqRefresh(object obj)
        {
            LuxuryRoomMod.ShowSaijiLuxuryRoomPanel(true);
        }
        
        private void RefreshView(object obj)
        {
            // A payload of any other type sets _data to null.
            _data = obj as LuxuryRoomSaijiUpgradePageResponse;
            InitInfo();
        }

        private void OnClickToggleSubPage(int conId, object obj)
        {
            // Convert accepts a boxed number or a numeric string. For example, a value of 2 leaves
            // only _page2 active and records 2 as the remembered tab.
            var tabIndex = Convert.ToInt32(obj);
            _clickSubPage = tabIndex;
            _page1.SetActive(tabIndex==1);
            _page2.SetActive(tabIndex==2);
            if (tabIndex == 2)
            {
                // Page 2 is rebuilt right after activation, so its size is settled before the
                // parent content is rebuilt below.
                LayoutRebuilder.ForceRebuildLayoutImmediate(_page2.transform.rectTransform());
            }
            _page3.SetActive(tabIndex==3);
            if (tabIndex == 3)
            {
                // The tab-3 image is reloaded each time this tab is chosen, and its callback
                // rebuilds the page again once the image arrives.
                InitPage3();
                LayoutRebuilder.ForceRebuildLayoutImmediate(_page3.transform.rectTransform());
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(_content.transform.rectTransform());
            // The content is rebuilt again one frame later. The coroutine runs on
            // UIManager.instance because this class is created with new and has no GameObject of
            // its own.
            UIManager.instance.StartCoroutine(DelayRebuildLayout());
        }

        IEnumerator DelayRebuildLayout()
        {
            // Yielding null waits exactly one frame before the second rebuild.
            yield return null;
            LayoutRebuilder.ForceRebuildLayoutImmediate(_content.transform.rectTransform());
        }
        #endregion SubPage

        #region Layout

        #region Page1

        public void InitRoomArea()
        {
            // A room card is shown only for a positive roomId. Zero or a negative id counts as
            // having no room.
            if (_data.data != null && (_data.data.roomId > 0))
            {
                _roomData = _data.data;
                _roomNode.SetActive(true);
                _noRoomNode.SetActive(false);
                GameObject[] o = _roomNode.GetComponent<UIItem>().relatedGameObject;
                o[0].GetComponent<UIText>().SetText(_roomData.name);
                // Each localized string id supplies a format whose placeholders take the values
                // passed here.
                string memberStr = string.Format(WkStrHelper.GetSafeStr(10192010), _roomData.curMemberNum, _roomData.maxMemberNum);
                o[1].GetComponent<UIText>().SetText(memberStr);
                string rankStr = string.Format(WkStrHelper.GetSafeStr(10192009), _roomData.seasonRank);
                o[2].GetComponent<UIText>().SetText(rankStr);
                string expStr = string.Format(WkStrHelper.GetSafeStr(10192011), _roomData.curExp, _roomData.maxExp);
                o[3].GetComponent<UIText>().SetText(expStr);
                string levelStr = $"Lv.{_roomData.roomLevel}";
                o[4].GetComponent<UIText>().SetText(levelStr);
                var imgRoomIcon = o[5].GetComponent<UIImage>();
                HttpLoad.inst.LoadGif(_roomData.roomAvatar, imgRoomIcon);
                var imgRoomRank = o[6].GetComponent<UIImage>();
                var txtRoomRank = o[7].GetComponent<UIText>();
                var imgRoomRankBg = o[8];
                SetHonorInfo(_roomData.achievements, imgRoomRank, txtRoomRank, imgRoomRankBg);
                // Worked example: curExp 30 and maxExp 120 give a fill of 0.25. A maxExp of 0 or
                // less leaves the bar full and avoids dividing by zero.
                float proportion = 1f;
                if (_roomData.maxExp > 0)
                {
                    proportion = (float) _roomData.curExp / (float) _roomData.maxExp;
                }
                GameObject expSlider = o[9];
                var fillSlider = expSlider.GetComponent<UIImage>();
                fillSlider.fillAmount = proportion;
            }
            else
            {
                _roomNode.SetActive(false);
                _noRoomNode.SetActive(true);
            }
        }

        private void SetHonorInfo(List<Achievement> achievements, UIImage imgHonorBg, UIText txtRank, GameObject honerTitleBgGo)
        {
            // Find returns the first matching achievement in list order, not the best rank. A
            // match needs type 2, a rankIndex of at most 7 and homeShow equal to 1.
            var maxRankHonor = achievements?.Find(o=>o.type==2 && o.rankIndex<=7 && o.homeShow==1);
            if (maxRankHonor!=null)
            {
                imgHonorBg.gameObject.SetActive(true);
                // Rank indices of 4 and above share one sprite. For example, rankIndex 2 uses
                // room_honor_2, while 6 uses room_honor_4.
                string imgHonorBgStr = $"room_honor_{(maxRankHonor.rankIndex>=4 ? 4 : maxRankHonor.rankIndex)}";
                imgHonorBg.SetSprite(imgHonorBgStr);
                txtRank.SetText(maxRankHonor.matchName);
            }
            else
            {
                imgHonorBg.gameObject.SetActive(false);
                // Fallback title text shown when no achievement qualifies, with the honor image
                // hidden.
                txtRank.SetText("初露锋芒");
            }
        }
        #endregion Page1

        #region Privilege

        /// <summary>
        /// Returns early when there is no data or no level list. That leaves earlier items and
        /// button states as they were.
        /// </summary>
        public void InitPrivilegeSubPage()
        {
            if (_data.data != null)
            {
                List<LuxuryRoomSaijiLevelAwardData> levelAwardDatas = _data.data.levelAwardList;
                if (levelAwardDatas == null || levelAwardDatas.Count <= 0)
                {
                    return;
                }
        
                // The entries are copied so sorting does not reorder the response's own list.
                List<LuxuryRoomSaijiLevelAwardData> sortedLevelList = new List<LuxuryRoomSaijiLevelAwardData>();
                for (int i = 0; i < levelAwardDatas.Count; i++)
                {
                    sortedLevelList.Add(levelAwardDatas[i]);
                }

                // Sorts by level, highest first. List.Sort is not stable, so entries with equal
                // levels have no fixed order.
                sortedLevelList.Sort((a, b) => { return b.level.CompareTo(a.level);});
        
                var tempDestory = _privilegeItemParent.transform.childCount;
                // Removes items built by a previous call, iterating backward over the children.
                // GameObject.Destroy takes effect at the end of the frame.
                for (int i = tempDestory - 1; i >= 0; i--)
                {
                    GameObject.Destroy(_privilegeItemParent.transform.GetChild(i).gameObject);
                }
        
                // The highest level fills the dedicated max item and always receives its own
                // level. The remaining levels become clones of the template.
                var rewardMax = sortedLevelList[0];
                _maxPrivilegeItem.GetComponent<WKPrivilegeItem>().SetData(rewardMax, rewardMax.level);
                for (int i = 1; i < sortedLevelList.Count; i++)
                {
                    var reward = sortedLevelList[i];
                    var go = GameObject.Instantiate(_privilegeItemTemplate, _privilegeItemParent.transform);
                    var item = go.GetComponent<WKPrivilegeItem>();
                    if (item != null)
                    {
                        // A clone receives its level only when its award list is non-empty.
                        // Otherwise it gets -1, the value OnClickBtnPrivilegeItem ignores.
                        int isAchieveLevel = -1;
                        if (reward.awardList != null && reward.awardList.Count > 0)
                        {
                            isAchieveLevel = reward.level;
                        }
                        item.SetData(reward, isAchieveLevel);
                    }
                }

                if (_data.data != null && _data.data.roomId > 0)
                {
                    _btnStoreGo.SetActive(true);
                    // The history button and red dot apply only to roleType 0 or 5. For other
                    // roles the red dot keeps its previous state.
                    if (_data.data.roleType == 0 || _data.data.roleType == 5)
                    {
                        _btnRecordGo.SetActive(true);
                        if (_data.data.awardWarehouseRedDot)
                        {
                            _imgStoreRedGo.SetActive(true);
                        }
                        else
                        {
                            _imgStoreRedGo.SetActive(false);
                        }
                    }
                    else
                    {
                        _btnRecordGo.SetActive(false);
                    }
                }
                else
                {
                    _btnStoreGo.SetActive(false);
                    _btnRecordGo.SetActive(false);
                }
            }
        }
        
        #endregion Privilege

        #region Buttons
        
        #region Room

        private void OnClickBtnStarUpHelp(int conId, object obj)
        {
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.ShowStarUpHelp();
        }
        
        private void OnClickBtnTodayDetail(int conId, object obj)
        {
            // Needs _roomData, which is set only after a room has been shown.
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.ShowDayExpDetail(_roomData.contributeExpDay, _roomData.gameExpDay, _roomData.activeExpDay, _roomData.contestExpDay);
        }

        private void OnClickBtnContribute(int conId, object obj)
        {
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.OpenContributeByRoomId(_roomData.roomId);
        }
        
        private void OnClickBtnCreateRoom(int conId, object obj)
        {
            LuxuryRoomMod.GetCreateRoomInfo();
        }
        
        private void OnClickBtnSearchRoom(int conId, object obj)
        {
            IxsaRa.Singleton<LuxuryGameMod>.Inst.EnterLuxuryEvent(false, 1, 1); 
        }

        private void OnClickBtnRoomRank(int conId, object obj)
        {
            IxsaRa.Singleton<LuxuryGameMod>.Inst.EnterLuxuryEvent(false, 0, 1);    
        }
        #endregion Room
        
        #region page1
        
        private void OnClickBtnPrivilegeItem(int conId, object obj)
        {
            if (obj == null) return;
            // The level comes from the clicked control's value, and negative levels are ignored.
            var tempLevel = Convert.ToInt32(obj);
            Debugger.LogError($"click privilegeItem {tempLevel}");
            if (tempLevel >= 0 && _data.data!=null)
            {
                List<LuxuryRoomSaijiLevelAwardData> levelAwardDatas = _data.data.levelAwardList;
                if (levelAwardDatas == null || levelAwardDatas.Count <= 0)
                {
                    return;
                }

                // Every entry whose level matches opens its own reward-list dialog.
                for (int i = 0; i < levelAwardDatas.Count; i++)
                {
                    if (levelAwardDatas[i].level == tempLevel)
                    {
                        DlgWkPrivilegeRewardList._ins.Open(null, null, levelAwardDatas[i]);
                    }
                }
            }
        }
          
        private void OnClickBtnPrivilegeStore(int conId, object obj)
        {
            // The red dot is hidden locally, and the next InitPrivilegeSubPage sets it again from
            // awardWarehouseRedDot.
            _imgStoreRedGo.SetActive(false);
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.ShowPrivilegeStore(_roomData.roomId, _roomData.roleType);
        }
        
        private void OnClickBtnPrivilegeHistory(int conId, object obj)
        {
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.ShowPrivilegeHistory(_roomData.roomId);
        }
        #endregion page1
        
        #region page2
        
        private void InitPage2()
        {
        }
        #endregion page2

        #region page3

        private void RebuildPage2Layout()
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(_page2.transform.rectTransform());
        }
        
        void InitPage3()
        {
            string url = "https://cdn.gamestudio.example/wolf-kill/statics/announcement/seasonal_gameplay2.png";
            // The callback rebuilds page 3 after the image loads, because its size changes once
            // SetNativeSize applies.
            LoadImage(url, _imgPage3, () =>
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(_page3.transform.rectTransform());
            });
        }

        /// <summary>
        /// An empty URL returns without loading and without invoking cb. Otherwise the method
        /// reuses or adds a GifTextureContent, loads the rewritten path, resizes the image only
        /// while the panel is active, and then calls cb in either case.
        /// </summary>
        void LoadImage(string url, UIImage image, Action cb = null)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            url = HttpLoad.inst.ReplacePath(url);
            GifTextureContent gtc = image.gameObject.GetComponent<GifTextureContent>();
            if (gtc != null)
            {
                gtc.LoadGif(url, null, true, () =>
                {
                    if (_isActive)
                    {
                        image.SetNativeSize();
                    }
                    cb?.Invoke();
                });
            }
            else
            {
                gtc = image.gameObject.AddComponent<GifTextureContent>();
                gtc.LoadGif(url, null, true, () =>
                {
                    if (_isActive)
                    {
                        image.SetNativeSize();
                    }
                    cb?.Invoke();
                });
            }
        }

        private void CheckPlayNewRewards()
        {
            // The popup opens on every InitInfo while obtainAwardPopUp is non-empty, including
            // refreshes. The store button's transform is passed on as targetPosTr.
            if (_roomData!=null && _roomData.obtainAwardPopUp!=null && _roomData.obtainAwardPopUp.Count>0)
            {
                DlgWKPrivilegeNewRewardsParam param = new DlgWKPrivilegeNewRewardsParam
                {
                    dataList = _roomData.obtainAwardPopUp,
                    targetPosTr = _btnStoreGo.transform
                };
                DlgWKPrivilegeNewRewards._ins.Open(null,null, param);
            }
        }
        #endregion page3

        #endregion Buttons
        
        #endregion Layout
    }
}
