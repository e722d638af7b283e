/*
 * Shows a rank reward dialog with tabbed panels of permanent and season rank rewards, plus the
 * player's own rank icon and name. Open stores the two passed objects before loading the prefab,
 * because OnInit sizes the wrap lists from the reward counts and calls RefreshSelfItem with the
 * rating info. Each wrap list then raises events that fill reusable item views through
 * DlgWkDuanweiRewardItemMaker, caching one wrapper per cell transform in m_Cmp. The dialog is one
 * shared instance, so its lists are cleared on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Video;
using WolfKill.Config;
namespace WolfKill
{
    public class DlgWKDuanweiReward : DlgBase
    {
        private const string UIName = "DlgWKDuanweiReward";

        #region UI
        private UIWrapContent foreverContent;
        private UIWrapContent seasonContent;

        private UIImage iconRank;
        private UIText txtRankName;
        #endregion

        /// <summary>
        /// Toggle i and panel i are paired by their child order under their roots, which
        /// OnClickToggle relies on.
        /// </summary>
        private readonly List<UIToggle> toggleList = new List<UIToggle>();
        private readonly List<GameObject> panelList = new List<GameObject>();
        
        private WKDuanweiRewardDataResponse rewardData;
        private RatingInfo ratingInfo;

        public static readonly DlgWKDuanweiReward _ins = new DlgWKDuanweiReward();

        public override void Open(Action closeF, Transform trs, object param)
        {
            // param must be an object array holding the reward response at index 0 and the rating
            // info at index 1; a failed as cast leaves the field null.
            object[] tempParam = param as object[];
            rewardData = tempParam[0] as WKDuanweiRewardDataResponse;
            ratingInfo = tempParam[1] as RatingInfo;
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIObjs();
            InitUIEvent();

        }

        private void InitUIEvent()
        {
            SetEvent((int)FormEvent.E_UPDATE, (int)EUpdate.EUpdate_Close, OnClickBtnClose);
            SetEvent((int)FormEvent.E_TOGGLE, (int)ETogEvet.select, OnClickToggle);
            SetEvent((int)FormEvent.E_WrapContent, (int)EWrap.EWrap_Common_Create, OnItemUpdate);
            SetEvent((int)FormEvent.E_WrapContent, (int)EWrap.EWrap_Common_Update, OnItemUpdate);
        }

        private void InitUIObjs()
        {
            // The prefab's related objects are read by fixed position: 0 toggle root, 1 panel
            // root, 2 and 3 the permanent and season wrap lists, 4 the rank icon, 5 the rank name.
            GameObject[] objs = m_Dlg.relatedGameObject;
            Transform togTrs = objs[0].transform;
            for (int i = 0; i < togTrs.childCount; i++)
            {
                toggleList.Add(togTrs.GetChild(i).GetComponent<UIToggle>());
            }
            Transform paTrs =  objs[1].transform;
            for (int i = 0; i < paTrs.childCount; i++)
            {
                panelList.Add(paTrs.GetChild(i).gameObject);
            }
            foreverContent = objs[2].GetComponent<UIWrapContent>();
            // Each wrap list is sized from its reward list count, so rewardData must already be
            // set by Open.
            foreverContent.SetDataNum(rewardData.foreverLevelReward.rewardList.Count);
            seasonContent = objs[3].GetComponent<UIWrapContent>();
            seasonContent.SetDataNum(rewardData.seasonLevelReward.rewardList.Count);

            iconRank = objs[4].GetComponent<UIImage>();
            txtRankName = objs[5].GetComponent<UIText>();
            OnClickToggle((int)ETogEvet.select, 0);
            RefreshSelfItem();
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
        }

        void InitEventListener()
        {

        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        void DelEventListener()
        {

        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The single instance is reused and InitUIObjs appends to these lists, so without
            // clearing a later init would add duplicates.
            toggleList.Clear();
            panelList.Clear();
        }

        public override void Clear()
        {
            base.Clear();
        }

        void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        void OnClickToggle(int conId, object obj)
        {
            // obj carries the toggle index; everything at another index is switched off, so one
            // pair stays on when idx is in range and none when it is not.
            int idx = Convert.ToInt32(obj);
            for (int i = 0; i < toggleList.Count; i++)
            {
                toggleList[i].isOn = (i == idx);
            }
            for (int i = 0; i < panelList.Count; i++)
            {
                panelList[i].SetActive(i == idx);
            }
        }

        void OnItemUpdate(int a, object b)
        {
            object[] arr = b as object[];
            int index = (int)arr[0];
            Transform trs = (Transform)arr[1];
            // The event id picks both the cache key and the data list, so each cached cell set
            // stays tied to one list.
            string listKey = a == (int)EWrap.EWrap_Common_Create ? "foreverList" : "seasonList";
            List<WKDuanweiRewardItemResponse> dataList = a == (int)EWrap.EWrap_Common_Create
                ? rewardData.foreverLevelReward.rewardList
                : rewardData.seasonLevelReward.rewardList;
            if (!m_Cmp.ContainsKey(listKey))
            {
                // One cell cache per list key is created on the first event for that key.
                m_Cmp[listKey] = MakeWrapContent.CreateList();
            }
            Dictionary<string, object> item = MakeWrapContent.FindItemTrs(m_Cmp[listKey], trs);
            // A transform seen for the first time gets a new wrapper added to the cache, so later
            // events for it reuse that wrapper.
            if (item == null)
            {
                item = DlgWkDuanweiRewardItemMaker.Make(trs);
                MakeWrapContent.AddNewItem(m_Cmp[listKey], item);
            }
            // An index beyond the data leaves the cell's previous contents unchanged.
            if (dataList != null && index < dataList.Count)
            {
                WKDuanweiRewardItemResponse data = dataList[index];
                DlgWkDuanweiRewardItemMaker.SetItem(item, data);
            }
        }

        private void RefreshSelfItem()
        {
            // 存在赛季则显示赛季最高段位
            if (ratingInfo.seasonRankLevel >= 0)
            {
                // Config rows are looked up one past the stored level, so a seasonRankLevel of 0
                // reads row 1.
                ConfTableRankStar data = ConfTableRankStar.Get(ratingInfo.seasonRankLevel + 1);
                iconRank.SetSprite($"levelicon_big_{data.rating_level}");
                txtRankName.text = data.rating;
            }
            else
            {
                // Without a season rank the icon comes from the base table at ratingId + 1, while
                // the name comes straight from ratingInfo.
                ConfTableRankBase data = ConfTableRankBase.Get(ratingInfo.ratingId + 1);
                iconRank.SetSprite($"levelicon_big_{data.rating_level}");
                txtRankName.text = ratingInfo.ratingName;
            }
        }
    }
    /// <summary>
    /// Wraps each cell transform in a dictionary keyed "trs" and "item" so MakeWrapContent can find
    /// it by transform, and later passes reward data to the component stored under "item".
    /// </summary>
    class DlgWkDuanweiRewardItemMaker
    {
        public static Dictionary<string, object> Make(Transform tr)
        {
            return new Dictionary<string, object>()
            {
                ["trs"] = tr,
                ["item"] = tr.GetComponent<DlgWkDuanweiRewardItem>()
            };
        }

        public static void SetItem(Dictionary<string, object> aItem, WKDuanweiRewardItemResponse data)
        {
            Tp<DlgWkDuanweiRewardItem>.Get(aItem["item"]).SetData(data);
        }
    }
}
