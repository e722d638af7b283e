/*
 * Shows a paged picture popup built from an SCGamePopUp, with one DlgWkPictureItem and one
 * indicator point per content entry. Items and points are created once in OnInit, which needs the
 * data stored by Open. InitUIObjs runs before InitUIEvent because the page handler uses the cached
 * buttons. The banner reports page changes through an event; the handler lights the matching point
 * and shows the left, right and close buttons according to the page's position. Closing records
 * the popup's PopId through WkCommonMod.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using GameCode.Scripts.Manager;

namespace WolfKill
{
    public class DlgWkPictureItem : MonoBehaviour
    {
        public UIImage img;

        public void SetData(PopUpContent data)
        {
            // The image is visible only for the Image type; other types leave it hidden and load
            // nothing.
            PopContentType type = (PopContentType) data.Type;
            img.gameObject.SetActive(type == PopContentType.Image);
            switch ((PopContentType) data.Type)
            {
                case PopContentType.Image:
                    HttpLoad.inst.LoadImage(data.Url, img);
                    break; 
            }
        }

        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        public void Destroy()
        {
            Destroy(gameObject);
        }
    }

    public class DlgWkPicturePoint : MonoBehaviour
    {
        public GameObject lightGo;
        public GameObject grayGo;

        /// <summary>
        /// lightGo and grayGo are set opposite, so exactly one of them shows.
        /// </summary>
        public void SetSelect(bool isSelect)
        {
            lightGo.SetActive(isSelect);
            grayGo.SetActive(!isSelect);
        }

        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        public void Destroy()
        {
            Destroy(gameObject);
        }
    }

    public partial class DlgWkPictureTips : DlgBase
    {
        private const string UIName = "DlgWkPictureTips";
        public static DlgWkPictureTips _ins = new DlgWkPictureTips();

        private PictureBannerWidget banner;
        private Transform contentTrans;
        private Transform itemTrans;
        private Transform pointListTrans;
        private Transform pointTrans;
        private GameObject leftBtnGo;
        private GameObject rightBtnGo;
        private GameObject closeBtnGo;
        private UIText txtClose;

        private List<DlgWkPictureItem> itemList = new List<DlgWkPictureItem>();
        private List<DlgWkPicturePoint> pointList = new List<DlgWkPicturePoint>();

        private SCGamePopUp tipsData;

        public override void Open(Action closeF, Transform trs, object param)
        {
            tipsData = param as SCGamePopUp;
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIObjs();
            InitUIEvent();
        }

        private void InitUIObjs()
        {
            GameObject[] gos = m_Dlg.relatedGameObject;
            try
            {
                // A missing banner component is logged and setup continues, which leaves banner
                // null for the arrow handler.
                banner = gos[(int) GameObjs.Banner].GetComponent<PictureBannerWidget>();
            }
            catch (Exception e)
            {
                Debugger.LogError(e.ToString());
            }

            contentTrans = gos[(int) GameObjs.Content].transform;
            itemTrans = gos[(int) GameObjs.Item].transform;
            // The template stays hidden, and only its clones are shown.
            itemTrans.gameObject.SetActive(false);

            // Items are added in Contents order, so page i shows Contents[i].
            for (int i = 0; i < tipsData.Contents.Count; i++)
            {
                var content = tipsData.Contents[i];
                var item = UnityEngine.Object.Instantiate(itemTrans, contentTrans).GetComponent<DlgWkPictureItem>();
                item.SetData(content);
                item.SetActive(true);
                itemList.Add(item);
            }

            // Rebuilds the layout now, so the content has its final item sizes.
            CommonUIUtils.ForceRebuildLayoutImmediate(contentTrans.GetComponent<RectTransform>());

            pointListTrans = gos[(int) GameObjs.PointList].transform;
            pointTrans = gos[(int) GameObjs.Point].transform;
            pointTrans.gameObject.SetActive(false);
            // One point per content entry, in the same order, so a point's index matches the page
            // index in OnPageChange.
            for (int i = 0; i < tipsData.Contents.Count; i++)
            {
                var point = UnityEngine.Object.Instantiate(pointTrans, pointListTrans).GetComponent<DlgWkPicturePoint>();
                point.SetActive(true);
                pointList.Add(point);
            }

            leftBtnGo = gos[(int) GameObjs.LeftBtnGo];
            rightBtnGo = gos[(int) GameObjs.RightBtnGo];
            closeBtnGo = gos[(int) GameObjs.CloseBtnGo];
            txtClose = gos[(int) GameObjs.Txt_Close].GetComponent<UIText>();
            txtClose.text = tipsData.ButtonText;
        }

        private void InitUIEvent()
        {
            SetEvent((ushort) PictureBannerWidget.EvtMsg, (int) PictureBannerWidget.EvtCid_SelectIndexChange,
                OnPageChange);
            SetEvent((ushort) Btn_Page.btn_Page, (int) UI_Event.Fun_Close, OnClickCloseBtn);
            SetEvent((ushort) Btn_Page.btn_Page, (int) UI_BtnCall.Btn_LeftArrow, OnClickArrowBtn);
        }


        public override void OnShow()
        {
            base.OnShow();
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Drops the references only; the cloned GameObjects are not destroyed here.
            itemList.Clear();
            pointList.Clear();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void OnClickCloseBtn(int conId, object obj)
        {
            Close();
            // Records the PopId of the popup just shown, after the dialog is closed.
            IxsaRa.Singleton<WkCommonMod>.Inst.SetPictureTipsRecord(tipsData.PopId);
        }

        private void OnClickArrowBtn(int conId, object obj)
        {
            // 0 moves back and 1 moves forward; any other value is ignored.
            int arrowType = Convert.ToInt16(obj);
            if (arrowType == 0)
            {
                banner.MovePre();
            }
            else if (arrowType == 1)
            {
                banner.MoveNext();
            }
        }

        private void OnPageChange(int conId, object o)
        {
            object[] objs = o as object[];
            // Expects the banner to send an object array whose first element is the zero-based
            // page index.
            int showIndex = (int) objs[0];
            for (int i = 0; i < pointList.Count; i++)
            {
                pointList[i].SetSelect(i == showIndex);
            }

            // Example with 3 entries: index 0 hides left, shows right and hides close; index 2
            // shows left, hides right and shows close. With a single entry, only close is visible.
            leftBtnGo.SetActive(showIndex != 0);
            rightBtnGo.SetActive(showIndex != tipsData.Contents.Count - 1);
            closeBtnGo.SetActive(showIndex == tipsData.Contents.Count - 1);
        }
    }
}
