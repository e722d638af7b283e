/*
 * Shows a scrolling ranking of a deluxe room's members by power. Open stores the room id. OnShow
 * subscribes to RefreshDeluxeMemberPowerList and asks DeluxeRoomMod for the list. Each event that
 * carries a DeluxeRankMemberPowerData replaces powerList and redraws the rows. The loop list calls
 * OnMemberPowerItemUpdate for each row it needs, and SetItem fills that row. Each avatar button
 * stores its row index, which OnPowerPlayerHeadItemClick uses to find the player.
 */
using GameCode.Scripts.Manager;
using IxsaRa;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;

namespace WolfKill
{
    public class DlgWKDeluxeMemberRank : DlgBase
    {
        /// <summary>
        /// One shared instance, so curRoomId and powerList keep their values from one opening to
        /// the next until they are overwritten.
        /// </summary>
        public static readonly DlgWKDeluxeMemberRank _ins = new DlgWKDeluxeMemberRank();
        private const string UIName = "DlgWKDeluxeMemberRank";
        private UIText txtTitle;
        private WKUILoopList rankList;
        private GameObject emptyObj;

        /// <summary>
        /// Each refresh replaces this list as a whole. Row indices from the loop list and from
        /// avatar buttons are read against whatever list is current at that moment.
        /// </summary>
        private List<DeluxeRankMemberPower> powerList = new List<DeluxeRankMemberPower>();
        private int curRoomId;

        public override void Open(Action closeF, Transform trs, object obj)
        {
            // The argument must be a boxed int. Any other type throws InvalidCastException when it
            // is unboxed.
            curRoomId = (int)obj;
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIEvent()
        {
            base.SetEvent((int)WindowMessage.UIControl, (int)WidgetID.CloseBtn, OnClickBtnClose);
            base.SetEvent((int)WindowMessage.UIControl, (int)WidgetID.PowerPlayerHeadItem, OnPowerPlayerHeadItemClick);
        }

        private void InitUIObjs()
        {
            // The prefab fixes the slot order: 0 is the title text, 1 is the loop list and 2 is
            // the empty-state object.
            var objArr = m_Dlg.relatedGameObject;

            txtTitle = objArr[0].GetComponent<UIText>();
            rankList = objArr[1].GetComponent<WKUILoopList>();
            emptyObj = objArr[2];
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            GetMemberPowerList();
        }

        private void InitEventListener()
        {
            LE_Event_Mgr.Get().AddEvent("RefreshDeluxeMemberPowerList", RefreshMemberPowerFunc);
        }

        public override void OnHide(int Code)
        {
            // Removes the same delegate that OnShow added, so refresh events no longer redraw this
            // dialog while it is hidden.
            DelEventListener();
            base.OnHide(Code);
        }
        private void DelEventListener()
        {
            LE_Event_Mgr.Get().DelEvent("RefreshDeluxeMemberPowerList", RefreshMemberPowerFunc);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void GetMemberPowerList()
        {
            Singleton<DeluxeRoomMod>.Inst.GetDeluxeRoomMemberPowerList(curRoomId);
        }

        private void RefreshMemberPowerFunc(object obj)
        {
            // A null payload is ignored, and the rows already shown stay as they were.
            if (obj == null)
                return;
            DeluxeRankMemberPowerData powerData = (DeluxeRankMemberPowerData)obj;
            powerList = powerData.ranks;
            RefreshRankList();
        }
        private void RefreshRankList()
        {
            // A null list and an empty list both count as empty. The placeholder is shown and the
            // loop list is set to zero rows, so stale rows disappear.
            var empty = powerList == null || powerList.Count < 1;
            emptyObj.SetActive(empty);
            if (empty)
            {
                rankList.SetDataNum(0,0,true,true);
                return;
            }
            // The row count is taken from powerList, and rows are filled on demand through
            // OnMemberPowerItemUpdate.
            rankList.SetDataWithUpdateFunc(powerList.Count, OnMemberPowerItemUpdate);
        }

        private void OnMemberPowerItemUpdate(int idx, Transform trans)
        {
            var item = trans.GetComponent<UIItem>();
            SetItem(idx, item, powerList[idx]);
        }

        private void SetItem(int index, UIItem aItem, DeluxeRankMemberPower data)
        {
            // Text that does not parse becomes 0. For example, "2" gives the medal path, "15"
            // gives the text path and "-" gives 0.
            if (!int.TryParse(data.rank, out var rankNum)) rankNum = 0;
            var isListRank = rankNum > 0 && rankNum < 4;
            
            GameObject[] objs = aItem.relatedGameObject;
            objs[0].SetActive(!isListRank);
            objs[1].SetActive(isListRank);

            if (isListRank)
            {
                // Ranks 1 to 3 map to sprite indices 0 to 2. For example, rank 3 uses
                // rankImgList[2].
                objs[1].GetComponent<UIImage>().SetSprite(DeluxeRoomRankItemController.rankImgList[rankNum - 1]);
            }
            else
            {
                // A positive rank shows its original string, for example "15". A rank of 0, or one
                // that did not parse, shows the fixed not-ranked label.
                objs[0].GetComponent<UIText>().SetText(rankNum > 0 ? data.rank : "未上榜");
            }
            
            HttpLoad.inst.LoadGif(data.avatar, objs[2].GetComponent<UIImage>());
            var setBtn = objs[2].GetComponent<UIButton>();
            // The row index is stored on the button, and the controlID routes its click to
            // OnPowerPlayerHeadItemClick, which reads powerList at that index.
            setBtn.value = index;
            setBtn.controlID = (int)WidgetID.PowerPlayerHeadItem;

            //昵称
            objs[3].GetComponent<UIWkCarouselText>().SetTextStr(data.name);

            //等级
            if (data.seasonLevel >= 0)
            {
                // A non-negative seasonLevel uses the star table row seasonLevel + 1 and shows "x"
                // plus the level. For example, seasonLevel 0 reads row 1 and shows "x0". A
                // negative value falls back to the base table row level + 1, hides objs[6] and
                // clears the count.
                var rankStarConfig = ConfTableRankStar.Get((int)data.seasonLevel + 1);
                objs[5].GetComponent<UIText>().SetText(rankStarConfig.rating);
                objs[6].SetActive(true);
                objs[7].GetComponent<UIText>().text = "x" + data.seasonLevel.ToString();
            }
            else
            {
                var rankBaseConfig = ConfTableRankBase.Get((int)data.level + 1);
                objs[5].GetComponent<UIText>().SetText(rankBaseConfig.rating);
                objs[6].SetActive(false);
                objs[7].GetComponent<UIText>().text = string.Empty;
            }

            // Rows are reused with new text, so the layout is rebuilt at once to size the
            // container to the new content in this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(objs[8].GetComponent<RectTransform>());
        }

        public void OnPowerPlayerHeadItemClick(int a, object index)
        {
            // The index comes from the button value set in SetItem.
            var i = Convert.ToInt32(index);
            var powerData = powerList[i];
            var info = new PersonalInfo();
            info.uid = powerData.userId;
            info.NickName = powerData.name;
            Singleton<RoomMod>.Inst.OpenPlayerInfo(info);
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }
    }
}
