/*
 * Builds a tabbed passport dialog from the banner list handed to Open. Each tab is a clone of a
 * template toggle and is bound to a child panel chosen by activity type, and one fixed gift tab is
 * added after the banners. Open stores the start tab and the banners before loading the prefab,
 * OnInit wires the prefab references, builds the tabs and registers click handlers, and OnShow
 * subscribes to broadcast events, opens the start tab and fills the coin and diamond texts.
 * Choosing a tab fetches that activity's data from WKActivityMod and opens it in the tab's panel
 * once the data arrives, and OnHide removes the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Cinemachine;
using DG.Tweening;
using Common;
using GameCode.Scripts.Manager;
using System.Collections.Concurrent;
using UnityEngine;
using WolfKill.Config;
using IxsaRa;

namespace WolfKill
{
    public class WKPassportMain : DlgBase
    {
        private const string UIName = "WKPassportMain";
        /// <summary>
        /// Single shared instance, so field values carry over between openings; OnDestroy resets
        /// the selection and the tab list.
        /// </summary>
        public static WKPassportMain Ins = new WKPassportMain();

        private Transform toggleGroupTrans;
        private Transform toggleTrans;

        private UIText txtCoin;
        private UIText txtDiamond;

        private TogglePageController toggleController;
        
        /// <summary>
        /// Maps an activity type to an index in m_Dlg.relatedChildPanelRoots; each banner's actType
        /// must be one of these four keys, or the lookup in InitToggleList throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<ActivityType, int> togglePage = new Dictionary<ActivityType, int>
        {
            { ActivityType.DuanweiReward,0 },
            { ActivityType.Passport,1 },
            { ActivityType.LogicPassport, 2 },
            { ActivityType.Gift,3 },
        };
        private List<WKPassportBanner> toggleDatas = new List<WKPassportBanner>();
        private List<TogglePageItem> toggleList = new List<TogglePageItem>();

        private int selectIndex;
        
        public override void Open(Action closeF, Transform trs, object param)
        {
            // param must be a WKPassportBannerData; any other object makes the cast yield null and
            // the next line throw.
            WKPassportBannerData bannerData = param as WKPassportBannerData;
            // openSn indexes toggleList in OnShow, so it must lie from 0 to banners.Count, where
            // the last value is the gift tab.
            selectIndex = bannerData.openSn;
            toggleDatas = bannerData.banners;
            
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIObjs();
            InitUIEvent();
        }

        private void InitUIObjs()
        {
            GameObject[] panels = m_Dlg.relatedGameObject;
            
            toggleGroupTrans = panels[0].transform;
            toggleTrans = panels[1].transform;
            toggleTrans.gameObject.SetActive(false);

            txtCoin = panels[2].GetComponent<UIText>();
            txtDiamond = panels[3].GetComponent<UIText>();
            toggleController = panels[4].GetComponent<TogglePageController>();

            InitToggleList();

            // Records the daily visit for the passport red dot, and the callback broadcasts
            // RefreshPassportRed so other listeners can update their dots.
            WkCommonMod.RecordEverydayRed("passport", () =>
            {
                LE_Event_Mgr.Get().DispatchEvent("RefreshPassportRed");
            });
            
            DaDianSystem.DaDian(new {type = "wolfkill_battle_pass"}, "wolfkill_battle_pass", "wolfkill_battle_pass");
        }

        private void InitToggleList()
        {
            GameObject[] panels = m_Dlg.relatedChildPanelRoots;
            
            // Runs one pass more than there are banners: with 3 banners, tabs 0 to 2 come from the
            // banners and tab 3 is the gift tab.
            for (int i = 0; i < toggleDatas.Count + 1; i++)
            {
                Transform toggleTran = UnityEngine.Object.Instantiate<Transform>(toggleTrans, toggleGroupTrans);
                TogglePageItem toggle;
                
                if (i < toggleDatas.Count)
                {
                    ActivityType type = (ActivityType)toggleDatas[i].actType;
                    int id = toggleDatas[i].sn;
                    string name = toggleDatas[i].passName;
                    
                    // Banners of the same activity type share one panel root, so several tabs may
                    // show and hide the same panel.
                    toggle = new TogglePageItem(toggleTran.gameObject,panels[togglePage[type]].transform);
                    toggle.SetData(new TogglePageData((int)type, id, name),i);
                    toggle.SetRed(IxsaRa.Singleton<WKActivityMod>.Inst.IsRed(type,id));
                }
                else
                {
                    // The extra tab uses fixed type and id values instead of banner data and gets
                    // no red-dot check.
                    toggle = new TogglePageItem(toggleTran.gameObject,panels[togglePage[ActivityType.Gift]].transform);
                    toggle.SetData(new TogglePageData(1001, 2, "赠送"),i);
                }
                
                toggle.Selected(false);
                
                toggleList.Add(toggle);
            }

            toggleController.SetToggleList(toggleList);

        }

        private void InitUIEvent()
        {
            SetEvent(10, -1, OnClickBtnClose);   //关闭
            SetEvent(22, 1000, OnClickToggle); //选择分页
            SetEvent(10, 100, OnClickBtnCoin); //充值金币
            SetEvent(10, 200, OnClickBtnDiamond); //充值钻石
        }
        
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            
            SelectSubPanel(selectIndex);
            toggleController.ShowIndex(selectIndex);
            
            RefreshTopInfoCoin(null);
        }

        private void InitEventListener()  
        {
            LE_Event_Mgr.Get().AddEvent("UI_RefreshTopInfoCoin", RefreshTopInfoCoin);
            LE_Event_Mgr.Get().AddEvent("RefreshPassportToggleRed", RefreshPassportToggleRed);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Event_Mgr.Get().DelEvent("UI_RefreshTopInfoCoin", RefreshTopInfoCoin);
            LE_Event_Mgr.Get().DelEvent("RefreshPassportToggleRed", RefreshPassportToggleRed);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // toggleList is emptied so that a later InitToggleList does not append new tabs after
            // the old ones.
            selectIndex = 0;
            toggleList.Clear();
        }

        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Stores the index at once, then fetches data for that tab's type and id; the callback
        /// reads selectIndex when it runs, not the index that was passed in.
        /// </summary>
        private void SelectSubPanel(int index)
        {
            selectIndex = index;

            ActivityType type = (ActivityType)toggleList[index].type;
            int id = toggleList[index].id;

            IxsaRa.Singleton<WKActivityMod>.Inst.GetData(type, id, (object obj) =>
            {
                // Every panel is hidden before the selected one is shown, so a panel shared by
                // several tabs ends up visible.
                for (int i = 0; i < toggleList.Count; i++)
                {
                    toggleList[i].SetOn(i == selectIndex);
                    toggleList[i].ShowPanel(false);
                }
                toggleList[selectIndex].ShowPanel(true);

                IxsaRa.Singleton<WKActivityMod>.Inst.Open(type, id, toggleList[selectIndex].panel, obj);
            });
        }

        /// <summary>
        /// Prefers the currency module's preformatted text and falls back to the raw count when
        /// that text is null or empty; the object parameter is ignored and only lets the method
        /// serve as an event handler.
        /// </summary>
        private void RefreshTopInfoCoin(object obj = null)
        {
            string coinStr = IxsaRa.Singleton<WkCurrencyMod>.Inst.CoinCountStr;
            if (string.IsNullOrEmpty(coinStr))
            {
                coinStr = IxsaRa.Singleton<WkCurrencyMod>.Inst.CoinCount.ToString();
            }
            txtCoin.SetText(coinStr);
            
            string diamondStr = IxsaRa.Singleton<WkCurrencyMod>.Inst.DiamondCountStr;
            if (string.IsNullOrEmpty(diamondStr))
            {
                diamondStr = IxsaRa.Singleton<WkCurrencyMod>.Inst.DiamondCount.ToString();
            }
            txtDiamond.SetText(diamondStr);
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        private void OnClickBtnCoin(int arg1, object arg2)
        {
            DlgWKCoinCharge._ins.Open(null, null, null);
        }

        private void OnClickBtnDiamond(int arg1, object arg2)
        {
            DlgWKIosRecharge._ins.Open(null,null,1);
        }

        private void OnClickToggle(int conId, object obj)
        {
            // obj carries the tab index; clicking the tab that is already selected does nothing,
            // so its data is not fetched again.
            int index = Convert.ToInt32(obj);
            if (selectIndex == index)
            {
                return;
            }
            SelectSubPanel(index);
        }

        private void RefreshPassportToggleRed(object obj)
        {
            // The event payload is an object array with the activity type at 0 and the id at 1;
            // both go through Convert.ToInt16, so values outside the short range throw
            // OverflowException.
            object[] objs = obj as object[];
            int type = Convert.ToInt16(objs[0]);
            int id = Convert.ToInt16(objs[1]);
            
            for (int i = 0; i < toggleList.Count; i++)
            {
                // Only the first tab that matches both type and id is updated; the controller's
                // red state is refreshed even when no tab matches.
                if (toggleList[i].type == type && toggleList[i].id == id)
                {
                    toggleList[i].SetRed(IxsaRa.Singleton<WKActivityMod>.Inst.IsRed((ActivityType)type,id));
                    break;
                }

            }
            
            toggleController.UpdateRed();
        }
        
    }
}
