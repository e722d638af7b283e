/*
 * Shows a player's battle-record screen: a profile header, a rank or season-star badge, summary
 * stats that switch between two views, and a recycled scrolling list of past games. InitUI fills
 * the header and resets the list, and UpdateUI appends later pages. The wrap content calls
 * UpdateItemFunction for each visible row, and reaching the last row sends a request for more
 * records, so the list grows page by page. gameInfo is kept from InitUI so the stats toggle can
 * redraw without a new response.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;

namespace WolfKill
{
    public class BattleRecordInfo : MonoBehaviour
    {
        public UIButton btnBack;

        public UIImage imgUserIcon;

        public UIText txtUserName;

        public UIText txtUserRankTitle;

        public UIImage imgRankIcon;

        public GameObject rankGo;

        public PlayerSeasonStarItem playerSeasonStarItem;

        public GameObject all2SeasonBtnGo;

        public GameObject season2AllBtnGo;

        public UIText txtTotalBattleCount;

        public UIText txtVictoryRate;

        public UIText txtMvpCount;

        public UIText txtScore;

        public UIText txtScoreName;

        public ScrollRect scrollRect;

        public GameObject objEmpty;

        public UIWrapContent wrapContent;

        /// <summary>
        /// Holds every page of outcomes received since the last InitUI; row indices from the wrap
        /// content index into this list.
        /// </summary>
        private readonly List<OutComeList> _outComeList = new List<OutComeList>();

        private UserGameInfo gameInfo;

        private void Awake()
        {
            // Registered in Awake so the callback exists before any SetDataNum call lays out rows.
            wrapContent.SetUpdateItemFunction(UpdateItemFunction);
        }

        public void InitUI(BattleRecordResponse msg)
        {
            if (msg.data.userGameInfo != null)
            {
                gameInfo = msg.data.userGameInfo;
                imgUserIcon.GetComponent<GifTextureContent>().LoadGif(gameInfo.headImg, null);
                txtUserName.text = gameInfo.userName;

                // A non-negative seasonRankLevel shows the star widget and hides the rank badge; a
                // negative one does the reverse, so exactly one of the two is visible.
                playerSeasonStarItem.SetActive(gameInfo.seasonRankLevel >= 0);
                rankGo.SetActive(gameInfo.seasonRankLevel < 0);

                if (gameInfo.seasonRankLevel >= 0)
                {
                    playerSeasonStarItem.SetSeasonStarLevel(gameInfo.seasonRankLevel);
                }
                else
                {
                    // The rank row is looked up with ratingId plus one; if no row exists, the
                    // title and icon keep whatever they showed before.
                    ConfTableRankBase rankBase = ConfTableRankBase.Get(gameInfo.ratingId + 1);
                    if (rankBase != null)
                    {
                        txtUserRankTitle.text = rankBase.rating;
                        imgRankIcon.SetSprite(rankBase.levelicon);
                        imgRankIcon.SetNativeSize();
                    }
                }

                // Starts on view 0. This call only runs when userGameInfo is present, because
                // RefreshBattleRecordCount reads gameInfo.
                RefreshBattleRecordCount(0);
            }

            bool isEmpty = msg.data.outComeList == null || msg.data.outComeList.Count == 0;
            objEmpty.SetActive(isEmpty);
            scrollRect.gameObject.SetActive(!isEmpty);

            // Clearing before SetListData makes InitUI replace the list, whereas UpdateUI appends
            // to it.
            _outComeList.Clear();
            SetListData(msg);
        }

        /// <summary>
        /// Abbreviates a number with a "w" suffix per 10000. Below 10000 the plain number is
        /// returned. Up to 999999 it truncates to two decimals: 12345 gives 1.2345, floored to
        /// 123/100, so "1.23w". Up to 9999999 it truncates to one decimal: 2345678 gives 234.5678,
        /// floored to 2345/10, so "234.5w". From 10000000 up, integer division drops the decimals:
        /// 12345678 gives "1234w".
        /// </summary>
        private string ConvertNumber(int num)
        {
            if (num < 10000)
            {
                return num.ToString();
            }
            else if (num < 1000000)
            {
                var numFloat = (num / 10000d);
                numFloat = Math.Floor(numFloat * 100) / 100;
                return numFloat.ToString("F2") + "w";
            }
            else if (num < 10000000)
            {
                var numFloat = (num / 10000d);
                numFloat = Math.Floor(numFloat * 10) / 10;
                return numFloat.ToString("F1") + "w";
            }
            else
            {
                return (num / 10000) + "w";
            }
        }

        private void SetListData(BattleRecordResponse msg)
        {
            var array = msg.data.outComeList;
            if (array != null && array.Count > 0)
            {
                _outComeList.AddRange(msg.data.outComeList);
            }

            // The row count is reset even when the page was empty, so the wrap content always
            // matches the accumulated list.
            wrapContent.SetDataNum(_outComeList.Count);
        }

        public void UpdateUI(BattleRecordResponse msg)
        {
            SetListData(msg);
        }

        public void OnBtnBackClick(int a, object b)
        {
            DlgWkBattleRecord.Ins.Close();
        }

        public void OnBtnHelpClick(int a, object b)
        {
            RALBETOR.OpenWebView("https://y.example/activity/916C54b61em?full_screen=1&platform=1#/");
        }

        public void OnBtnAllorSeasonClick(int a, object b)
        {
            // The event payload b selects the view: 0 for the first summary entry, 1 for the
            // second.
            var type = Convert.ToInt16(b);
            RefreshBattleRecordCount(type);
        }

        /// <summary>
        /// type indexes gameInfoSimpleList, so that list needs at least type + 1 entries and
        /// gameInfo must already be set. The button shown is the one that switches to the other
        /// view. View 1 shows the total score through ConvertNumber. View 0 shows the star level,
        /// clamped so that a negative level displays as 0.
        /// </summary>
        private void RefreshBattleRecordCount(int type)
        {
            all2SeasonBtnGo.SetActive(type == 1);
            season2AllBtnGo.SetActive(type == 0);
            txtTotalBattleCount.text = gameInfo.gameInfoSimpleList[type].count.ToString();
            txtVictoryRate.text = gameInfo.gameInfoSimpleList[type].winning;
            txtMvpCount.text = gameInfo.gameInfoSimpleList[type].mvpCount.ToString();
            txtScoreName.text = type == 1 ? "总积分" : "星级";
            txtScore.text = type == 1 ? ConvertNumber(gameInfo.userTotalScore) : Mathf.Max(gameInfo.seasonRankLevel, 0).ToString();
        }

        private void UpdateItemFunction(int index, Transform item)
        {
            // Rows past the end of the list are left untouched.
            if (_outComeList.Count <= index)
            {
                return;
            }

            // 最后一个item刷新，拉取更多数据
            if (index >= _outComeList.Count - 1)
            {
                WkRecordMod.Inst.SendCsBattleRecordInfoRequest();
            }

            // Rows are recycled, so Init has to overwrite every field of the item each time it is
            // called.
            item.GetComponent<BattleRecordInfoItem>().Init(_outComeList[index]);
        }
    }
}
