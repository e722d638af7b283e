/*
 * Shows the room's achievements as rows sharing one toggle group and lets the user pick one as the
 * room's displayed honor. Open takes an int array holding the room id and a permission value.
 * OnShow subscribes to two events and rebuilds the list after a short coroutine delay, and it
 * records the selected toggle value as the baseline. Back compares the current selection with that
 * baseline and offers to save when they differ. Saving sends the choice through DeluxeRoomMod, the
 * set notify re-requests base room info, and the refresh event shows a toast and closes the
 * dialog.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkRoomHonor : DlgBase
    {
        public override void Open(System.Action closeF, UnityEngine.Transform trs, object param)
        {
            if (param != null)
            {
                // The cast throws unless param is an int array with at least two elements, index 0
                // being the room id and index 1 the permission; a null param keeps the values from
                // the previous open of the shared instance.
                int[] data = (int[])param;
                _roomId = data[0];
                _permission = data[1];
            }
            base.LoadPrefab("DlgWkRoomHonor", closeF, trs);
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
          
            // These indices follow the order of the prefab's related objects, so reordering them
            // in the prefab breaks these lookups.
            _toggleGroup = relatedGameObject[1].GetComponent<UnityEngine.UI.ToggleGroup>();

            emptyObject = relatedGameObject[2];

            wrapContent = relatedGameObject[3].GetComponent<UIWrapContent>();

            renderGameObject = relatedGameObject[4];
            

            SetEvent(10, 10, new System.Action<int, object>(OnGoBackClick));
            SetEvent(22, 2000, new System.Action<int, object>(OnHomeShowClick));
           
        }

        public override void OnShow()
        {
            base.OnShow();
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SetRoomAchievementNotify", OnSetRoomAchievement);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshBaseRoomInfo", OnRefreshBaseRoomInfo);
            // The list is rebuilt on every show, so edits made elsewhere while the dialog was
            // hidden appear here.
            RefreshHonorList();
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SetRoomAchievementNotify", OnSetRoomAchievement);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshBaseRoomInfo", OnRefreshBaseRoomInfo);
            // Emptying the list on hide means a later show always fills it from fresh base info.
            _achievements.Clear();
        }

        private void RefreshHonorList(object b = null)
        {
            // FillHonor waits 0.2 seconds before building the rows, and the coroutine runs on the
            // UIManager instance.
            UIManager.instance.StartCoroutine(FillHonor());
        }

        private void OnGoBackClick(int a, object b)
        {
            // IsModify compares the active toggle's value with the value captured when the list
            // was last filled.
            if (IsModify())
            {
                //弹窗
                CommonUIUtils.ShowDialogCommon(WkStrHelper.GetSafeStr(10190034),//放弃保存
                    10180002,//放弃
                    10180001, //保存
                    ConfirmModify,
                    Close);

            }
            else
            {
                    Close();

            }
        }

        private void ConfirmModify()
        {
            // When no toggle is on, GetSelectedToggle returns 0, and that 0 is sent as the
            // achievement.
            int selectAchievement = GetSelectedToggle();

            // The dialog stays open here and closes only after the follow-up refresh event
            // arrives.
            DeluxeRoomMod.Inst.SetRoomAchievementRoom(_roomId, selectAchievement);
        }

        private System.Collections.IEnumerator FillHonor()
        {
            yield return new WaitForSeconds(0.2f);
            FillHonorListPage();
        }

        void FillHonorListPage()
        {
            FillData();
            emptyObject.SetActive(_achievements.Count == 0);
            UnityEngine.Debug.Log($"FillHonorListPage:{_achievements.Count}");
            var grid = wrapContent.gameObject.transform;
            // Object.Destroy takes effect at the end of the frame, so destroying children while
            // iterating the transform does not skip any of them.
            foreach (Transform item in grid.transform)
            {
                Object.Destroy(item.gameObject);
            }
            for (int i = 0; i < _achievements.Count; i++)
            {
                GameObject templateItem = Object.Instantiate(renderGameObject, grid.transform);
                templateItem.SetActive(true);               
                // Every row is bound to the same toggle group, so at most one row's toggle can be
                // on at a time.
                HonorListItem.SetItem(HonorListItem.Make(templateItem.transform), _achievements[i],_toggleGroup, _permission);
            }

            // This value becomes the baseline for IsModify; if it is captured before the rows set
            // their toggles, the baseline is 0.
            _achievementSelectId = GetSelectedToggle();
            
        }

        private void OnHomeShowClick(int a, object b)
        {
            
            // The handler only converts the payload to an int and logs it.
            int number = System.Convert.ToInt32(b);
            Debugger.LogError("OnHomeShowClick " + number.ToString());
        }

        void FillData()
        {
            _achievements.Clear();
            // The data is copied from DeluxeRoomMod.Inst.BaseInfo, so the list shows whatever base
            // info was last loaded.
            _achievements.AddRange(DeluxeRoomMod.Inst.BaseInfo.achievements);
        }

        bool IsModify()
        {
            return GetSelectedToggle() != _achievementSelectId;
        }

        int GetSelectedToggle()
        {

        
            // FirstOrDefault yields null when no toggle is on, and null fails the UIToggle
            // pattern, so the method falls through to return 0.
            UnityEngine.UI.Toggle activeToggle = _toggleGroup.ActiveToggles().FirstOrDefault();
            if (activeToggle is UIToggle uiToggle)
            {
                UnityEngine.Debug.Log("Selected Toggle: " + uiToggle.name);

                // The int value stored on the toggle is what gets compared and saved, for example
                // 3 when the third achievement's row carries value 3.
                return uiToggle.value;
            }
            else
            {
                UnityEngine.Debug.Log("No Toggle selected.");
            }

            return 0;

        }
        void OnSetRoomAchievement(object b = null)
        {
            // This re-requests base room info; the dialog closes when UI_RefreshBaseRoomInfo is
            // raised and handled by OnRefreshBaseRoomInfo.
            RoomMod.Inst.GetBaseInfo(false);
        }
        void OnRefreshBaseRoomInfo(object b = null)
        {
            CommonUIUtils.ShowToast("修改成功");
            Close();
        }

        /// <summary>
        /// A single shared instance is used, so the fields keep their values between opens.
        /// </summary>
        public static DlgWkRoomHonor _ins = new DlgWkRoomHonor();

        public List<Achievement> _achievements = new List<Achievement>();

        UnityEngine.UI.ToggleGroup _toggleGroup;

        public UnityEngine.GameObject emptyObject;
        public UIWrapContent wrapContent;
        public UnityEngine.GameObject renderGameObject;
   
        private int _roomId;
        private int _permission;

        /// <summary>
        /// This holds the toggle value selected right after the last fill and serves as the
        /// reference for detecting changes.
        /// </summary>
        private int _achievementSelectId;

    }
}
