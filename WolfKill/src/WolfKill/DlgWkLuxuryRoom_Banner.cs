/*
 * A banner carousel dialog for the luxury room list. Open takes an outer ScrollRect, which
 * InitUIObjs passes to the page controller's flick-snap. OnShow subscribes to
 * RefreshLuxuryRoomBannerList and asks LuxuryRoomMod for the banners, and the list that comes back
 * is sorted and shown. Arrow clicks move the carousel, and picture clicks send the banner's URL on
 * to LuxuryRoomMod.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;

namespace WolfKill
{
    public class DlgWkLuxuryRoom_Banner : DlgBase
    {
        public static readonly DlgWkLuxuryRoom_Banner _ins = new DlgWkLuxuryRoom_Banner();
        private const string UIName = "DlgWkLuxuryRoom_Banner";

        private DlgWkLuxuryRoom_BannerItemController _midPageController;
        private UIButton btnLeft;
        private UIButton btnRight;
        private ScrollRect scrollRect;

        public override void Open(Action closeF, Transform trs, System.Object param)
        {
            // This is a direct cast, so a param that is neither a ScrollRect nor null throws here.
            scrollRect = (ScrollRect) param;
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIObjs()
        {
            var relatedObjs = m_Dlg.relatedGameObject;
            _midPageController = relatedObjs[0].GetComponent<DlgWkLuxuryRoom_BannerItemController>();
            _midPageController.flickSnap.scrollRect = scrollRect;
            
            btnLeft = relatedObjs[1].GetComponent<UIButton>();
            btnRight = relatedObjs[2].GetComponent<UIButton>();
        }

        private void InitUIEvent()
        {
            // Control 2360 moves the carousel by the arrow's value, and 2361 passes the clicked
            // picture's payload as a URL.
            SetEvent(10, 2360, OnArrowBtnClick);
            SetEvent(15, 2361, OnPictureBtnUrlClick);
        }

        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            Singleton<LuxuryRoomMod>.Inst.GetLuxuryRoomBannerList();
        }

        private void InitEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshLuxuryRoomBannerList", RefreshLuxuryRoomBannerList);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshLuxuryRoomBannerList", RefreshLuxuryRoomBannerList);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }


        public override void Clear()
        {
            base.Clear();
        }


        private void OnArrowBtnClick(int a, object b)
        {
            // The click payload is converted to a short and used as the step for JumpByArrow.
            _midPageController.flickSnap.JumpByArrow(Convert.ToInt16(b));
        }

        private void OnPictureBtnUrlClick(int a, object b)
        {
            var url = b.ToString();
            Singleton<LuxuryRoomMod>.Inst.LuxuryRoomJumpToByUrl(url);
        }

        private void RefreshLuxuryRoomBannerList(System.Object b = null)
        {
            // Sorts the received list in place by ascending sort value; a payload that is not a
            // List<LuxuryRoomBannerData> throws on the cast.
            var resultSortList = (List<LuxuryRoomBannerData>) b;
            resultSortList.Sort((x, y) => x.sort.CompareTo(y.sort));
            _midPageController.SetList(resultSortList);
            // The arrows are enabled only with three or more banners, so with two or fewer they
            // stay disabled.
            btnLeft.interactable = resultSortList.Count > 2;
            btnRight.interactable = resultSortList.Count > 2;
        }
    }
}
