/*
 * Sub-panel showing the luxury star ranking for one FollowRoomToggle. OnShow subscribes to the
 * rank and room-info events and requests page 1 of data for the toggle's item type.
 * RefreshStarRankFunc stores the reply and sizes the wrap list, and OnStarRankItemUpdate fills
 * each row the wrap content asks for from the stored list. A click on a row's head requests that
 * room's info, and the "OpenDeluxuRoomInfo" event opens the room info dialog. Listeners are added
 * on show and removed on hide, so they are live only while the panel is visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WolfKill
{
    public class DlgWKFollowRoomLuxuryRank : DlgBase
    {
        const string UIName = "DlgWKFollowRoomLuxuryRank";

        public static readonly DlgWKFollowRoomLuxuryRank _ins = new DlgWKFollowRoomLuxuryRank();

        StarItemRank selfStarRankData = new StarItemRank();
        /// <summary>
        /// Replaced wholesale by each rank reply; row updates index into it and may find it null.
        /// </summary>
        List<StarItemRank> starRankList = new List<StarItemRank>();
        UIWrapContent wrapContent;
        GameObject selfRankGo;
        Dictionary<string, object> selfRankItem;
        GameObject emptyGo;

        FollowRoomToggle toggleData;
        

        public override void Open(Action closeF, Transform trs, object param)
        {
            toggleData = param as FollowRoomToggle;
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIObjs();
            InitUIEvent();
        }

        void InitUIEvent()
        {
            SetEvent(53, 100, OnStarRankItemUpdate);
            SetEvent(10, (int)EN_UI_CONTROLID.CONTROLID_HOME_LIST_BTN, OnHomeHeadItemClick);
        }

        void InitUIObjs()
        {
            GameObject[] gos = m_Dlg.relatedGameObject;
            wrapContent = gos[0].GetComponent<UIWrapContent>();
            selfRankGo = gos[1];
            selfRankItem = DeluxeStarRankItem.Make(selfRankGo.transform);
            emptyGo = gos[2];
        }

        public override void OnShow()
        {
            base.OnShow();
            // Listeners are registered before the data request so the reply event has a handler.
            InitEventListener();

            FollowRoomMod.GetFollowRoomDataByType(toggleData.itemType, 1, "", 0);
        }

        void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("FollowRoomDataLuxuryRank", RefreshStarRankFunc);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("OpenDeluxuRoomInfo", OpenDeluxuRoomInfo);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("FollowRoomDataLuxuryRank", RefreshStarRankFunc);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("OpenDeluxuRoomInfo", OpenDeluxuRoomInfo);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        void RefreshStarRankFunc(object obj)
        {
            if (obj == null)
            {
                return;
            }
            DeluxeStarRankResponse rankRsp = obj as DeluxeStarRankResponse;
            starRankList = rankRsp.rankList;

            // A null or empty list shows the empty marker and sets the wrap content to zero rows.
            bool isEmpty = (rankRsp.rankList == null || rankRsp.rankList.Count <= 0);
            emptyGo.SetActive(isEmpty);
            wrapContent.SetDataNum(isEmpty ? 0 : rankRsp.rankList.Count, 0, true, true);

            selfRankGo.SetActive(rankRsp.selfRank != null);
            if (rankRsp.selfRank != null)
            {
                // The own-rank row is filled with index -1 rather than a list position.
                DeluxeStarRankItem.SetStarItem(selfRankItem, -1, rankRsp.selfRank);
            }
        }

        void OnStarRankItemUpdate(int controlId, object args)
        {
            object[] tempParams = args as object[];
            int index = (int)tempParams[0];
            Transform item_node = tempParams[1] as Transform;

            // The row cache is created lazily under the "starRankList" key of m_Cmp on the first
            // row update.
            if (!m_Cmp.ContainsKey("starRankList"))
            {
                m_Cmp["starRankList"] = MakeWrapContent.CreateList();
            }

            Dictionary<string, object> item_dic = MakeWrapContent.FindItemTrs(m_Cmp["starRankList"], item_node);
            // A node seen for the first time gets its row bindings built once and cached; later
            // updates reuse them.
            if (item_dic == null)
            {
                item_dic = DeluxeStarRankItem.Make(item_node);
                MakeWrapContent.AddNewItem(m_Cmp["starRankList"], item_dic);
            }

            StarItemRank starItem = null;
            // Rows whose index lies past the current list are left with their previous contents.
            if (starRankList != null && index < starRankList.Count)
            {
                starItem = starRankList[index];
            }
            if (starItem != null)
                DeluxeStarRankItem.SetStarItem(item_dic, index, starItem);
        }

        void OpenDeluxuRoomInfo(object obj)
        {
            if (obj == null)
            {
                return;
            }
            // The dialog receives an array whose first element is false and whose second is the
            // event payload.
            object[] roomItr = new object[] { false, obj };
            DlgWKDeluxeRoomInfo._ins.Open(null, null, roomItr);
        }

        #region UITouch
        public void OnHomeHeadItemClick(int a, object roomId)
        {
            IxsaRa.Singleton<RoomMod>.Inst.RequestGetDeluxeRoomInfo(Convert.ToInt32(roomId), false, false);
        }
        #endregion
    }
}
