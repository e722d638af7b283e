/*
 * Lets the user pick a reward coin amount and a round count from two drop-down menus, shows the
 * resulting total and sends the publish request. Open keeps the RoomSetInfo and loads the prefab
 * only when it has a reward config. OnInit binds prefab slots and registers handlers, and OnShow
 * resets both selections to index 0, rebuilds the option lists from coinLimits and roundLimits and
 * computes the total. Popup rows are filled on demand from cached item dictionaries, and a row
 * click updates the index that SetPublishCoin and the request read. OnHide drops the global
 * listeners and empties both lists.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GameCode.Scripts;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;
using WolfKill;
using WolfKill.Config;

namespace WolfKill
{
    /// <summary>
    /// Wraps one row of the round-count popup as a dictionary of its parts, taken from the row's
    /// UIItem slots 0 to 3.
    /// </summary>
    public static class DeluxeOffRewardDropDownNumberItem
    {
        /// <summary>
        /// Expects the transform to carry a UIItem with at least four related objects; the keys
        /// written here are the ones SetItem reads back.
        /// </summary>
        public static Dictionary<string, object> Make(Transform tr)
        {
            UIItem comUIItem = tr.GetComponent<UIItem>();
            return new Dictionary<string, object>()
            {
                { "trs", tr },
                { "CoinCount", comUIItem.relatedGameObject[0].GetComponent<UIText>() },
                { "ChooseMark", comUIItem.relatedGameObject[1] },
                { "UnChooseMark", comUIItem.relatedGameObject[2] },
                { "DrItemBtn", comUIItem.relatedGameObject[3].GetComponent<UIButton>() },
            };
        }

        /// <summary>
        /// Shows exactly one of the chosen and unchosen marks. It tags the row button with control
        /// ID 9000 and the row's index, so a click reaches OnClickNumberDropDown with that index;
        /// the third row sends value 2.
        /// </summary>
        public static void SetItem(Dictionary<string, object> aItem, DeluxeOffRewardDropdownData data)
        {
            Tp<UIText>.Get(aItem["CoinCount"]).text = data.CoinCount;
            Tp<GameObject>.Get(aItem["ChooseMark"]).SetActive(data.IsChoose);
            Tp<GameObject>.Get(aItem["UnChooseMark"]).SetActive(!data.IsChoose);
            Tp<UIButton>.Get(aItem["DrItemBtn"]).controlID = 9000;
            Tp<UIButton>.Get(aItem["DrItemBtn"]).value = data.Value;
        }
    }

    public class DlgDeluxeOfferReward : DlgBase
    {
        /// <summary>
        /// Because the instance is static, the selected indices and option lists live on between
        /// openings, which is why OnShow resets and OnHide clears them.
        /// </summary>
        public static DlgDeluxeOfferReward _ins = new DlgDeluxeOfferReward();
        private RoomSetInfo _roomSetInfo;

        /// <summary>
        /// These are indices into coinLimits and roundLimits, not the amounts themselves;
        /// SetPublishCoin and both publish calls read them.
        /// </summary>
        private int m_CurrentSelectCoinIndex = 0;
        private int m_CurrentSelectNumberIndex = 0;

        /// <summary>
        /// Each list holds one entry per coinLimits or roundLimits element, with Value equal to its
        /// index; the Init methods fill them and OnHide empties them.
        /// </summary>
        private List<DeluxeOffRewardDropdownData> m_CoinDropDown = new List<DeluxeOffRewardDropdownData>(); 
        private List<DeluxeOffRewardDropdownData> m_NumberDropDown = new List<DeluxeOffRewardDropdownData>(); 
        
        private UIImage _blackBg;
        private GameObject _popWindow;
        private UIToggle _toggle1;
        private UIToggle _toggle2;
        private UIText _tipCoinText;
        private UIText _publishText;
        private UIText _titleText;
        private UIText _tipText;
        private UIText _layoutTitleText;
        private UIText _toggle1Text;
        private UIText _toggle2Text;
        private UIText _publishTitleText;
        private GameObject _layoutObj;
        
        public override void Open(Action closeF, Transform trs, object param)
        {
            // A null param keeps the RoomSetInfo from the previous opening.
            if (param != null)
            {
                _roomSetInfo = (RoomSetInfo)param;
            }

            // Without a reward config there is nothing to choose from, so the prefab is not loaded
            // and OnInit and OnShow do not run.
            if (_roomSetInfo == null || _roomSetInfo.bossCreateDeskInfo == null || _roomSetInfo.bossCreateDeskInfo.rewardInfoConfig == null)
            {
                return;
            }
            
            base.LoadPrefab("DlgDeluxeOfferReward", closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            // Removing the listeners here pairs with AddEvent in OnShow, so each show registers
            // them once and a hidden dialog no longer reacts to either event.
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CoinInsufficientTipConfirm", CoinInsufficientTipConfirm);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("PublishRewardSuccess", OnPublishRewardsSuccess);
            // The Init methods append with Add, so without this clearing each reopening would list
            // every option again after the old ones.
            ClearDropDownCoinChoose();
            ClearDownNumberChoose();
        }

        public override void OnInit(GameObject Go)
        {
            // Slot indices 0 to 14 must match the prefab's relatedGameObject order. The two popup
            // menus go into m_Cmp so the handlers below can fetch them by key.
            var relatedGo = m_Dlg.relatedGameObject;
            _blackBg = relatedGo[0].GetComponent<UIImage>();
            _popWindow = relatedGo[1];
            m_Cmp["UIPopMenuCoin"] = relatedGo[2].GetComponent<UIPopMenu>();
            m_Cmp["UIPopMenuNumber"] = relatedGo[3].GetComponent<UIPopMenu>();
            _toggle1 = relatedGo[4].GetComponent<UIToggle>();
            _toggle2 = relatedGo[5].GetComponent<UIToggle>();
            _tipCoinText = relatedGo[6].GetComponent<UIText>();
            _publishText = relatedGo[7].GetComponent<UIText>();
            _titleText = relatedGo[8].GetComponent<UIText>();
            _tipText = relatedGo[9].GetComponent<UIText>();
            _layoutTitleText = relatedGo[10].GetComponent<UIText>();
            _toggle1Text = relatedGo[11].GetComponent<UIText>();
            _toggle2Text = relatedGo[12].GetComponent<UIText>();
            _publishTitleText = relatedGo[13].GetComponent<UIText>();
            _layoutObj = relatedGo[14];
            
            // Handlers are keyed by an event kind and a control ID. 9000 is the ID that
            // DeluxeOffRewardDropDownNumberItem gives its row buttons, and 10000 and 12000 tie the
            // init and row-update callbacks to the coin and round popups.
            SetEvent(10, 1, OnCloseBtnClick);
            SetEvent(10, 100, OnOneConfirmBtnClick);
            SetEvent(10, 200, OnQuickBtnClick);
            SetEvent(22, 400, ToggleClick1);
            SetEvent(22, 500, ToggleClick2);
            SetEvent(150, 10000, OnPopCoinChooseInit);
            SetEvent(151, 10000, OnPopCoinItemUpdate);
            SetEvent(10, 8000, OnClickCoinDropDown);
            SetEvent(150, 12000, OnPopNumberChooseInit);
            SetEvent(151, 12000, OnPopNumberItemUpdate);
            SetEvent(10, 9000, OnClickNumberDropDown);
            
            CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg);
        }

        public override void OnShow()
        {
            base.OnShow();
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CoinInsufficientTipConfirm", CoinInsufficientTipConfirm);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("PublishRewardSuccess", OnPublishRewardsSuccess);
            // Selections start at index 0 on every show, so the first coin amount and the first
            // round count are preselected.
            m_CurrentSelectCoinIndex = 0;
            m_CurrentSelectNumberIndex = 0;
            InitDropDownCoinChoose();
            InitDropDownNumberChoose();
            SetToggle();
            // With both indices at 0 the first total is coinLimits[0] times roundLimits[0], plus
            // NotifyLeaderCost if toggle 1's value is already 1.
            SetPublishCoin();
            SetCommonText();
        }

        public void SetCommonText()
        {
            // NotifyLeaderCost is the same figure SetPublishCoin adds when toggle 1's value is 1,
            // so the extra cost is shown here on its own.
            _tipCoinText.SetText(RoomMod.Inst.SnapshotData.BossCreateDesk.NotifyLeaderCost.ToString());
            _titleText.SetText(WkStrHelper.GetSafeStr(10180090));
            _tipText.SetText(WkStrHelper.GetSafeStr(10180094));
            _layoutTitleText.SetText(WkStrHelper.GetSafeStr(10180091));
            _toggle1Text.SetText(WkStrHelper.GetSafeStr(10180092));
            _toggle2Text.SetText(WkStrHelper.GetSafeStr(10180093));
            _publishTitleText.SetText(WkStrHelper.GetSafeStr(10180095));
        }

        /// <summary>
        /// 默认勾选邀请观赛toggle按钮
        /// </summary>
        public void SetToggle()
        {
            // Setting value as well as isOn means the publish request sends 1 for this toggle even
            // if the user never clicks it.
            _toggle2.isOn = true;
            _toggle2.value = 1;
        }
        
        private void OnCloseBtnClick(int a, object b)
        {
            // Close is passed as the animation's callback, so the dialog closes once the close
            // animation has played.
            CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
        }

        private void OnOneConfirmBtnClick(int a, object b)
        {
            // The checks run in order, and the first that fails shows its message and stops:
            // outstanding needCoins, a reward already pushed, an unknown game type, or a board of
            // six or fewer players.
            if (_roomSetInfo.needCoins > 0)
            {
                DlgWkMessage._ins.Open(null, null, WkStrHelper.GetSafeStr(10180103));
                return;
            }

            if (_roomSetInfo.bossCreateDeskInfo != null && _roomSetInfo.bossCreateDeskInfo.isPushMoney)
            {
                DlgWkMessage._ins.Open(null, null, WkStrHelper.GetSafeStr(10180102));
                return;
            }

            var config = ConfTableBoardBase.Get(_roomSetInfo.gameType);
            if (config == null)
            {
                return;
            }

            if (config.number <= 6)
            {
                DlgWkMessage._ins.Open(null, null, WkStrHelper.GetSafeStr(10180105));
                return;
            }

            // Sends the chosen amounts, not the indices; with coinLimits [10, 20] and index 1, the
            // request carries 20. The dialog stays open until the PublishRewardSuccess event
            // closes it.
            RoomMod.Inst.PublishRoomReward(_roomSetInfo.roomId, _toggle1.value, _roomSetInfo.bossCreateDeskInfo.rewardInfoConfig.limits.coinLimits[m_CurrentSelectCoinIndex], _roomSetInfo.bossCreateDeskInfo.rewardInfoConfig.limits.roundLimits[m_CurrentSelectNumberIndex], _toggle2.value);
        }

        private void OnQuickBtnClick(int a, object b)
        {
            // The dialog closes only when GetQuickMatchingCost invokes this callback.
            RoomMod.Inst.GetQuickMatchingCost(() =>
            {
                Close();
            });
        }

        private void ToggleClick1(int a, object b)
        {
            if (b == null)
            {
                return;
            }
            // b is the toggle's reported state, and the stored value is its inverse: 0 stores 1,
            // and anything else stores 0.
            var value = Convert.ToInt32(b);
            Debugger.Log("ToggleClick1:" + value.ToString());
            // Hall invitation needs a chat name. When chatName is blank or equals the literal 暂无,
            // the toggle is forced off and a message shown, and the stored value and total stay
            // unchanged.
            if (String.IsNullOrWhiteSpace(_roomSetInfo.chatName)||_roomSetInfo.chatName.Equals("暂无"))
            {
                _toggle1.isOn = false;
                DlgMessage._ins.Open(null, null, "本房无驻厅，无法开启大厅邀请");
                return;
            }

            if (value == 0)
            {
                _toggle1.value = 1;
            }
            else
            {
                _toggle1.value = 0;
            }
            
            // The total is recomputed because toggle 1's value decides whether NotifyLeaderCost is
            // part of it.
            SetPublishCoin();
        }

        private void ToggleClick2(int a, object b)
        {
            if (b == null)
            {
                return;
            }
            var value = Convert.ToInt32(b);
            Debugger.Log("ToggleClick2:" + value.ToString());
            // Same inversion as ToggleClick1 but without the chat check; the total is not
            // recomputed because it does not depend on toggle 2.
            if (value == 0)
            {
                _toggle2.value = 1;
            }
            else
            {
                _toggle2.value = 0;
            }
        }

        private void InitDropDownCoinChoose()
        {
            // Builds one option per coin limit, with the amount as text and its index as Value,
            // which is what a row click reports back.
            for (int i = 0; i < _roomSetInfo.bossCreateDeskInfo.rewardInfoConfig.limits.coinLimits.Count; i++)
            {
                var data = new DeluxeOffRewardDropdownData
                {
                    CoinCount = _roomSetInfo.bossCreateDeskInfo.rewardInfoConfig.limits.coinLimits[i].ToString(),
                    IsChoose = false,
                    Value = i,
                };
                m_CoinDropDown.Add(data);
            }
            
            // Marks the entry at the current index, 0 after OnShow, and writes its text into the
            // menu's label. With an empty coinLimits nothing is found and the label is left
            // unchanged.
            var item = m_CoinDropDown.Find(a => a.Value == m_CurrentSelectCoinIndex);
            if (item != null)
            {
                item.IsChoose = true;
                Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuCoin"]).SetText(item.CoinCount);
            }
        }

        private void OnPopCoinChooseInit(int a, object b)
        {
            // b is an object array whose first element is the popup content. ReSize gets the
            // option count so the popup has one row per entry.
            UIPopMenuContent content = (UIPopMenuContent)((object[])b)[0];
            Debugger.Log("OnPopCoinInit: " + m_CoinDropDown.Count.ToString());
            content.ReSize(m_CoinDropDown.Count, 4, 0);
        }

        private void OnPopCoinItemUpdate(int a, object b)
        {
            object[] os = (object[])b;
            int itemIndex = (int)os[0];
            int totalSum = (int)os[1];
            Transform tr = ((Transform)os[2]);
            // Row transforms come back on each update, so their item dictionaries are cached under
            // bagTrs and built only the first time a transform appears.
            if (!m_Cmp.ContainsKey("bagTrs"))
            {
                m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
            }

            var item = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], tr);
            if (item == null)
            {
                item = DeluxeOffRewardDropDownCoinItem.Make(tr);
                MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], item);
            }
            DeluxeOffRewardDropdownData data = null;
            // A row whose index is past the end of the list is left unchanged.
            if (m_CoinDropDown != null && (itemIndex < m_CoinDropDown.Count))
            {
                data = m_CoinDropDown[itemIndex];
            }

            if (data != null)
            {
                DeluxeOffRewardDropDownCoinItem.SetItem(item, data);
            }
        }

        private void OnClickCoinDropDown(int a, object b)
        {
            // value is the row's Value, that is its index in m_CoinDropDown. It sets the label,
            // closes the popup, becomes the selected index, and its entry is the only one left
            // marked as chosen.
            var value = Convert.ToInt32(b);
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuCoin"]).SetText(m_CoinDropDown[value].CoinCount);
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuCoin"]).OnCloseClick();
            m_CurrentSelectCoinIndex = value;

            m_CoinDropDown[value].IsChoose = true;
            for (int i = 0; i < m_CoinDropDown.Count; i++)
            {
                if (i != value)
                {
                    m_CoinDropDown[i].IsChoose = false;
                }
            }
            
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuCoin"]).ClearOptions();
            // The total is recomputed with the new coin index.
            SetPublishCoin();
        }
        
        private void ClearDropDownCoinChoose()
        {
            m_CoinDropDown.Clear(); 
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuCoin"]).ClearOptions();
        }
        
        private void InitDropDownNumberChoose()
        {
            // Same as the coin list, but the text is the round count followed by 局, stored in the
            // CoinCount field that the row's label reads.
            for (int i = 0; i < _roomSetInfo.bossCreateDeskInfo.rewardInfoConfig.limits.roundLimits.Count; i++)
            {
                var data = new DeluxeOffRewardDropdownData
                {
                    CoinCount = $"{_roomSetInfo.bossCreateDeskInfo.rewardInfoConfig.limits.roundLimits[i]}局",
                    IsChoose = false,
                    Value = i,
                };
                m_NumberDropDown.Add(data);
            }
            
            var item = m_NumberDropDown.Find(a => a.Value == m_CurrentSelectNumberIndex);
            if (item != null)
            {
                item.IsChoose = true;
                Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuNumber"]).SetText(item.CoinCount);
            }
        }

        private void OnPopNumberChooseInit(int a, object b)
        {
            UIPopMenuContent content = (UIPopMenuContent)((object[])b)[0];
            Debugger.Log("OnPopNumberInit: " + m_NumberDropDown.Count.ToString());
            content.ReSize(m_NumberDropDown.Count, 4, 0);
        }

        private void OnPopNumberItemUpdate(int a, object b)
        {
            object[] os = (object[])b;
            int itemIndex = (int)os[0];
            int totalSum = (int)os[1];
            Transform tr = ((Transform)os[2]);
            // Uses its own cache key, bagTrs2, so the round popup's row dictionaries are kept
            // apart from the coin popup's.
            if (!m_Cmp.ContainsKey("bagTrs2"))
            {
                m_Cmp["bagTrs2"] = MakeWrapContent.CreateList();
            }

            var item = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs2"], tr);
            if (item == null)
            {
                // Rows are wrapped with DeluxeOffRewardDropDownNumberItem, whose buttons report to
                // OnClickNumberDropDown through control ID 9000.
                item = DeluxeOffRewardDropDownNumberItem.Make(tr);
                MakeWrapContent.AddNewItem(m_Cmp["bagTrs2"], item);
            }
            DeluxeOffRewardDropdownData data = null;
            if (m_NumberDropDown != null && (itemIndex < m_NumberDropDown.Count))
            {
                data = m_NumberDropDown[itemIndex];
            }

            if (data != null)
            {
                DeluxeOffRewardDropDownNumberItem.SetItem(item, data);
            }
        }
        
        private void OnClickNumberDropDown(int a, object b)
        {
            // Mirrors OnClickCoinDropDown for the round count; the index is the value that SetItem
            // put on the row button.
            var value = Convert.ToInt32(b);
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuNumber"]).SetText(m_NumberDropDown[value].CoinCount);
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuNumber"]).OnCloseClick();
            m_CurrentSelectNumberIndex = value;

            m_NumberDropDown[value].IsChoose = true;
            for (int i = 0; i < m_NumberDropDown.Count; i++)
            {
                if (i != value)
                {
                    m_NumberDropDown[i].IsChoose = false;
                }
            }
            
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuNumber"]).ClearOptions();
            SetPublishCoin();
        }
        
        private void ClearDownNumberChoose()
        {
            m_NumberDropDown.Clear(); 
            Tp<UIPopMenu>.Get(m_Cmp["UIPopMenuNumber"]).ClearOptions();
        }
        
        private void SetPublishCoin()
        {
            // The total is coin amount times round count, plus NotifyLeaderCost only when toggle
            // 1's value is 1. For example, 100 coins over 3 rounds with a cost of 50 gives 350, or
            // 300 with the toggle off.
            var toLeaderValue = _toggle1.value == 1 ? RoomMod.Inst.SnapshotData.BossCreateDesk.NotifyLeaderCost : 0;
            var publish = _roomSetInfo.bossCreateDeskInfo.rewardInfoConfig.limits.coinLimits[m_CurrentSelectCoinIndex] * _roomSetInfo.bossCreateDeskInfo.rewardInfoConfig.limits.roundLimits[m_CurrentSelectNumberIndex] + toLeaderValue;
            _publishText.SetText(publish.ToString());
            // The layout object is rebuilt after the text changes so its arrangement reflects the
            // new value.
            CommonUIUtils.ForceRebuildLayout(_layoutObj);
        }

        private void OnPublishRewardsSuccess(object obj)
        {
            // Runs when the event manager raises PublishRewardSuccess while the dialog is shown,
            // and closes it with the animation.
            CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
        }
        
        private void CoinInsufficientTipConfirm(object obj)
        {
            // Resends the confirm button's publish request with the current toggle values and
            // selected amounts, without repeating the checks made in OnOneConfirmBtnClick.
            RoomMod.Inst.PublishRoomReward(_roomSetInfo.roomId, _toggle1.value, _roomSetInfo.bossCreateDeskInfo.rewardInfoConfig.limits.coinLimits[m_CurrentSelectCoinIndex], _roomSetInfo.bossCreateDeskInfo.rewardInfoConfig.limits.roundLimits[m_CurrentSelectNumberIndex], _toggle2.value);
        }
    }
}
