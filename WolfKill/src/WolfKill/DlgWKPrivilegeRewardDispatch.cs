/*
 * Runs a dialog that sends a room reward to one member. Open stores the room and clicked reward
 * sn, and OnShow requests dispatch data. That data arrives through the
 * "LuxuryRoomDispatchDataRefresh" event and fills the member list, the reward dropdown and the day
 * dropdown. Typing filters members by uid or name, and clicking a member item broadcasts
 * "SearchRoomMemberSelect", which writes that uid into the search field. Confirm parses the uid
 * from the field, takes the reward by dropdown index and the day count from a fixed table, and
 * passes them to SendAward.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.CodeDom;
using System.Collections.Generic;

namespace WolfKill
{
    /// <summary>
    /// Carried in Open's param; clickAwardSn picks the reward the reward dropdown starts on, by
    /// matching an item's sn.
    /// </summary>
    public class DlgWKPrivilegeRewardDispatchOpenParam
    {
        public int roomId;
        public int roleType;
        public int clickAwardSn;
    }

    /// <summary>
    /// Payload of the dispatch data refresh event; membersData feeds the member list, and
    /// itemDataList feeds the reward dropdown, whose option index is the index into this list.
    /// </summary>
    public class DlgWKPrivilegeRewardDispatchParam
    {
        public PermanentMembersGetData membersData;
        public List<LuxuryRoomSaijiWarehouseItemData> itemDataList;
    }
    
    public partial class DlgWKPrivilegeRewardDispatch : DlgBase
    {
        /// <summary>
        /// Shared instance; Open resets only the room, role and sn fields, so fields such as
        /// _selectedUid and _searchText keep their values between opens.
        /// </summary>
        public static readonly DlgWKPrivilegeRewardDispatch _ins = new DlgWKPrivilegeRewardDispatch();
        
        private const string UIName = "DlgWKPrivilegeRewardDispatch";
        
        UIInputField inputSearch;
        GameObject objParent;
        GameObject objItem;
        GameObject objEmpty;
        GameObject objMemberListInfo;
        private readonly List<SearchRoomMemberInfoItem> _objList = new List<SearchRoomMemberInfoItem>();
        private string _searchText;
        private int _roomId;
        private int _roleType;
        private int _openAwardSn;
        
        /// <summary>
        /// Uid of the checked member; set to the first member whenever the list is rebuilt and to
        /// the clicked member on selection, and Confirm sends nothing while it is 0.
        /// </summary>
        private int _selectedUid;
        /// <summary>
        /// _days and _daysStrs are parallel, with _daysStrs[i] labelling _days[i]. _days must stay
        /// ascending, because InitDayInfo keeps only a prefix of it and Confirm maps the day
        /// dropdown index straight back into _days.
        /// </summary>
        private List<int> _days = new List<int>();
        private List<string> _daysStrs = new List<string>();
        /// <summary>
        /// Members currently listed: either all members in sorter order or the search hits in match
        /// order.
        /// </summary>
        private List<Member> _showMemberList = new List<Member>();
        
        public Dropdown dropdownReward;
        public Dropdown dropdownDay;
        
        /// <summary>
        /// Set only by the refresh event; every method that reads membersData or itemDataList
        /// depends on it having arrived.
        /// </summary>
        private DlgWKPrivilegeRewardDispatchParam _param;
        /// <summary>
        /// Param must be a DlgWKPrivilegeRewardDispatchOpenParam; its fields are stored before
        /// LoadPrefab so OnShow requests data for the right room.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            var openParam = param as DlgWKPrivilegeRewardDispatchOpenParam;
            _roomId = openParam.roomId;
            _roleType = openParam.roleType;
            _openAwardSn = openParam.clickAwardSn;
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            
            InitUIEvent();
            InitUIObjs();
            // The shown position is captured once, before any hide or show. SetMemberListActive
            // relies on it, and a hidden list must not be taken as shown on the next show.
            _memberListNodeOriPos = objMemberListInfo.transform.rectTransform().localPosition;
        }

        void InitUIObjs()
        {
            // relatedGameObject is indexed by position, so the order of objects in the prefab
            // decides which object each field gets.
            GameObject[] gos = ((UIMod)m_Dlg).relatedGameObject;
            inputSearch = gos[0].GetComponent<UIInputField>();
            // Id 400 ties this field to the ValueChanged, Select and EndDrag handlers that
            // InitUIEvent registers for 400.
            inputSearch.controlID = 400;
            inputSearch.enableValueChangeEvent = true;
            objParent = gos[1];
            objItem = gos[2];
            objEmpty = gos[3];
            objMemberListInfo = gos[4];
            dropdownReward = gos[5].GetComponent<Dropdown>();
            dropdownDay = gos[6].GetComponent<Dropdown>();
            // Cleared first so a second init does not append the day values twice.
            _days.Clear();
            _days.Add(1);
            _days.Add(2);
            _days.Add(3);
            _days.Add(5);
            _days.Add(7);
            _daysStrs.Clear();
            _daysStrs.Add(WkStrHelper.GetSafeStr(10192020));
            _daysStrs.Add(WkStrHelper.GetSafeStr(10192021));
            _daysStrs.Add(WkStrHelper.GetSafeStr(10192022));
            _daysStrs.Add(WkStrHelper.GetSafeStr(10192023));
            _daysStrs.Add(WkStrHelper.GetSafeStr(10192024));
            _memberInitSorter = new LuxuryRoomMemberSorter();
        }

        void InitUIEvent()
        {
            // Control id -1 closes the dialog, 401 closes only the member list, 101 confirms and
            // 102 cancels.
            SetEvent((int)EventTriggerType.PointerClick, -1, OnClickBtnClose);
            SetEvent((int)EventTriggerType.ValueChanged, 400, OnInputSearchValueChanged);
            SetEvent((int)EventTriggerType.Select, 400, OnInputFieldClick);
            SetEvent((int)EventTriggerType.EndDrag, 400, OnInputFieldEndClick);
            SetEvent((int)EventTriggerType.PointerClick, 401, OnClickBtnCloseMemberList);
            SetEvent((int)EventTriggerType.PointerClick, 101, OnClickBtnConfirm);
            SetEvent((int)EventTriggerType.PointerClick, 102, OnClickBtnCancel);
        }
        
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            // The reply comes later through the LuxuryRoomDispatchDataRefresh listener added just
            // above, so that listener must be registered before this request.
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.GetAwardDispatchUIData(_roomId);
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SearchRoomMemberSelect", OnSearchRoomMemberSelect);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LuxuryRoomDispatchDataRefresh", OnLuxuryRoomDispatchDataRefresh);
            // Added here and removed in OnHide, so each show holds exactly one listener.
            dropdownReward.onValueChanged.AddListener(OnDropDownRewardValueChange);
        }

        public override void OnHide(int Code)
        {
            // The close event goes out before base.OnHide and before the listeners are removed.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LuxuryRoomDispatchUiClose");
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SearchRoomMemberSelect", OnSearchRoomMemberSelect);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LuxuryRoomDispatchDataRefresh", OnLuxuryRoomDispatchDataRefresh);
            dropdownReward.onValueChanged.RemoveListener(OnDropDownRewardValueChange);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Drops the references only; the item objects are not destroyed here.
            _objList.Clear();
        }

        public override void Clear()
        {
            base.Clear();
        }

        void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }
        
        void OnClickBtnCloseMemberList(int conId, object obj)
        {
            SetMemberListActive(false);
        }

        private void OnClickBtnConfirm(int conId, object obj)
        {
            int targetUid = 0;
            // Two checks must pass: a member has been selected, and the field text parses to a
            // nonzero int. Non-numeric text leaves inputIntUid at 0, so nothing is sent.
            if (_selectedUid == 0)
            {
                return;
            }

            int inputIntUid = 0;
            string inputUid = inputSearch.text;
            if (!string.IsNullOrEmpty(inputUid))
            {
                int.TryParse(inputUid, out inputIntUid);
            }

            if (inputIntUid == 0)
            {
                return;
            }
            
            // The uid sent is the one in the text field, not _selectedUid; a member click writes
            // its uid into the field, so the two agree unless the user edits the text afterwards.
            targetUid = inputIntUid;
            
            var rewardIndex = dropdownReward.value;
            var datas = _param.itemDataList;
            
            int awardId = 0;
            string awardType = String.Empty;
            // A reward index past the list, as with the blank option of an empty list, sends
            // awardId 0 and an empty awardType.
            if (datas.Count > rewardIndex)
            {
                var itemData = datas[rewardIndex];
                awardId = itemData.awardId;
                awardType = itemData.awardType;
            }
            // This works because InitDayInfo lists a prefix of _days: with item num 4 the options
            // are the first three, and index 2 maps to _days[2] = 3 days.
            int dayId = dropdownDay.value;
            int day = 0;
            if (_days.Count > dayId)
            {
                day = _days[dayId];
            }
            string debug = string.Format("Luxury dispatch reward,roomId:{0},targetUid:{1},", _roomId, targetUid) +
                           string.Format("rewardIndex:{0},awardId:{1},awardType:{2},dayIndex:{3},day:{4}", rewardIndex, awardId, awardType, dayId, day);

            // Logs the full request at error level before sending.
            Debugger.LogError(debug);
            IxsaRa.Singleton<LuxuryRoomMod>.Inst.SendAward(_roomId, targetUid, awardId, awardType, day);
        }

        void OnClickBtnCancel(int conId, object obj)
        {
            Close();
        }

        void OnLuxuryRoomDispatchDataRefresh(object arg)
        {
            // A payload of any other type leaves _param null.
            _param = arg as DlgWKPrivilegeRewardDispatchParam;
            InitInfo();
        }

        void MakeInitMemberList()
        {
            // Members are copied, so sorting leaves membersData.members in its received order.
            _showMemberList.Clear();

            foreach (Member mem in _param.membersData.members)
            {
                _showMemberList.Add(mem);
            }
            
            _showMemberList.Sort(_memberInitSorter);
        }
        
        private void InitInfo()
        {
            MakeInitMemberList();
            // Order matters here: the reward dropdown value is set before InitDayInfo reads it.
            InitMemberInfo(_showMemberList);
            InitRewardsInfo();
            InitDayInfo();
        }

        private void InitMemberInfo(List<Member> memberList)
        {
            InitSearchUI(memberList);
            // Hides the list even when InitSearchUI has just shown it, so it first appears when
            // the search field is selected.
            SetMemberListActive(false);
        }

        void OnDropDownRewardValueChange(int index)
        {
            // Day options depend on the chosen reward's num, so they are rebuilt on every reward
            // change.
            InitDayInfo();
        }
        
        private void InitRewardsInfo()
        {
            var defaultIndex = 0;
            var datas = _param.itemDataList;
            List<String> names = new List<string>();
            if (datas.Count > 0)
            {
                for (int i = 0; i < datas.Count; i++)
                {
                    // There is no break, so if several items share the sn the last one wins; with
                    // no match the first reward stays selected.
                    if (_openAwardSn == datas[i].sn)
                    {
                        defaultIndex = i;
                    }
                    names.Add(datas[i].awardSimpleName);
                }
            }
            else
            {
                // A single blank option keeps the dropdown non-empty when there is nothing to
                // dispatch.
                names.Add("");
            }
            var options = new List<Dropdown.OptionData>();
            for (int i = 0; i < names.Count; i++)
            {
                options.Add(new Dropdown.OptionData(names[i]));
            }
            if (options.Count > 0)
            {
                dropdownReward.options = options;
                // Setting value fires onValueChanged when it differs from the current value, which
                // rebuilds the day list; InitInfo rebuilds it again afterwards anyway.
                dropdownReward.value = defaultIndex;
            }
        }

        private void InitDayInfo()
        {
            var days = new List<String>();
            var index = dropdownReward.value;
            var datas = _param.itemDataList;
            int itemNum;
            // The index is past the data only when the reward list is empty and its blank option
            // is selected.
            if (index >= datas.Count)
            {
                days.Add("");
            }
            else
            {
                var itemData = datas[index];
                itemNum = itemData.num;
                for (int i = 0; i < _days.Count; i++)
                {
                    // A day option is offered only if the item's num covers it; for example, num 3
                    // offers 1, 2 and 3 days and drops 5 and 7.
                    if (_days[i] <= itemNum)
                    {
                        days.Add(_daysStrs[i]);
                    }
                }
            }
            var options = new List<Dropdown.OptionData>();
            for (int i = 0; i < days.Count; i++)
            {
                options.Add(new Dropdown.OptionData(days[i]));
            }
            // With num below 1 no day fits, options stays empty and the dropdown keeps its earlier
            // options.
            if (options.Count > 0)
            {
                dropdownDay.options = options;
                // Resets to the shortest duration.
                dropdownDay.value = 0;
            }
        }
        //inputChange
        public void OnInputSearchValueChanged(int a, System.Object b)
        {
            string text = inputSearch.text;
            
            // Unchanged text is ignored, so a repeated notify does not rebuild the items.
            if (_searchText == text)
            {
                return;
            }

            _searchText = text;
            
            // The empty marker and the hidden list are provisional; InitSearchUI sets both again
            // from the search result.
            objEmpty.SetActive(true);
            SetMemberListActive(false);
            
            SearchMember(text);
        }

        /// <summary>
        /// Pairs a matching member with the position of its match, which serves as the sort key.
        /// </summary>
        class SearchMemberSortItem
        {
            public Member member;
            public int findIndex;
        }
        
        private void SearchMember(string info)
        {
            _showMemberList.Clear();

            List<Member> memberList = _param.membersData.members;
            List<SearchMemberSortItem> items = new List<SearchMemberSortItem>();
            
            foreach (Member mem in memberList)
            {
                bool b1 = false;
                bool b2 = false;
                int index1 = -1;
                int index2 = -1;
                // An empty search text matches every member at position 0, because IndexOf with an
                // empty string returns 0.
                index1 = mem.uid.ToString().IndexOf(info, StringComparison.OrdinalIgnoreCase);
                if (index1 >= 0)
                {
                    b1 = true;
                }
                index2 = mem.name.IndexOf(info, StringComparison.OrdinalIgnoreCase);
                if (index2 >= 0)
                {
                    b2 = true;
                }

                // The name position replaces the uid position when the uid did not match or the
                // name position is lower. For example, searching "ab" against name "Xab" with no
                // uid match gives index1 -1 and index2 1, so firstIndex is 1.
                int firstIndex = - 1;
                if (firstIndex < 0 || index1 < firstIndex)
                {
                    firstIndex = index1;
                }
                if (firstIndex < 0 || index2 < firstIndex)
                {
                    firstIndex = index2;
                }

                if (firstIndex < 0)
                {
                    // A negative position becomes 99999, so that entry sorts after every real
                    // match position.
                    firstIndex = 99999;
                }

                // Members matching neither uid nor name are left out.
                if (b1 || b2)
                {
                    SearchMemberSortItem item = new SearchMemberSortItem()
                    {
                        member = mem,
                        findIndex = firstIndex
                    };
                    items.Add(item);
                }
            }
            // 排序
            items.Sort(delegate(SearchMemberSortItem a, SearchMemberSortItem b)
            {
                // Sorted ascending by match position, so hits nearer the start of the uid or name
                // come first; List.Sort is not stable, so ties may change order.
                return a.findIndex.CompareTo(b.findIndex);
            });
            foreach (SearchMemberSortItem item in items) 
            {
                _showMemberList.Add(item.member);
            }
            items.Clear();
            
            InitSearchUI(_showMemberList);
        }
        
        void OnInputFieldClick(int a, System.Object b)
        {
            // Selecting the search field shows the list.
            SetMemberListActive(true);
        }

        void OnInputFieldEndClick(int a, System.Object b)
        {
        }

        void OnSearchRoomMemberSelect(object arg)
        {
            // SearchRoomMemberInfoItem sends this with the clicked uid as element 0.
            int [] iarg = arg as int[];
            if (iarg == null)
            {
                return;
            }
            _selectedUid = iarg[0];
            
            // Writes the uid into the search field, which Confirm later parses as the target.
            inputSearch.SetTextWithoutNotify(_selectedUid.ToString());
            SetMemberListActive(false);
        }

        public void InitSearchUI(List<Member> memberList)
        {
            // Rebuilds from scratch: old item objects are destroyed, and one item per member is
            // instantiated from the objItem template under objParent.
            bool isEmpty = memberList.Count <= 0;
            objEmpty.SetActive(isEmpty);
            SetMemberListActive(!isEmpty);
            
            foreach (var cmpt in _objList)
            {
                UnityEngine.Object.Destroy(cmpt.gameObject);
            }
            _objList.Clear();
            for (int i = 0; i < memberList.Count; i++)
            {
                Member member = memberList[i];
                bool check = i == 0;
                // The first member becomes the selection and is shown checked; an empty list
                // leaves _selectedUid as it was.
                if (check)
                {
                    _selectedUid = member.uid;
                }
                GameObject memInfoObj = UnityEngine.Object.Instantiate(objItem, objParent.transform);
                // Activating a copy runs its OnEnable when its parents are active, which
                // subscribes it to selection events.
                memInfoObj.SetActive(true);
                SearchRoomMemberInfoItem memberInfoCmpt = memInfoObj.GetComponent<SearchRoomMemberInfoItem>();
                memberInfoCmpt.Init(member, check);
                _objList.Add(memberInfoCmpt);
            }
        }

        /// <summary>
        /// Shown local position of the member list node, saved in OnInit.
        /// </summary>
        private Vector2 _memberListNodeOriPos;
        private LuxuryRoomMemberSorter _memberInitSorter;
        
        void SetMemberListActive(bool isActive)
        {
            if (isActive)
            {
                objMemberListInfo.transform.rectTransform().localPosition = _memberListNodeOriPos;
            }
            else
            {
                // Hiding moves the node 10000 units up instead of deactivating it, and showing
                // restores the saved position, so the node stays active either way.
                objMemberListInfo.transform.rectTransform().localPosition = new Vector2(_memberListNodeOriPos.x, _memberListNodeOriPos.y + 10000);
            }
        }
    }
}
