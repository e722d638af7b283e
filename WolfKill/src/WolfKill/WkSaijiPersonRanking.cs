/*
 * Shows a per-season personal ranking with one page and tab for each season from the current one
 * back up to four earlier. A tab click pages the PageMgr, and the page-change event syncs the tabs
 * and asks SaiJiMod for that season's rank. The result is cached in rankDataMap and laid out as
 * three top slots with 3D avatars, a self row and a recycling list for places from the fourth on.
 * Avatar data is requested per user from AvatarNetMod and arrives through the "AvatarDataLoad"
 * event. Slots are keyed by page*10+position, so each slot builds its actor once, whichever of
 * UpdatePageData or OnAvatarDataLoad sees the data first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SelveVia;
using DG.Tweening;
using UnityEngine.UI;
using Sirenix.Utilities;

namespace WolfKill {
    public class WkSaijiPersonRanking : DlgBase {
        public static readonly WkSaijiPersonRanking _ins = new WkSaijiPersonRanking();
        private const string UIName = "WkSaijiPersonRanking";

        /// <summary>
        /// Groups a season tab's toggle with its two text labels.
        /// </summary>
        private struct ToggleItem {
            public UIToggle toggle;
            public UIText txtGray;
            public UIText txtCurrent;

            public ToggleItem(UIToggle toggle, UIText txtGray, UIText txtCurrent) {
                this.toggle = toggle;
                this.txtGray = txtGray;
                this.txtCurrent = txtCurrent;
            }
        }

        /// <summary>
        /// Capacity 5 matches the at most five seasons built in OnInit.
        /// </summary>
        private List<ToggleItem> pageToggleList = new List<ToggleItem>(5);
        private List<UIItem> pageList = new List<UIItem>(5);
        private List<int> seasonIdList = new List<int>(5);
        private Dictionary<int, RankData> rankDataMap = new Dictionary<int, RankData>();
        /// <summary>
        /// Keyed by user id; holds an empty string while a request is pending and the data file
        /// once loaded.
        /// </summary>
        private Dictionary<int, string> avatarMap = new Dictionary<int, string>();
        /// <summary>
        /// Created actors by slot id, destroyed in Clear.
        /// </summary>
        private Dictionary<int, ISKActorEntity> avatarObjMap = new Dictionary<int, ISKActorEntity>();
        /// <summary>
        /// Per slot id, the transform that is reparented under that slot's actor when the actor is
        /// made.
        /// </summary>
        private Dictionary<int, Transform> cameraTranMap = new Dictionary<int, Transform>();
        /// <summary>
        /// Per slot id, where and for whom an actor is to be built once avatar data arrives.
        /// </summary>
        private Dictionary<int, AvatarRequestTask> avatarTask = new Dictionary<int, AvatarRequestTask>();
        /// <summary>
        /// Per slot id, whether its actor has been created; guards against building a slot twice.
        /// </summary>
        private Dictionary<int, bool> avatarFinished = new Dictionary<int, bool>();
        private PageMgr pageMgr;
        private Transform pageContent;
        private int _currSubPageIndex;

        public override void Open(Action closeF, Transform trs, object param) {
            LoadPrefab(UIName,closeF,trs);
        }
        public override void OnInit(GameObject go){
            InitUIEvent();
            UIItem uiItem = m_Dlg.relatedGameObject[0].GetComponent<UIItem>();
            pageMgr = uiItem.relatedGameObject[0].GetComponent<PageMgr>();
            pageContent = uiItem.relatedGameObject[1].transform;
            Transform toggleParent = uiItem.relatedGameObject[2].transform;
            // All tab children are collected and hidden; only the first seasonIdList.Count are
            // turned back on below, so at least that many tab children must exist.
            for (int i = 0; i < toggleParent.childCount; i++) {
                UIItem item = toggleParent.GetChild(i).GetComponent<UIItem>();
                ToggleItem toggleItem = new ToggleItem(item.GetComponent<UIToggle>(), item.relatedGameObject[0].GetComponent<UIText>(), 
                    item.relatedGameObject[1].GetComponent<UIText>());
                pageToggleList.Add(toggleItem);
                toggleItem.toggle.gameObject.SetActive(false);
            }

            GameObject pageGo = uiItem.relatedGameObject[3];
            // E.g. SeasonId 7 gives seasons 3–7 (five pages); SeasonId 2 gives 0–2 (three pages),
            // since the start is clamped at 0.
            for (int i = Math.Max(0, IxsaRa.Singleton<SaiJiMod>.Inst.SeasonId - 4); i <= IxsaRa.Singleton<SaiJiMod>.Inst.SeasonId; i++) {
                seasonIdList.Add(i);
            }

            for (int i = 0; i < seasonIdList.Count; i++) {
                pageToggleList[i].toggle.gameObject.SetActive(true);
                pageToggleList[i].toggle.controlID = 1100;
                // The toggle value is the page index, which OnSubToggleClick passes to Page2Index.
                pageToggleList[i].toggle.value = i;
                GameObject copy = UnityEngine.Object.Instantiate(pageGo, pageContent);
                copy.SetActive(true);
                copy.GetComponent<PageChild>().fScrollRect = pageMgr.GetComponent<UIScrollView>();
                copy.GetComponent<PageChild>().mIndex = i;
                pageList.Add(copy.GetComponent<UIItem>());
                pageMgr.AddChild(i, copy.transform);
                // The list id 2000+i matches the five handlers for 2000–2004 and lets OnItemUpdate
                // recover the page as id−2000.
                copy.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIUpdateableScrollingList>().controlID = 2000 + i;
            }
        }

        private void InitUIEvent(){
            SetEvent((int)EventID.EVT_GLOBAL_BUTTONCLICK, -1, OnBackBtnClick);
            SetEvent((int)EventID.EVT_GLOBAL_BUTTONCLICK, 100, OnRewardBtnClick);
            SetEvent((int)EventID.EVT_GLOBAL_TOGGLE, 1100, OnSubToggleClick);
            SetEvent((int)EventID.EVT_GLOBAL_COMMONPAGECHANGED, 1200, OnSubPageChanged);
            SetEvent((int)EventID.EVT_UIUPDATABLESCROLLINGLIST_ITEM_UPDATE, 2000, OnItemUpdate);
            SetEvent((int)EventID.EVT_UIUPDATABLESCROLLINGLIST_ITEM_UPDATE, 2001, OnItemUpdate);
            SetEvent((int)EventID.EVT_UIUPDATABLESCROLLINGLIST_ITEM_UPDATE, 2002, OnItemUpdate);
            SetEvent((int)EventID.EVT_UIUPDATABLESCROLLINGLIST_ITEM_UPDATE, 2003, OnItemUpdate);
            SetEvent((int)EventID.EVT_UIUPDATABLESCROLLINGLIST_ITEM_UPDATE, 2004, OnItemUpdate);
        }

        public override void OnHide(int Code) {
            base.OnHide(Code);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("AvatarDataLoad", OnAvatarDataLoad);
        }

        public override void OnShow(){
            base.OnShow();
            LE_Single<LE_Event_Mgr>.Get().AddEvent("AvatarDataLoad", OnAvatarDataLoad);

            // Starts on page 0, which holds the oldest season in the list.
            OnSubToggleClick(1100, 0);
        }

        /// <summary>
        /// Empties the lists OnInit filled and destroys every created actor, so all avatar
        /// bookkeeping starts over.
        /// </summary>
        public override void Clear(){
            base.Clear();
            _currSubPageIndex = 0;
            pageToggleList.Clear();
            pageList.Clear();
            seasonIdList.Clear();
            rankDataMap.Clear();
            if (avatarObjMap != null && avatarObjMap.Count > 0) {
                foreach (var pair in avatarObjMap) {
                    if (pair.Value != null) {
                        GameObject.DestroyImmediate(pair.Value.GameObject);
                    }
                }
            }
            avatarObjMap.Clear();
            avatarFinished.Clear();
            avatarTask.Clear();
            cameraTranMap.Clear();
            avatarMap.Clear();
        }

        private void OnBackBtnClick(int a, object b) {
            Close();
        }

        private void OnRewardBtnClick(int a, object b) {
            if (b == null) {
                return;
            }
            int seasonId = Convert.ToInt32(b);
            // The button value is the seasonId written in UpdatePageData, used to look up that
            // season's cached RankData.
            WkSaijiRankWeekReward._ins.Open(null, null, rankDataMap[seasonId]);
        }

        private void OnSubToggleClick(int a, object b) {
            if (b == null) {
                return;
            }
            int index = Convert.ToInt32(b);
            pageMgr.Page2Index(index);
        }

        private void OnSubPageChanged(int a, object b) {
            object[] args = b as object[];
            int index = (int)args[0];
            _currSubPageIndex = index;
            for (int i = 0; i < pageToggleList.Count; i++) {
                // Only the tab of the newly shown page stays on.
                pageToggleList[i].toggle.isOn = (i == _currSubPageIndex);
            }
            int seasonId = seasonIdList[_currSubPageIndex];
            // The callback captures this page's index and seasonId. Each visit requests the rank
            // again and overwrites the cached entry.
            IxsaRa.Singleton<SaiJiMod>.Inst.GetSeasonRank(seasonId, delegate(RankData data){
                rankDataMap[seasonId] = data;
                UpdatePageData(index, data, seasonId);
            });
        }

        private void UpdatePageData(int index, RankData data, int seasonId) {
            UIItem go = pageList[index];
            UIUpdateableScrollingList list = go.relatedGameObject[3].GetComponent<UIUpdateableScrollingList>();
            // With no ranking, the top slots, self row and reward button are hidden and the list
            // is emptied.
            if (data == null || data.rankList.IsNullOrEmpty()) {
                list.ResetContentInViewList(true, 0);
                go.relatedGameObject[0].SetActive(false);
                go.relatedGameObject[1].SetActive(false);
                go.relatedGameObject[2].SetActive(false);
                go.relatedGameObject[4].SetActive(false);
                go.relatedGameObject[5].SetActive(false);
                return;
            }
            List<UIItem> topGo = new List<UIItem>(){
                go.relatedGameObject[0].GetComponent<UIItem>(),
                go.relatedGameObject[1].GetComponent<UIItem>(),
                go.relatedGameObject[2].GetComponent<UIItem>(),
            };
            // All three top slots are shown; with fewer than three entries the extra slots have
            // their content hidden.
            for (int i = 0; i < topGo.Count; i++) {
                go.relatedGameObject[i].SetActive(true);
                if (i < data.rankList.Count) {
                    var item = data.rankList[i];
                    topGo[i].relatedGameObject[3].SetActive(true);
                    topGo[i].relatedGameObject[4].SetActive(true);
                    topGo[i].relatedGameObject[4].GetComponent<SaijiPersonRankItem>().SetDetail(item);
                    // Slot id packs page and position, e.g. page 2, position 1 gives 21; id % 10
                    // recovers the position.
                    int id = index * 10 + i;
                    if (!cameraTranMap.ContainsKey(id)) {
                        cameraTranMap.Add(id, topGo[i].relatedGameObject[1].transform);
                    }

                    // First sight of this user: the slot is marked unbuilt, the empty placeholder
                    // records that a request is pending, and the data is requested.
                    if (!avatarMap.ContainsKey(item.userId)) {
                        if (!avatarFinished.ContainsKey(id)) {
                            avatarFinished.Add(id, false);
                        }
                        avatarMap.Add(item.userId, string.Empty);
                        IxsaRa.Singleton<AvatarNetMod>.Inst.GetAvatarData(item.userId, true, AvatarDataLoadMode.OneByOne, 5);
                    }
                    else {
                        // The user was already requested, possibly from another page, so a new
                        // slot is built right away once that user's data is stored; until then it
                        // waits for OnAvatarDataLoad.
                        if (!avatarFinished.ContainsKey(id)) {
                            bool ready = !string.IsNullOrEmpty(avatarMap[item.userId]);
                            avatarFinished.Add(id, ready);
                            if (ready) {
                                CreateActor(id, avatarMap[item.userId], topGo[i].relatedGameObject[0].transform, $"T{id}", item.userNick);
                            }
                        }
                        // Also covers a slot already registered as unbuilt whose user's data has
                        // since been stored, e.g. on a later visit to the page.
                        if (avatarFinished.ContainsKey(id) && !avatarFinished[id] && !string.IsNullOrEmpty(avatarMap[item.userId])) {
                            //在这里创建
                            avatarFinished[id] = true;
                            CreateActor(id, avatarMap[item.userId], topGo[i].relatedGameObject[0].transform, $"T{id}", item.userNick);
                        }
                        
                    }
                    // Only the first task per slot is kept; OnAvatarDataLoad uses it to build the
                    // actor when this user's data arrives.
                    if (!avatarTask.ContainsKey(id)) {
                        AvatarRequestTask request = new AvatarRequestTask(){
                            point = topGo[i].relatedGameObject[0].transform,
                            showName = item.userNick,
                            uid = item.userId,
                        };
                        avatarTask.Add(id, request);
                    }
                }
                else {
                    topGo[i].relatedGameObject[3].SetActive(false);
                    topGo[i].relatedGameObject[4].SetActive(false);
                }
            }
            if (data.rankList.Count > 3) {
                // The list shows entries after the top three, e.g. 10 entries give 7 rows; with
                // three or fewer entries it is not reset here.
                list.ResetContentInViewList(true, data.rankList.Count - 3);
            }
            go.relatedGameObject[4].SetActive(true);
            go.relatedGameObject[4].GetComponent<SaijiPersonRankItem>().SetDetail(data.userInfo);

            // The reward button shows only when the season has reward data; its value is the
            // seasonId OnRewardBtnClick reads.
            go.relatedGameObject[5].SetActive(data.rankReward != null);
            go.relatedGameObject[5].GetComponent<UIButton>().value = seasonId;

        }

        private void OnItemUpdate(int a, object b) {
            object[] args = b as object[];
            int uiIndex = (int)args[0];
            Transform targetTrans = (Transform)args[1];
            // Recovers the page from the list's control id, e.g. 2003 gives page 3.
            int pageIndex = a - 2000;
            int seasonId = seasonIdList[pageIndex];
            RankDetail def = null;
            if (!rankDataMap.ContainsKey(seasonId)) {
                return;
            }
            // Row uiIndex maps to rank uiIndex+3, e.g. with 10 entries row 6 shows rankList[9] and
            // row 7 is left unchanged.
            if (uiIndex < rankDataMap[seasonId].rankList.Count - 3) {
                def = rankDataMap[seasonId].rankList[uiIndex + 3];
            }
            if (def == null) {
                return;
            }
            targetTrans.GetComponent<SaijiPersonRankItem>().SetDetail(def);
        }

        private void OnAvatarDataLoad(object obj) {
            AvatarNetData netData = obj as AvatarNetData;
            // Data for users this dialog did not request is ignored.
            if (netData == null || !avatarMap.ContainsKey(netData.Uid)) {
                return;
            }
            string dataFile;
            // The data file replaces the empty placeholder, so later UpdatePageData calls can
            // build slots at once.
            IxsaRa.Singleton<AvatarNetMod>.Inst.CheckAvatarResComplete(netData, out dataFile);
            avatarMap[netData.Uid] = dataFile;
            foreach (var pair in avatarTask) {
                // Every task id also has an avatarFinished entry, because UpdatePageData adds that
                // entry before the task.
                if (pair.Value.uid != netData.Uid || avatarFinished[pair.Key]) {
                    continue;
                }
                
                // Builds every waiting slot that shows this user, across all pages, and marks it
                // so it is not built twice.
                CreateActor(pair.Key, dataFile, pair.Value.point, $"T{pair.Key}", pair.Value.showName);
                avatarFinished[pair.Key] = true;

            }

        }

        private class AvatarRequestTask {
            public Transform point;
            public string showName;
            public int uid;
        }

        private void CreateActor(int id, string str, Transform parent, string resName, string showName) {
            // In low-memory mode no actor is made, although callers still mark the slot as
            // finished.
            if (AppConst.isLowMemMode) {
                return;
            }
            if (avatarMap == null || avatarMap.Count == 0) {
                return;
            }
            var avatarData = DressDataBase<PlayerDataSC>.FromJson(str);

            // A sex value of zero or less is treated as Female.
            if (avatarData.data.sex <= 0) {
                avatarData.data.sex = (int)AvatarSex.Female;
            }
            var obj = SkRoot.Scene.AddActor(resName);
            obj.ShowName = showName;
            obj.Position = GetIndexPostion(id);
            obj.Rotation = Quaternion.Euler(new Vector3(0, 180f, 0));
            obj.Scale = Vector3.one;
            obj.Visible = true;
            // Add throws on a duplicate id; callers reach here only for slots not yet marked
            // finished.
            avatarObjMap.Add(id, obj);
            // The slot's camera transform moves under the actor so it follows it; its local pose
            // is set below.
            cameraTranMap[id].SetParent(obj.GameObject.transform);
            cameraTranMap[id].localRotation = Quaternion.Euler(new Vector3(10f, 180f, 0));
            cameraTranMap[id].localScale = Vector3.one;

            // y is the position on the page (0–2); it picks a per-position camera offset, lowered
            // by 0.1 for female avatars, e.g. slot 21 female gives (−0.02, 1.48, 2.9).
            int y = id % 10;
            int index = y % 3;
            float height = 0f;
            if (AvatarManager.GetSex(avatarData) == (int)AvatarSex.Female) {
                height = -0.1f;
            }
            switch (index) {
                case 0:
                    cameraTranMap[id].localPosition =new Vector3(0f, 1.51f + height, 2.9f);
                    break;
                case 1:
                    cameraTranMap[id].localPosition =new Vector3(-0.02f, 1.58f + height, 2.9f);
                    break;
                case 2:
                    cameraTranMap[id].localPosition = new Vector3(-0.03f, 1.6f + height , 2.9f);
                    break;
            }
            cameraTranMap[id].name = id.ToString() + " " + index.ToString();
            AvatarManager.instance.LoadAvatar(obj, avatarData, (result)=>{

            });
        }

        private Vector3 GetIndexPostion(int index) {
            // Spreads actors along x away from the scene origin, e.g. slot 21 sits at (1210, 1000,
            // 0), 10 units from slot 20.
            return new Vector3(1000 + 10 * index, 1000, 0);
        }
    }
}
