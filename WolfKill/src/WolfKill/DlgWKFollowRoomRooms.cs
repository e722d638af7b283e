/*
 * Sub-panel listing followed rooms with filter conditions. FollowRoomInfoCondition builds and
 * tracks the filter toggles, and FollowRoomInfoNormal renders the room list. RefreshCondition
 * joins them by pushing the current condition string to the list and requesting data for it. No
 * request is made in OnShow; the first one comes from condition.InitData during OnInit, which ends
 * by invoking RefreshCondition. While shown, list and page events are forwarded to the list
 * component.
 */
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWKFollowRoomRooms : DlgBase
    {
        const string UIName = "DlgWKFollowRoomRooms";

        public static readonly DlgWKFollowRoomRooms _ins = new DlgWKFollowRoomRooms();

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
            SetEvent(53, 200, OnItemUpdate);

            SetEvent(22, 2001, OnClickConditionToggle);
            SetEvent(22, 2002, OnClickConditionToggle);
            SetEvent(22, 2003, OnClickConditionToggle);
            SetEvent(10, 501, condition.OnClickDetailsBtn);
            SetEvent(10, 502, condition.OnClickClearBtn);
        }

        void InitUIObjs()
        {
            GameObject[] gos = m_Dlg.relatedGameObject;
            condition = gos[0].GetComponent<FollowRoomInfoCondition>();
            // normal must be assigned before InitData, since InitData invokes RefreshCondition,
            // which calls normal.UpdateCondition.
            normal = gos[1].GetComponent<FollowRoomInfoNormal>();

            // Base id 2000 gives the three condition groups control ids 2001, 2002 and 2003, the
            // ids registered in InitUIEvent.
            condition.InitData(toggleData, RefreshCondition, 2000);
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
        }

        void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("FollowRoomDataRooms", RefreshRooms);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("FollowRoomDataRoomsPage", OnFollowRoomPageInfo);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("FollowRoomDataRooms", RefreshRooms);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("FollowRoomDataRoomsPage", OnFollowRoomPageInfo);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();

            // condition.Clear drops the toggle and mask bookkeeping and the callback, so a later
            // InitData can add the same ids again.
            condition.Clear();
        }

        void RefreshRooms(object arg)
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
            // The first element is the row's data index; the second is passed on untouched for the
            // list component to fill.
            int dataIndex = (int)tempParams[0];
            normal.UpdateItem(dataIndex, tempParams[1]);
        }

        void OnClickConditionToggle(int conId, object obj)
        {
            // The clicked control id picks which group may be cleared, and the received value is
            // looked up as a condition id. Afterwards the whole remaining selection is re-sent.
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
