/*
 * Shows a season's weekly ranking rewards together with the player's own tier, rank and a
 * countdown to settlement. Open keeps userInfo and rankReward from the RankData passed in. OnInit
 * binds the slots and straight away fills the reward rows and the self line, then starts a
 * one-second countdown coroutine on UIManager. OnDestroy destroys the rows and stops that
 * coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using WolfKill.Config;
using System.Collections;
using SelveVia;

namespace WolfKill {
    public class WkSaijiRankWeekReward : DlgBase {
        public static readonly WkSaijiRankWeekReward _ins = new WkSaijiRankWeekReward();

        private const string UIName = "WkSaijiRankWeekReward";
        private List<WkSaijiRankWeekRewardItem> itemList = new List<WkSaijiRankWeekRewardItem>();
        private Transform rankParent;
        private Transform rankItemTrans;
        private UIText txtLevel;
        private UIText txtRank;
        private GameObject starGo;
        private UIText txtStarCount;
        private UIText txtTime;
        private RankDetail userInfo;
        private SaijiRankWeekRewardResponse rankReward;
        private Coroutine coroutine;
        public override void Open(Action closeF, Transform trs, object param) {
            // The param must be a RankData; its userInfo and rankReward are read when the prefab
            // initializes.
            RankData data = param as RankData;
            userInfo = data.userInfo;
            rankReward = data.rankReward;
            LoadPrefab(UIName,closeF,trs);
        }

        public override void OnInit(GameObject go) {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }
        private void InitUIEvent() {
            SetEvent((int)EventID.EVT_GLOBAL_BUTTONCLICK, (int)UINameEnum.BTN_CLOSE, OnClickBtnClose);
        }

        private void InitUIObjs()
        {
            var objs = m_Dlg.relatedGameObject;
            rankParent = objs[0].transform;
            // The first three children of rankParent are existing rows reused before any clones.
            for (int i = 0; i < 3; i++) {
                itemList.Add(rankParent.GetChild(i).GetComponent<WkSaijiRankWeekRewardItem>());
            }
            rankItemTrans = objs[1].transform;
            txtLevel = objs[2].GetComponent<UIText>();
            txtRank = objs[3].GetComponent<UIText>();
            starGo = objs[4];
            txtStarCount = objs[5].GetComponent<UIText>();
            txtTime = objs[6].GetComponent<UIText>();
            // Content is filled here rather than in OnShow, so it reflects the data held when the
            // prefab initialized.
            RefreshItemList();
            RefreshSelfItem();
            RefreshTimer();
        }
        #region 生命周期
        public override void OnShow() {
            base.OnShow();
            InitEventListener();
        }

        private void InitEventListener() {
            
        }

        public override void OnHide(int Code) {
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener() {
            
        }

        public override void OnDestroy() {
            base.OnDestroy();
            for (int i = 0; i < itemList.Count; i++) {
                // Rows are destroyed and the countdown is stopped so it does not keep writing to a
                // destroyed text.
                itemList[i].Destroy();
            }
            itemList.Clear();
            if (coroutine != null) {
                UIManager.instance.StopCoroutine(coroutine);
                coroutine = null;
            }
        }

        public override void Clear() {
            base.Clear();
        }
        #endregion

        #region 事件回调
        private void OnClickBtnClose(int conId, object obj) {
            Close();
        }
        #endregion

        #region 私有方法
        private void RefreshItemList()
        {
            // Existing rows are reused and extra ones cloned from rankItemTrans, e.g. 5 rewards
            // with 3 rows clone two more.
            for (int i = 0; i < rankReward.rewardList.Count; i++) {
                WkSaijiRankWeekRewardItem item;
                if (itemList.Count < i + 1) {
                    item = UnityEngine.Object.Instantiate(rankItemTrans, rankParent).GetComponent<WkSaijiRankWeekRewardItem>();
                    itemList.Add(item);
                }
                else {
                    item = itemList[i];
                }
                item.SetActive(true);
                item.SetData(rankReward.rewardList[i]);
            }
            // Rows beyond the reward count are hidden, e.g. 2 rewards leave the third row
            // inactive.
            if (itemList.Count > rankReward.rewardList.Count) {
                for (int i = rankReward.rewardList.Count; i < itemList.Count; i++)
                {
                    itemList[i].SetActive(false);
                }
            }
        }

        private void RefreshSelfItem() {
            // A non-negative level shows the tier name from the rank-star table (looked up at
            // level+1) plus a star count equal to the level; otherwise levelName is shown and the
            // star icon is hidden.
            if (userInfo.seasonRankLevel >= 0) {
                ConfTableRankStar star = ConfTableRankStar.Get(userInfo.seasonRankLevel + 1);
                txtLevel.text = "当前段位：" + star.rating;
                starGo.SetActive(true);
                txtStarCount.text = "x" + userInfo.seasonRankLevel;
            }
            else {
                txtLevel.text = "当前段位：" + userInfo.levelName;
                starGo.SetActive(false);
            }
            // A rank of −1 shows the not-ranked label instead of a number.
            txtRank.text = "当前排名：" + (userInfo.rank == -1 ? "未上榜" : userInfo.rank.ToString());
        }

        private void RefreshTimer() {
            DateTime startDate = DateTime.Now;
            long starttime = WKDateTimeConvert.ToTimetag(startDate);
            // The gap to settlement is divided by 1000 to count down in seconds, e.g. 90 000 ahead
            // gives 90; a past settlement gives zero or less, and the text is never written.
            long countdown = (rankReward.settlementTime - starttime) / 1000;
            coroutine = UIManager.instance.StartCoroutine(CountDown(countdown));
        }
        #endregion

        #region 协程
        IEnumerator CountDown(long countdown) {
            var second = new WaitForSeconds(1);
            // Each tick shows the value, then decrements it, so the last value shown is 1 and the
            // text is not updated at zero.
            while (countdown > 0) {
                txtTime.text = "结算倒计时：" + IxsaRa.Singleton<WkCommonMod>.Inst.GetTimeCountDown(countdown);
                yield return second;
                countdown--;
            }
        }
        #endregion
    }
}
