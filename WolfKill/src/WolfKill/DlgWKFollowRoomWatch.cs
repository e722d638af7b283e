/*
 * Sub-panel for rooms available to watch, built the same way as the rooms panel.
 * FollowRoomInfoCondition owns the filter toggles, FollowRoomInfoNormal shows the list, and
 * RefreshCondition sends the joined condition ids to the list and requests matching data. The
 * first request is triggered by condition.InitData in OnInit through its final callback, not by
 * OnShow. While shown, it forwards "FollowRoomDataWatch" and "FollowRoomDataWatchPage" payloads to
 * the list.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWKFollowRoomWatch : DlgBase
    {
        const string UIName = "DlgWKFollowRoomWatch";

        public static readonly DlgWKFollowRoomWatch _ins = new DlgWKFollowRoomWatch();

        FollowRoomInfoCondition condition;

        FollowRoomInfoNormal normal;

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
            SetEvent(53, 300, OnItemUpdate);

            SetEvent(22, 3001, OnClickConditionToggle);
            SetEvent(22, 3002, OnClickConditionToggle);
            SetEvent(22, 3003, OnClickConditionToggle);
            SetEvent(10, 601, condition.OnClickDetailsBtn);
            SetEvent(10, 602, condition.OnClickClearBtn);
        }

        void InitUIObjs()
        {
            GameObject[] gos = m_Dlg.relatedGameObject;
            condition = gos[0].GetComponent<FollowRoomInfoCondition>();
            // Assigned before InitData because InitData calls back into RefreshCondition, which
            // uses normal.
            normal = gos[1].GetComponent<FollowRoomInfoNormal>();

            // With base 3000 the groups report ids 3001 to 3003, matching the three toggle
            // registrations in InitUIEvent.
            condition.InitData(toggleData, RefreshCondition, 3000);
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
        }

        void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("FollowRoomDataWatch", RefreshWatch);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("FollowRoomDataWatchPage", OnFollowRoomPageInfo);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("FollowRoomDataWatch", RefreshWatch);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("FollowRoomDataWatchPage", OnFollowRoomPageInfo);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();

            // Releases the filter bookkeeping, tweens and callback held by the condition
            // component.
            condition.Clear();
        }

        void RefreshWatch(object arg)
        {
            normal.OnFollowRoomInfo(arg);
        }

        void OnFollowRoomPageInfo(object arg)
        {
            normal.OnFollowRoomPageInfo(arg);
        }

        #region UITouch
        void OnItemUpdate(int controlId, object parm)
        {
            object[] tempParams = parm as object[];
            if (tempParams == null)
            {
                return;
            }
            // Element 0 is the data index and element 1 is handed to the list component as is; a
            // non-array argument is ignored.
            int dataIndex = (int)tempParams[0];
            normal.UpdateItem(dataIndex, tempParams[1]);
        }

        void OnClickConditionToggle(int conId, object obj)
        {
            // The conId is reduced modulo 1000 inside ClearConditionByType, so the same handler
            // serves all three groups; the refresh then re-sends whatever remains selected.
            condition.ClearConditionByType(conId, Convert.ToInt16(obj));
            RefreshCondition();
        }

        void RefreshCondition()
        {
            string condStr = condition.GetConditionStr();
            normal.UpdateCondition(condStr);

            FollowRoomMod.GetFollowRoomDataByType(toggleData.itemType, 1, condStr, (int)IPageInfo.PAGE_TYPE.PAGE_TYPE_END_INDEX);
        }
        #endregion
    }
}
