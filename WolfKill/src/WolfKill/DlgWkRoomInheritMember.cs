/*
 * Lists room members so an heir can be appointed for a permanent room. OnShow subscribes to the
 * list and appoint-success events and requests heir info. When the list event fires, the list is
 * built after a 0.2 second delay in this order: current heir, members who can inherit, then
 * members who cannot. A recycling scroll list with control id 1100 asks OnItemChange to fill each
 * visible row through InheritMemberListItem. Search filters the current list by uid or name, and
 * cancel rebuilds the full list. OnHide unsubscribes and clears the shared response data.
 */
using Game.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// This is the Open parameter: the room whose members are listed and a flag that the dialog
    /// stores.
    /// </summary>
    public class EnterInheritMemberData
    {
        public bool IsShowTopInfoOnExit;
        public int RoomId;
    }

    /// <summary>
    /// Turns a row's widgets into a string-keyed dictionary (Make) and fills them from a Member
    /// (SetItem); the keys written by Make are the ones SetItem reads.
    /// </summary>
    public class InheritMemberListItem
    {
        /// <summary>
        /// Returns null when the row has no UIItem, and SetItem treats a null dictionary as a
        /// no-op.
        /// </summary>
        public static Dictionary<string, object> Make(Transform tr)
        {
            Dictionary<string, object> item = new Dictionary<string, object>();
            UIItem cui = tr.GetComponent<UIItem>();
            if (cui == null)
            {
                return null;
            }

            GameObject[] relatedGameObject = cui.relatedGameObject;
            // The head button's object carries its own UIItem, whose related objects hold the head
            // image and the role and state tags.
            var templateItem = relatedGameObject[0].GetComponent<UIItem>().relatedGameObject;
            //角色头像Image
            item["RoleHeadImage"] = templateItem[0].GetComponent<UIImage>();
            //楼主/管理/房客
            item["RoomManagerTagImage"] = templateItem[1].GetComponent<UIImage>();
            item["RoomManagerTagText"] = templateItem[2].GetComponent<UIText>();
            //游戏状态：忙碌中/空闲中/已离线
            item["GameStateTagImage"] = templateItem[3].GetComponent<UIImage>();
            item["GameStateTagText"] = templateItem[4].GetComponent<UIText>();
            //角色头像
            item["RoleHeadBtn"] = relatedGameObject[0].GetComponent<UIButton>();
            item["RoleName"] = relatedGameObject[1].GetComponent<UIText>();
            //性别
            item["GenderTagImage"] = relatedGameObject[2].GetComponent<UIImage>();
            //等级
            item["UITextLevel"] = relatedGameObject[3].GetComponent<UIText>();
            item["UITextTime"] = relatedGameObject[4].GetComponent<UIText>();
            //申请传承
            item["ApproveBtn"] = relatedGameObject[5].GetComponent<UIButton>();

            //当前传承
            item["CurrInheritText"] = relatedGameObject[6].GetComponent<UIText>();

            // This entry is stored as a GameObject, so it is read back with Tp<GameObject> rather
            // than as a component.
            item["CanNotInherit"] = relatedGameObject[7];

            return item;
        }

        /// <summary>
        /// The isHeirMember flag overrides isCanInherit: the current heir's row hides the apply
        /// button and the can't-inherit marker and shows the current-heir label.
        /// </summary>
        public static void SetItem(Dictionary<string, object> aItem, Member data,bool isCanInherit,bool isHeirMember)
        {
            if (aItem == null)
            {
                return;
            }
            
            HttpLoad.inst.LoadGif(data.avatar, Tp<UIImage>.Get(aItem["RoleHeadImage"]));
            // The uid is stored as the head button's value, and OnPlayerInfoClick converts its
            // payload back into that uid.
            Tp<UIButton>.Get(aItem["RoleHeadBtn"]).value = data.uid;
            if (isHeirMember)
            {
                //当前传承者
                Tp<UIButton>.Get(aItem["ApproveBtn"]).gameObject.SetActive(false);
                Tp<GameObject>.Get(aItem["CanNotInherit"]).SetActive(false);
                Tp<UIText>.Get(aItem["CurrInheritText"]).gameObject.SetActive(true);
            }
            else
            {
                // For any other member, the apply button and the can't-inherit marker are always
                // opposite, and the button carries the uid that OnAppointInheritMemberClick uses.
                Tp<UIButton>.Get(aItem["ApproveBtn"]).gameObject.SetActive(isCanInherit);
                Tp<UIButton>.Get(aItem["ApproveBtn"]).value = data.uid;
                Tp<UIText>.Get(aItem["CurrInheritText"]).gameObject.SetActive(false);
                Tp<GameObject>.Get(aItem["CanNotInherit"]).SetActive(!isCanInherit);
            }

            #region 游戏状态
            // A busy member shows no state tag, as on the room manager list, so a reused row drops
            // the offline or idle tag it showed.
            Tp<UIImage>.Get(aItem["GameStateTagImage"]).gameObject.SetActive(data.status != 2);
            Tp<UIText>.Get(aItem["GameStateTagText"]).gameObject.SetActive(data.status != 2);
            // Status 0 shows how long ago the member last logged in, and statuses 1 and 2 show the
            // join time taken from createTime.
            switch (data.status)
            {
                //离线
                case 0:
                    Tp<UIImage>.Get(aItem["GameStateTagImage"]).SetSprite("member_game_state_offline");
                    Tp<UIText>.Get(aItem["GameStateTagText"]).SetText("离线");
                    Tp<UIText>.Get(aItem["UITextTime"]).gameObject.SetActive(true);
                    // lastLogin is converted with the true flag of FromTimetag and then formatted
                    // as a relative time.
                    string dateTime = TimeUtil.FormatTimeAgo(TimeUtil.FromTimetag(data.lastLogin, true));
                    Tp<UIText>.Get(aItem["UITextTime"]).SetText(dateTime);
                    break;
                //空闲
                case 1:
                    Tp<UIImage>.Get(aItem["GameStateTagImage"]).SetSprite("member_game_state_no_gaming");
                    Tp<UIText>.Get(aItem["GameStateTagText"]).SetText("空闲");
                    Tp<UIText>.Get(aItem["UITextTime"]).gameObject.SetActive(true);
                    string textTime = $"{data.createTime}加入";
                    Tp<UIText>.Get(aItem["UITextTime"]).SetText(textTime);
                    break;
                //忙碌
                case 2:
                    Tp<UIText>.Get(aItem["UITextTime"]).gameObject.SetActive(true);
                    string textTime1 = $"{data.createTime}加入";
                    Tp<UIText>.Get(aItem["UITextTime"]).SetText(textTime1);
                    break;
            }
            #endregion
            Tp<UIText>.Get(aItem["RoleName"]).SetText(data.name);
            // Only sex value 2 changes the gender sprite.
            if (data.sex == 2)
            {
                Tp<UIImage>.Get(aItem["GenderTagImage"]).SetSprite("female");
            }


            Tp<UIText>.Get(aItem["UITextLevel"]).SetText(data.userRatingInfo.ratingName);
            // Role 0 shows the tag with the prefab's own sprite and text, role 1 replaces them
            // with the manager sprite, the manager text and a yellow color, and any other role
            // hides the tag.
            switch (data.roleType)
            {
                //楼主
                case 0:
                    Tp<UIImage>.Get(aItem["RoomManagerTagImage"]).gameObject.SetActive(true);
                    break;
                //管理员
                case 1:
                    Tp<UIImage>.Get(aItem["RoomManagerTagImage"]).gameObject.SetActive(true);
                    Tp<UIImage>.Get(aItem["RoomManagerTagImage"]).SetSprite("room_manager_tag");
                    Tp<UIText>.Get(aItem["RoomManagerTagText"]).SetText("房管");
                    Tp<UIText>.Get(aItem["RoomManagerTagText"]).color = new UnityEngine.Color32(251, 239, 100, 255);
                    break;
                default:
                    Tp<UIImage>.Get(aItem["RoomManagerTagImage"]).gameObject.SetActive(false);
                    break;
            }
        }
    }


    public class DlgWkRoomInheritMember : DlgBase
    {
        public override void Open(System.Action closeF, UnityEngine.Transform trs, object param)
        {
            if (param != null)
            {
                // The cast throws unless param is an EnterInheritMemberData; a null param keeps
                // the previous room id and flag.
                EnterInheritMemberData data = (EnterInheritMemberData)param;
                _roomId = data.RoomId;
                _isShowTopInfoOnExit = data.IsShowTopInfoOnExit;
            }
            
            
            base.LoadPrefab("DlgWkRoomInheritMember", closeF, trs);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void OnInit(UnityEngine.GameObject Go)
        {
            UnityEngine.GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
            
            _memberListPage = relatedGameObject[4];
            _childPopParent = relatedGameObject[5];
            
            SetEvent(10, 10, new System.Action<int, object>(OnGoBackClick));
            // Control id 1100 matches the controlID assigned to the scroll list in the fill
            // methods, so row and paging callbacks reach these handlers.
            SetEvent(180, 1100, new System.Action<int, object>(OnItemChange));
            // Both paging events re-request the complete heir info instead of loading a further
            // page.
            SetEvent(181, 1100, new System.Action<int, object>(OnPageUpdate));
            SetEvent(183, 1100, new System.Action<int, object>(OnPageUpdate));
            //成员列表界面
            SetEvent(61, 500, new System.Action<int, object>(OnInputFieldEndEdit));
            SetEvent(10, 550, new System.Action<int, object>(MemberListCancelSearch));
            SetEvent(10, 1200, new System.Action<int, object>(OnPlayerInfoClick));
            SetEvent(10, 1500, new System.Action<int, object>(OnAppointInheritMemberClick));
            //说明
            SetEvent(10, 1600, new System.Action<int, object>(OnShowInheritDescClick));

        }

        public override void OnShow()
        {
            base.OnShow();
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshInheritMemberList", RefreshInheritMemberList);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SetInheritPersonNotify", SetInheritPersonSuccess);

            // The subscriptions are registered before the request is sent, so the list event
            // raised by the response is handled.
            SendInheritInfoReq();
            
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshInheritMemberList", RefreshInheritMemberList);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SetInheritPersonNotify", SetInheritPersonSuccess);
            
            // The shared response is cleared on hide, so OnItemChange and FillOriginMemberData
            // depend on a new response arriving after the next show.
            DeluxeRoomMod.Inst.InheritMembersGetData = null;
            // After a search, _currentMembers refers to the filtered list, and that list is the
            // one emptied here.
            _currentMembers?.Clear();
        }

        private void RefreshInheritMemberList(object b = null)
        {
            UIManager.instance.StartCoroutine(FillMember());
        }
        
        private void SetInheritPersonSuccess(object b = null)
        {
            // The payload is the message text shown to the user, and the list is then re-requested
            // so the rows reflect the new heir.
            if (b == null) return;
            DlgWkMessage._ins.Open(null, null, b.ToString());
            DeluxeRoomMod.Inst.GetPermanentRoomHeirInfo(_roomId, true);
        }
        
        private void OnGoBackClick(int a, object b)
        {
            Close();
        }

        private void OnPageChange(int a, object b)
        {
            Debugger.Log("OnPageChange:" + b);
            if (b == null) return;
            // A first element of 0 means a pull-down refresh, which shows the loading indicator
            // and re-requests the list; other values do nothing.
            if ((int)(b as object[])[0] == 0)
            {
                _memberListPage
                    .GetComponent<UIItem>().relatedGameObject[0]
                    .GetComponent<UIUpdateableScrollingList>()
                    .UpdateLoadingState(true);    //下拉刷新，界面出现loading图标
                DeluxeRoomMod.Inst.GetPermanentRoomHeirInfo(_roomId, true);
                return;
            }
        }

        /// <summary>
        /// 任命成员为传承者
        /// </summary>
        private void OnAppointInheritMemberClick(int a, object b)
        {
            if (b == null) return;
            int uid = Convert.ToInt32(b);
            // Non-positive uids are ignored, so nothing is sent to the server for them.
            if (uid <= 0) return;
            DeluxeRoomMod.Inst.SetPermanentRoomHeir(uid, _roomId);
        }
        
        private void OnShowInheritDescClick(int a, object b)
        {
            // The description popup is placed under the child popup node and receives this room
            // id.
            DlgWkRoomInheritDesc._ins.Open(null, _childPopParent.transform, _roomId);
        }

        /// <summary>
        /// 填充界面数据
        /// </summary>
        private IEnumerator FillMember()
        {
            // The list is filled after a 0.2 second wait rather than in the same frame as the
            // event.
            yield return new WaitForSeconds(0.2f);
            FillMemberListPage();
        }
        
        /// <summary>
        /// 设置成员界面
        /// </summary>
        void FillMemberListPage()
        {
            GameObject[] memberList = _memberListPage.GetComponent<UIItem>().relatedGameObject;
            
            var scrollObj = memberList[0].GetComponent<UIUpdateableScrollingList>();
            // The id is set on every fill so that row and paging callbacks keep matching the
            // handlers bound in OnInit.
            scrollObj.controlID = 1100;
            
            //输入框
            _inputField = memberList[3].GetComponent<UIInputField>();
            // GetOrAddComponent reuses an existing EventTrigger, and every call appends another
            // PointerClick entry to it.
            AddInputNameClickEvent();
            
            //底部无结果提示
            memberList[4].SetActive(false);

            // This rebuilds _currentMembers from the shared response, replacing any earlier search
            // result.
            FillOriginMemberData();
            
            UnityEngine.Debug.Log($"FillMemberListPage:{_currentMembers.Count}");
            // The row count passed here is the number of members built by FillOriginMemberData.
            scrollObj.ResetContentInViewList(true, _currentMembers.Count, false, false, true);
        }

        private void AddInputNameClickEvent()
        {
            var entity = DlgExtention.GetOrAddComponent<EventTrigger>(_inputField.gameObject);
            

            UnityAction<BaseEventData> onClicked = new UnityAction<BaseEventData>(OnInputFieldClicked);
            EventTrigger.Entry entry = new EventTrigger.Entry() { eventID = EventTriggerType.PointerClick };
            entry.callback.AddListener(onClicked);
            entity.triggers.Add(entry);
        }
        
        private void OnInputFieldClicked(BaseEventData data)
        {
        }

        private void OnInputFieldEndEdit(int a, object b)
        {
            Debugger.Log("OnInputFieldEndEdit");
            string inputText = _inputField.text;
            // Ending an edit with an empty field leaves the current list as it is; only the cancel
            // button restores the full list.
            if (string.IsNullOrEmpty(inputText))
            {
                return;
            }

            // The match is a case-sensitive substring test on the decimal uid or the name; for
            // example, input 12 matches uid 3120 and the name a12. Because _currentMembers already
            // holds the last result, a second search narrows that result until cancel restores the
            // full list.
            List<Member> filteredMembers = _currentMembers.Where(item => item.uid.ToString().Contains(inputText) || item.name.Contains(inputText)).ToList();
            FillSearchMemberListPage(filteredMembers);
        }
        
        /// <summary>
        /// 搜索页 点击X清空搜索表
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void MemberListCancelSearch(int a, object b)
        {
            GameObject[] memberList = _memberListPage.GetComponent<UIItem>().relatedGameObject;
            var scrollObj = memberList[0].GetComponent<UIUpdateableScrollingList>();
            scrollObj.controlID = 1100;
            
            //搜索页的底部无结果显示也置为false
            memberList[4].SetActive(false);

            // The text is cleared first, so a later end-edit event with no input does not filter
            // again.
            _inputField.text = "";
            
            FillOriginMemberData();
            scrollObj.ResetContentInViewList(true, _currentMembers.Count, false, false, true);
        }
        
        /// <summary>
        /// 设置搜索的成员界面
        /// </summary>
        void FillSearchMemberListPage(List<Member> memberList)
        {
            GameObject[] memberListArray = _memberListPage.GetComponent<UIItem>().relatedGameObject;
            var scrollObj = memberListArray[0].GetComponent<UIUpdateableScrollingList>();
            scrollObj.controlID = 1100;
            
            // Later row fills and player-info lookups index into this filtered list.
            _currentMembers = memberList;
            
            //搜索页的底部无结果显示
            memberListArray[4].SetActive(true);
            
            scrollObj.ResetContentInViewList(true, memberList.Count, false, false, false);
        }
        
        
        /// <summary>
        /// 此方法可以根据索引更新列表数据，以显示不同的内容。
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void OnItemChange(int a, object b)
        {
            // The payload is an object array holding the row index and the row Transform.
            object[] for_obj = b as object[];
            //for_obj[0],被更新的索引
            int dataIndex = (int)for_obj[0];
            //for_obj[1],需要更新的对象
            Transform item = (Transform)for_obj[1];
            Member member = null;

            // Indices outside the list leave member null, and such rows are hidden below.
            if (_currentMembers != null && dataIndex >= 0 && dataIndex < _currentMembers.Count)
            {
                member = _currentMembers[dataIndex];
            }

            if (member != null)
            {
                Dictionary<string, object> aItem = InheritMemberListItem.Make(item);
                // A member is shown as able to inherit when its uid appears in canHeirMemberList;
                // the heir check matches heirMember's uid, and SetItem gives the heir check
                // priority.
                var canInheritIndex = DeluxeRoomMod.Inst.InheritMembersGetData.canHeirMemberList.FindIndex(o => o.uid == member.uid);
                bool isHeirMember = DeluxeRoomMod.Inst.InheritMembersGetData.heirMember != null && DeluxeRoomMod.Inst.InheritMembersGetData.heirMember.uid == member.uid;
                InheritMemberListItem.SetItem(aItem, member, canInheritIndex != -1, isHeirMember);
            }
            else
            {
                // 当该index下没有member数据时，隐藏掉member条目
                item.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 当加载更多时才会被调用
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void OnPageUpdate(int a, object b)
        {
            // Loading more re-requests the same full info with the true flag.
            DeluxeRoomMod.Inst.GetPermanentRoomHeirInfo(_roomId, true);
        }

        /// <summary>
        /// 发送请求
        /// </summary>
        void SendInheritInfoReq()
        {
            // The loading indicator is shown until the list is rebuilt.
            _memberListPage.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIUpdateableScrollingList>().UpdateLoadingState(true);
            DeluxeRoomMod.Inst.GetPermanentRoomHeirInfo(_roomId, true);
        }
        
        /// <summary>
        /// 填充初始的member数据
        /// </summary>
        private void FillOriginMemberData()
        {
            // For example, heir A, able-to-inherit members B and C, and unable member D give the
            // list A, B, C, D, so row 0 is always the heir when one exists.
            _currentMembers.Clear();
            if (DeluxeRoomMod.Inst.InheritMembersGetData.heirMember != null)
            {
                _currentMembers.Add(DeluxeRoomMod.Inst.InheritMembersGetData.heirMember);
            }
            _currentMembers.AddRange(DeluxeRoomMod.Inst.InheritMembersGetData.canHeirMemberList);
            _currentMembers.AddRange(DeluxeRoomMod.Inst.InheritMembersGetData.canNotHeirMemberList);
        }
        
        /// <summary>
        /// 打开玩家信息
        /// </summary>
        private void OnPlayerInfoClick(int a, object b)
        {
            if (b == null) return;
            int uid = Convert.ToInt32(b);
            if (uid <= 0) return;
            
            // Clicks are ignored while the list is empty.
            if (_currentMembers == null || _currentMembers.Count <= 0)
            {
                return;
            }

            Debugger.LogError($"OnPlayerInfoClick uid={uid}");
            string name = string.Empty;
            // The name is looked up in the current list, which may be a search result; when the
            // uid is not found, an empty nickname is passed.
            Member tempSearched = _currentMembers.Find(o => o.uid == uid);
            if (tempSearched != null)
            {
                name = tempSearched.name;
            }
            var per = new PersonalInfo();
            per.uid = uid;
            per.NickName = name;
            RoomMod.Inst.OpenPlayerInfo(per);
        }

        int _roomId;
        
        public static DlgWkRoomInheritMember _ins = new DlgWkRoomInheritMember();

        // 成员数据
        private List<Member> _currentMembers = new List<Member>();
        
        UIInputField _inputField;
        
        // 成员页列表
        GameObject _memberListPage;
        
        // 子弹框父节点
        GameObject _childPopParent;
        
        private bool _isShowTopInfoOnExit;
    }

}
