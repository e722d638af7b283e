/*
 * Shows the member side of the deluxe room ranking as two tabs: member power and contribution.
 * Selecting a tab hides the empty placeholder, shows a loading indicator and sends a request to
 * DeluxeRoomMod. Two event handlers stay subscribed while the dialog is shown and store whichever
 * response arrives in its own list and self-row field. Drawing is handed to
 * DeluxeRoomRankItemController, which uses the components stored in m_Cmp. Avatar clicks map a
 * button index back to a list entry or to the player's own entry and open that player's info.
 */
using IxsaRa;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWKDeluxeRankSubMember : DlgBase
    {
        /// <summary>
        /// One shared instance. Field values such as curContributeIdx carry over between openings.
        /// </summary>
        public static DlgWKDeluxeRankSubMember _ins = new DlgWKDeluxeRankSubMember();

        private const string UIName = "DlgWKDeluxeRankSubMember";

        private UIButton contribute_btnChange;
        private UIText contribute_txtChange;

        /// <summary>
        /// The labels read "power list" and "contribution list". Index 0 requests power data and
        /// index 1 requests contribution data.
        /// </summary>
        private List<string> toggleDatas = new List<string>() { "战力榜", "贡献榜" };
        private List<TogglePageItem> toggleList = new List<TogglePageItem>();

        private int selectSubIndex = 0;

        private int curRoomId;

        //房间贡献榜
        private RoomItemRank selfContributeData;
        private List<RoomItemRank> contributeList = new List<RoomItemRank>();
        /// <summary>
        /// 0 and 1 are the two contribution scopes. This value survives Clear but is reset in
        /// OnDestroy.
        /// </summary>
        private int curContributeIdx = 0;

        private DeluxeRankMemberPower selfPowerData;
        private List<DeluxeRankMemberPower> powerList = new List<DeluxeRankMemberPower>();

        public override void Open(Action closeF, Transform trs, object obj)
        {
            // The argument must be a boxed int room id.
            curRoomId = (int)obj;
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
            var objArr = m_Dlg.relatedGameObject;
            for (int i = 0; i < toggleDatas.Count; i++)
            {
                // The slots alternate toggle and panel: 0 and 1 are the power toggle and panel, 2
                // and 3 are the contribution toggle and panel, and 4 is the empty placeholder used
                // below.
                var item = new TogglePageItem(objArr[2 * i], objArr[2 * i + 1].transform);
                item.SetData(new TogglePageData(i, toggleDatas[i]), i);
                toggleList.Add(item);
            }

            var memberPowerItem = objArr[1].GetComponent<UIItem>();
            // The keys start with "MemberPower", the same prefix later passed to RefreshRankList
            // for power data.
            m_Cmp["MemberPowerContent"] = memberPowerItem.relatedGameObject[0].GetComponent<UIWrapContent>();
            m_Cmp["MemberPowerSelfItem"] = DeluxeRoomMemberPowerItem.Make(memberPowerItem.relatedGameObject[1].transform);
            m_Cmp["MemberPowerSelfGo"] = memberPowerItem.relatedGameObject[1];
            // The player's own row starts hidden until ranking data arrives.
            memberPowerItem.relatedGameObject[1].SetActive(false);

            var contributeItem = objArr[3].GetComponent<UIItem>();
            // The keys start with "Contribute", the prefix passed to RefreshRankList for
            // contribution data.
            m_Cmp["ContributeContent"] = contributeItem.relatedGameObject[0].GetComponent<UIWrapContent>();
            m_Cmp["ContributeSelfItem"] = DeluxeRoomContributeItem.Make(contributeItem.relatedGameObject[1].transform);
            m_Cmp["ContributeSelfGo"] = contributeItem.relatedGameObject[1];
            contributeItem.relatedGameObject[1].SetActive(false);
            contribute_btnChange = contributeItem.relatedGameObject[2].GetComponent<UIButton>();
            contribute_txtChange = contributeItem.relatedGameObject[3].GetComponent<UIText>();

            m_Cmp["Empty"] = objArr[4];
        }

        private void InitUIEvent()
        {
            SetEvent((int)WindowMessage.UIControl, (int)WidgetID.CloseBtn, OnClickBtnClose);
            SetEvent((int)WindowMessage.UITagGroup, (int)WidgetID.ToggleRank, OnClickToggle);

            SetEvent((int)WindowMessage.UIControl, (int)WidgetID.Change, OnClickContributeChange);
            SetEvent((int)WindowMessage.UIControl, (int)WidgetID.ContributePlayerHeadItem, OnContributePlayerHeadItemClick);
            // ListUpdateItem messages from each wrap list are routed to the matching item-update
            // handler, so each list fills its rows from its own data.
            SetEvent((int)WindowMessage.ListUpdateItem, (int)WidgetID.ContributeList, OnRoomContributeItemUpdate);

            SetEvent((int)WindowMessage.UIControl, (int)WidgetID.PowerPlayerHeadItem, OnPowerPlayerHeadItemClick);
            SetEvent((int)WindowMessage.ListUpdateItem, (int)WidgetID.PowerList, OnMemberPowerItemUpdate);
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();

            // Every show sends a fresh request for the remembered tab. After Clear, that is tab 0.
            SelectSubPanel(selectSubIndex);
        }

        #region 操作

        private void InitEventListener()
        {
            // Both responses are listened for no matter which tab is selected, and each handler
            // only updates its own list.
            LE_Event_Mgr.Get().AddEvent("RefreshDeluxeRoomRank", RefreshRoomContributeFunc);
            LE_Event_Mgr.Get().AddEvent("RefreshDeluxeMemberPowerList", RefreshMemberPowerFunc);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);

            DelEventListener();
        }
        private void DelEventListener()
        {
            LE_Event_Mgr.Get().DelEvent("RefreshDeluxeRoomRank", RefreshRoomContributeFunc);
            LE_Event_Mgr.Get().DelEvent("RefreshDeluxeMemberPowerList", RefreshMemberPowerFunc);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            selectSubIndex = 0;
            curContributeIdx = 0;
            toggleList.Clear();
        }

        public override void Clear()
        {
            base.Clear();
            selectSubIndex = 0;
        }

        #endregion

        #region 基本界面
        /// <summary>
        /// 选择子界面
        /// </summary>
        /// <param name="index"></param>
        private void SelectSubPanel(int index)
        {
            selectSubIndex = index;
            for (int i = 0; i < toggleList.Count; i++)
            {
                toggleList[i].Selected(i == selectSubIndex);
            }

            // The placeholder is hidden before each request, so a tab switch does not leave the
            // previous tab's empty state visible.
            Tp<GameObject>.Get(m_Cmp["Empty"]).SetActive(false);
            // Shows the loading indicator with a five-second limit while the request for the
            // chosen tab is sent.
            CommonUIUtils.ShowLoading(5f, (int)ELangMsg.LangMsg_请求);
            switch (selectSubIndex)
            {
                case 0:
                    GetMemberPowerList();
                    break;
                case 1:
                    GetContributList();
                    break;
                default:
                    break;
            }
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        private void OnClickToggle(int conId, object obj)
        {
            var index = Convert.ToInt32(obj);
            SelectSubPanel(index);
        }
        #endregion

        #region 成员战力榜
        private void GetMemberPowerList()
        {
            Singleton<DeluxeRoomMod>.Inst.GetDeluxeRoomMemberPowerList(curRoomId);
        }

        private void RefreshMemberPowerFunc(object obj)
        {
            if (obj == null)
                return;
            DeluxeRankMemberPowerData powerData = (DeluxeRankMemberPowerData)obj;
            // Keeps the player's own entry so a head click with a negative index can open it.
            selfPowerData = powerData.myRank;
            powerList = powerData.ranks;
            DeluxeRoomRankItemController.RefreshRankList(m_Cmp, powerList, "MemberPower", powerData.myRank, DeluxeRoomMemberPowerItem.SetItem);
        }

        private void OnMemberPowerItemUpdate(int idx, object trans)
        {
            DeluxeRoomRankItemController.ProcessItemUpdate(idx, trans, m_Cmp, "memberPowerList", DeluxeRoomMemberPowerItem.Make, DeluxeRoomMemberPowerItem.SetItem, powerList);
        }
        public void OnPowerPlayerHeadItemClick(int a, object index)
        {
            var i = Convert.ToInt32(index);
            // A negative index selects the stored own-row entry, and any other value indexes
            // powerList.
            var powerData = i < 0 ? selfPowerData : powerList[i];
            var info = new PersonalInfo();
            info.uid = powerData.userId;
            info.NickName = powerData.name;
            Singleton<RoomMod>.Inst.OpenPlayerInfo(info);
        }

        #endregion

        #region 房间贡献
        private void GetContributList()
        {
            // Repeats the last chosen contribution scope, so reopening the tab keeps the user's
            // earlier choice.
            OnClickContributeChange((int)WidgetID.Change, curContributeIdx);
        }

        private void OnClickContributeChange(int a, object b)
        {
            var idx = Convert.ToInt32(b);
            curContributeIdx = idx;
            // The button is given the other index, so each click flips the scope. For example, idx
            // 0 sends a request with true, sets the button to 1 and shows "全部" ("all"). Clicking
            // then passes 1, which sends false, sets the button to 0 and shows "本赛季" ("this
            // season").
            contribute_btnChange.value = idx == 0 ? 1 : 0;
            contribute_txtChange.text = idx == 0 ? "全部" : "本赛季";
            // Index 0 requests with true and index 1 requests with false.
            Singleton<DeluxeRoomMod>.Inst.GetDeluxeRoomRankList(curRoomId, curContributeIdx == 0);
        }

        private void RefreshRoomContributeFunc(object obj)
        {
            // A null response is ignored, and the contribution rows already shown stay as they
            // were.
            if (obj == null)
                return;
            DeluxeRoomRankResponse powerData = (DeluxeRoomRankResponse)obj;
            // Keeps the player's own contribution entry for head clicks with a negative index.
            selfContributeData = powerData.selfRank;
            contributeList = powerData.rankList;
            DeluxeRoomRankItemController.RefreshRankList(m_Cmp, contributeList, "Contribute", powerData.selfRank, DeluxeRoomContributeItem.SetItem);
        }

        private void OnRoomContributeItemUpdate(int idx, object trans)
        {
            DeluxeRoomRankItemController.ProcessItemUpdate(idx, trans, m_Cmp, "contributeList", DeluxeRoomContributeItem.Make, DeluxeRoomContributeItem.SetItem, contributeList);
        }

        public void OnContributePlayerHeadItemClick(int a, object index)
        {
            var i = Convert.ToInt32(index);
            // A negative index opens the player's own contribution entry, and any other value
            // indexes contributeList. The nickname comes from userName, not name.
            var powerData = i < 0 ? selfContributeData : contributeList[i];
            var info = new PersonalInfo();
            info.uid = powerData.userId;
            info.NickName = powerData.userName;
            Singleton<RoomMod>.Inst.OpenPlayerInfo(info);
        }
        #endregion
    }
}
