/*
 * Runs the honor hall dialog, which shows, for one match type and one season, the top three rank
 * cells with player avatars and names. Open stores the honor entries; OnShow subscribes to two
 * events and selects menu 0. From there the chain is menu toggle, then season toggle, then a rank
 * data request to SaishiMod. The reply arrives through the "SaiShiHonor_RefreshHonorRank" event
 * and fills the cells. The avatar requests it sends come back through "AvatarDataLoad", and
 * uidList maps each user id to a model slot. For the HHSY match type the rank cells become
 * selectable, and the avatars show the team of the chosen rank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;
using System.Threading.Tasks;

namespace WolfKill
{
    public partial class DlgWkSaiShi_HonorHall : DlgBase
    {
        public static readonly DlgWkSaiShi_HonorHall _ins = new DlgWkSaiShi_HonorHall();

        private const string UIName = "DlgWkSaiShi_HonorHall";

        private WkSaiShiMenu_3 topMenu;

        private UIToggleGroup topToggleGroup;
        private GameObject saiJiList;  // 赛季列表

        private GameObject imgRankTitle; // 排名 图片
        private UIWrapContent saijiContent;
        private UIToggleGroup saijiToggleGroup;
        private UIToggleGroup rankCellToggleGroup;

        private WKSaishiiRankTopCell rankCell1;
        private WKSaishiiRankTopCell rankCell2;
        private WKSaishiiRankTopCell rankCell3;

        private CommonAvatarModel model1;
        private CommonAvatarModel model2;
        private CommonAvatarModel model3;

        private UIText playerName1;
        private UIText playerName2;
        private UIText playerName3;

        /// <summary>
        /// User ids in avatar slot order: entry i belongs to modelList[i], which is how CreateActor
        /// routes loaded avatar data to the right model.
        /// </summary>
        private List<int> uidList = new List<int>();
        private List<UIText> playerNameList = new List<UIText>();
        private List<WKSaishiiRankTopCell> rankCellList = new List<WKSaishiiRankTopCell>();
        private List<CommonAvatarModel> modelList = new List<CommonAvatarModel>();

        /// <summary>
        /// A value of -1 means no selection. Each toggle handler returns early when given the
        /// stored index, so resetting to -1 forces the next selection to run.
        /// </summary>
        private int curSelectMenuIdx;
        private int curSelectSaiJiIdx;
        private int curSelectRankIdx;
        /// <summary>
        /// Number of sub banners (seasons) in the current honor entry; it sets the wrap content
        /// size and drives the index reversal between cells and banners.
        /// </summary>
        private int saijiCount;

        private SaiShiHonorData curHonorData;
        private List<SaiShiHonorData> honorDataList;
        private List<SaiShiHonorSubBanner> curBannerList;

        /// <summary>
        /// Replaced by the list carried by the refresh event and cleared before each new request.
        /// </summary>
        private List<SaiShiHonorRankData> curRankListData = new List<SaiShiHonorRankData>();


        public override void Open(Action closeF, Transform trs, object param)
        {
            // A null param keeps the list from the previous open; a param of another type sets it
            // to null through the as-cast.
            if (param != null) honorDataList = param as List<SaiShiHonorData>;
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }


        /// <summary>
        /// Reads fixed slots of the prefab's related object array, so the prefab must keep this
        /// order. Slots 0 and 1 each supply two components.
        /// </summary>
        void InitUIObjs()
        {
            var objs = m_Dlg.relatedGameObject;
            topMenu = objs[0].GetComponent<WkSaiShiMenu_3>();
            topToggleGroup = objs[0].GetComponent<UIToggleGroup>();
            saijiContent = objs[1].GetComponent<UIWrapContent>();
            saijiToggleGroup = objs[1].GetComponent<UIToggleGroup>();
            rankCellToggleGroup = objs[2].GetComponent<UIToggleGroup>();

            rankCell1 = objs[3].GetComponent<WKSaishiiRankTopCell>();
            rankCell2 = objs[4].GetComponent<WKSaishiiRankTopCell>();
            rankCell3 = objs[5].GetComponent<WKSaishiiRankTopCell>();
            
            saiJiList = objs[6];
            model1 = objs[7].GetComponent<CommonAvatarModel>();
            model2 = objs[8].GetComponent<CommonAvatarModel>();
            model3 = objs[9].GetComponent<CommonAvatarModel>();
            imgRankTitle = objs[10];

            playerName1 = objs[11].GetComponent<UIText>();
            playerName2 = objs[12].GetComponent<UIText>();
            playerName3 = objs[13].GetComponent<UIText>();

            // Gathered into parallel lists so that one loop index drives rank cell, model and name
            // slot i together.
            rankCellList.Add(rankCell1);
            rankCellList.Add(rankCell2);
            rankCellList.Add(rankCell3);

            modelList.Add(model1);
            modelList.Add(model2);
            modelList.Add(model3);

            playerNameList.Add(playerName1);
            playerNameList.Add(playerName2);
            playerNameList.Add(playerName3);

        }

        /// <summary>
        /// Control ids route events: 1000 is the top menu, 2000 the season cells (also set on each
        /// cell in OnItemUpdateSaiJi), 3000 the rank cells, and 1001 the wrap content that fills
        /// season cells.
        /// </summary>
        void InitUIEvent()
        {
            SetEvent((int)CLICK, -1, OnClickBtnClose);
            SetEvent((int)TOGGLE_SELECTED, 1000, OnClickMenuToggle);
            SetEvent((int)TOGGLE_SELECTED, 2000, OnClickSaiJiToggle);
            SetEvent((int)TOGGLE_SELECTED, 3000, OnClickRankToggle);
            SetEvent((int)WRAPCONTENT_UPDATE, 1001, OnItemUpdateSaiJi);
        }

        public override void OnShow()
        {
            base.OnShow();
            // Listeners are added on every show and removed in OnHide, so they are only live while
            // the dialog is visible.
            InitEventListener();

            topMenu.SetData_Honor(honorDataList);
            // The menu must get its data before the default selection, which reads honorDataList
            // at index 0.
            SetDefaultSelect();
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("AvatarDataLoad", OnAvatarDataLoad);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("SaiShiHonor_RefreshHonorRank", RefreshHonorRank);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("AvatarDataLoad", OnAvatarDataLoad);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("SaiShiHonor_RefreshHonorRank", RefreshHonorRank);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override void Clear()
        {
            base.Clear();
            // Empties the lists that InitUIObjs appends to, so no entries from an earlier init are
            // left over.
            uidList.Clear();
            rankCellList.Clear();
            modelList.Clear();
            playerNameList.Clear();
        }
        /// <summary>
        /// Resets every selection to -1 and calls the menu handler directly; without the reset,
        /// reopening on menu 0 would hit the handler's equality guard and load nothing.
        /// </summary>
        void SetDefaultSelect()
        {
            curSelectMenuIdx = -1;
            curSelectSaiJiIdx = -1;
            curSelectRankIdx = -1;
            topToggleGroup.SelectToggle(0);
            OnClickMenuToggle(1000, 0);
        }

        private void OnAvatarDataLoad(object obj)
        {
            var dataObj = obj as AvatarNetData;
            if (dataObj != null) CreateActor(dataObj.Uid, dataObj.Data);
        }
        /// <summary>
        /// A uid not found in uidList is ignored. Example: with uidList [7, 9], uid 9 gives index 1
        /// and builds the actor on modelList[1].
        /// </summary>
        private void CreateActor(int uid, string str)
        {
            var idx = uidList.IndexOf(uid);
            if (idx >= 0)
            {
                var item = modelList[idx];
                if (item != null) modelList[idx].CreateActor(str);
            }
        }
        private void RefreshHonorRank(object obj)
        {
            // A null payload is ignored, and the previous rank data stays.
            if (null == obj) return;
            curRankListData = (List<SaiShiHonorRankData>)obj;

            RefreshRankInfo();
            // HHSY ranks are teams, so the avatars show the members of the selected rank; other
            // types show the top ranked players.
            if (curHonorData.matchType == Singleton<SaishiMod>.Inst.kMatchType_HHSY)
            {
                RefreshAvatar_HHSY();
            }
            else RefreshAvatar();
        }

        /// <summary>
        /// Always fills three cells. Example: with 2 entries, cells 0 and 1 get data and cell 2
        /// gets the default state for index 2.
        /// </summary>
        private void RefreshRankInfo()
        {
            for (int i = 0; i < 3; i++)
            {
                if (i < curRankListData.Count) rankCellList[i].SetData_HonorHall(curRankListData[i]);
                else rankCellList[i].SetData_HonorDefault(i);
            }
        }

        /// <summary>
        /// Hides every model first. Names are shown only for slots that have data, and uids are
        /// added in slot order starting at 0, so uidList stays aligned with modelList. All avatars
        /// are then requested in one call, and the results arrive through OnAvatarDataLoad.
        /// </summary>
        private void RefreshAvatar()
        {
            uidList.Clear();
            var count = curRankListData.Count;

            for (int i = 0; i < modelList.Count; i++)
            {
                modelList[i].HideActor();
                var isActive = count > i;
                playerNameList[i].gameObject.SetActive(isActive);
                if (isActive)
                {
                    var rd = curRankListData[i];
                    uidList.Add(rd.userId);
                    var nameStr = rd.name;
                    playerNameList[i].SetText(nameStr);
                }
            }
            Singleton<AvatarNetMod>.Inst.GetAvatarDataAll(uidList);
        }

        /// <summary>
        /// Hides every avatar and name and forgets the uids, so avatar data that arrives late for
        /// the old list finds no slot.
        /// </summary>
        private void ClearRankInfo()
        {
            for (int i = 0; i < modelList.Count; i++)
            {
                modelList[i].HideActor();
                playerNameList[i].gameObject.SetActive(false);
            }
            uidList.Clear();
        }

        private void RefreshAvatar_HHSY()
        {
            // A selected rank with no data clears the avatars and logs an error instead of
            // indexing past the list.
            if (curSelectRankIdx >= curRankListData.Count)
            {
                ClearRankInfo();
                Debugger.LogError("该排名数据为空");
                return;
            }

            var teamUsers = curRankListData[curSelectRankIdx].teamUserIds;
            var teamCount = teamUsers.Count;
            var count = teamUsers.Count;
            uidList.Clear();


            // Shows at most modelList.Count team members; members beyond the model slots are not
            // displayed.
            for (int i = 0; i < modelList.Count; i++)
            {
                var isActive = count > i;
                playerNameList[i].gameObject.SetActive(isActive);
                if (isActive)
                {
                    var rd = teamUsers[i];
                    uidList.Add(rd.userId);
                    var nameStr = rd.name;
                    playerNameList[i].SetText(nameStr);
                }
            }
            Singleton<AvatarNetMod>.Inst.GetAvatarDataAll(uidList);
        }

        /// <summary>
        /// items holds [wrap index, cell transform, size]; size is not used. The cell is hidden
        /// first, so an index past saijiCount or a null banner leaves it hidden.
        /// </summary>
        private void OnItemUpdateSaiJi(int conId, object data)
        {
            object[] items = data as object[];

            int idx = (int)items[0];
            Transform trs = (Transform)items[1];
            int size = (int)items[2];

            trs.gameObject.SetActive(false);

            Transform itemTrs = trs.transform;

            // Cell dictionaries are cached under "SaiJiCellList" and looked up by transform, so
            // each recycled cell is built once and then reused.
            if (!m_Cmp.ContainsKey("SaiJiCellList")) m_Cmp["SaiJiCellList"] = MakeWrapContent.CreateList();
            var itemDic = MakeWrapContent.FindItemTrs(m_Cmp["SaiJiCellList"], itemTrs);
            if (null == itemDic)
            {
                itemDic = SaiJiItemCell.MakeRewardItem(itemTrs);
                MakeWrapContent.AddNewItem(m_Cmp["SaiJiCellList"], itemDic);
            }

            if (idx < saijiCount)
            {
                // Cells show banners in reverse order. Example: with 3 banners, wrap index 0 shows
                // banner 2 and index 2 shows banner 0.
                var idx_ = saijiCount - idx - 1;
                var item = curBannerList[idx_];

                if (item != null)
                {
                    trs.gameObject.SetActive(true);

                    var toggle = trs.GetComponent<UIToggle>();
                    // Set on every update because cells are recycled; the shared group keeps one
                    // season selected.
                    toggle.controlID = 2000;
                    toggle.group = saijiToggleGroup;
                    SaiJiItemCell.SetItem(itemDic, idx, item);
                }
            }
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }
        /// <summary>
        /// Switching menus loads a new honor entry, fixes the rank toggle mode for its match type,
        /// and resizes the season list. A single season hides the list and shows the rank title
        /// image instead.
        /// </summary>
        private void OnClickMenuToggle(int conId, object obj)
        {
            if (null == obj) return;
            var dataIdx = Convert.ToInt32(obj);
            if (curSelectMenuIdx == dataIdx) return;

            curSelectMenuIdx = dataIdx;
            curHonorData = honorDataList[curSelectMenuIdx];
            curBannerList = curHonorData.subBanners;
            SetDefaultRankSelect();

            saijiCount = curBannerList.Count;
            saijiContent.SetDataNum(saijiCount);

            bool isManySaiji = (saijiCount > 1);
            saiJiList.SetActive(isManySaiji);
            imgRankTitle.SetActive(!isManySaiji);
            // The task is started without await, so season 0 is selected about 50 units later,
            // after this handler has already returned.
            DelaySelectSaiJiToggle();
        }

        /// <summary>
        /// HHSY makes the rank cells interactive, with one always on (switch-off disallowed) and
        /// cell 0 selected. Other types clear the selection and lock the cells.
        /// </summary>
        void SetDefaultRankSelect()
        {
            if (curHonorData.matchType == Singleton<SaishiMod>.Inst.kMatchType_HHSY)
            {
                rankCellToggleGroup.SelectToggle(0);
                rankCellToggleGroup.allowSwitchOff = false;
                rankCellToggleGroup.SetAllToggleInteractable(true);
            }
            else
            {
                rankCellToggleGroup.allowSwitchOff = true;
                rankCellToggleGroup.ClearAllSelect();
                rankCellToggleGroup.SetAllToggleInteractable(false);
            }
        }

        private async Task DelaySelectSaiJiToggle()
        {
            await Delay(50);
            // Reset so that season 0 of a new menu still triggers a fetch even when the previous
            // menu was also on season 0.
            curSelectSaiJiIdx = -1;
            saijiToggleGroup.SelectToggle(0);
            OnClickSaiJiToggle(2000, 0);
        }

        /// <summary>
        /// The rank toggle is reset before the new season is stored and its ranks are requested.
        /// </summary>
        private void OnClickSaiJiToggle(int conId, object obj)
        {
            if (null == obj) return;
            var dataIdx = Convert.ToInt32(obj);
            if (curSelectSaiJiIdx == dataIdx) return;

            SelectRankDefaultToggle();
            curSelectSaiJiIdx = dataIdx;
            GetHonorRank();
        }

        /// <summary>
        /// With curSelectRankIdx at -1, OnClickRankToggle only records index 0 and draws nothing;
        /// the avatars are drawn once the new rank data arrives.
        /// </summary>
        private void SelectRankDefaultToggle()
        {
            if (curHonorData.matchType != Singleton<SaishiMod>.Inst.kMatchType_HHSY) return;

            curSelectRankIdx = -1;
            rankCellToggleGroup.SelectToggle(0);
            OnClickRankToggle(3000, 0);
        }

        /// <summary>
        /// Clears the old data and visuals before asking SaishiMod; the answer comes back
        /// asynchronously through RefreshHonorRank. The season index is reversed the same way as in
        /// OnItemUpdateSaiJi, so it resolves to the banner shown in that cell.
        /// </summary>
        private void GetHonorRank()
        {
            curRankListData.Clear();
            ClearRankInfo();

            var matchType = curHonorData.matchType;
            var idx = saijiCount - curSelectSaiJiIdx - 1;
            var matchId = curBannerList[idx].matchId;
            Singleton<SaishiMod>.Inst.GetSaiShiHonorRankData(matchType, matchId);
        }

        private void OnClickRankToggle(int conId, object obj)
        {
            if (null == obj) return;
            var dataIdx = Convert.ToInt32(obj);
            if (curSelectRankIdx == dataIdx) return;

            // The first selection after a reset only records the index, because rank data may not
            // be loaded yet. Later selections redraw the team avatars from the current data.
            if (curSelectRankIdx != -1)
            {
                curSelectRankIdx = dataIdx;
                ClearRankInfo();
                RefreshAvatar_HHSY();

            }
            else curSelectRankIdx = dataIdx;
        }
    }

    /// <summary>
    /// Builds and fills the dictionary that represents one season cell, keyed by "trs", "uiToggle"
    /// and "textNum".
    /// </summary>
    public class SaiJiItemCell
    {
        public static Dictionary<string, object> MakeRewardItem(Transform tr)
        {
            var dic = new Dictionary<string, object> { { "trs", tr } };

            var items = tr.GetComponent<UIItem>().relatedGameObject;

            dic["uiToggle"] = tr.GetComponent<UIToggle>();
            // Expects the cell's UIItem to list its text object first in relatedGameObject.
            dic["textNum"] = items[0].GetComponent<UIText>();

            return dic;
        }

        public static void SetItem(Dictionary<string, object> aItem, int idx, SaiShiHonorSubBanner info)
        {
            // The toggle value is the wrap index, not the reversed banner index.
            Tp<UIToggle>.Get(aItem["uiToggle"]).value = idx;
            Tp<UIText>.Get(aItem["textNum"]).SetText(info.matchName);
        }
    }
}
