/*
 * Shows a board template's detail in a pop-up window. Open needs a WkTutorialGetTemplateByIdDetail
 * and loads the prefab on every call. OnInit binds the nodes, records the content's starting
 * height and plays the pop-in animation. OnShow hands the detail and ResetSize to the board item,
 * and OnHide drops the detail.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkTutorialRoom : DlgBase
    {
        private WkTutorialGetTemplateByIdDetail _templateDetail;
        private GameObject _popWindow;
        private UIImage _blackBg;
        private GameObject _boardItemObj;
        private TutorialBoardItem _boardItem;
        private UIText _roomRule;
        private RectTransform contentRect;
        /// <summary>
        /// Read once in OnInit, so ResetSize always scales the content from this value.
        /// </summary>
        private float _contentBaseHeight;

        public override void Open(Action closeF, Transform trs, object param)
        {
            WkTutorialGetTemplateByIdDetail templateDetail = param as WkTutorialGetTemplateByIdDetail;
            if (templateDetail == null)
            {
                return;
            }
            
            _templateDetail = templateDetail;
            
            LoadPrefab("DlgWkTutorialRoom", closeF, trs);
        }
        
        public override void Clear()
        {
            base.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            GameObject[] relatedGameObject = m_Dlg.relatedGameObject;
            
           _popWindow = relatedGameObject[0];
           _blackBg = relatedGameObject[1].GetComponent<UIImage>();
           _boardItemObj = relatedGameObject[2];
           _boardItem  = _boardItemObj.GetComponent<TutorialBoardItem>();
           _roomRule = relatedGameObject[3].GetComponent<UIText>();
           contentRect = relatedGameObject[4].GetComponent<RectTransform>();
           _contentBaseHeight = contentRect.sizeDelta.y;
           
            // Both buttons close through the pop-out animation, which calls Close when it
            // finishes.
            SetEvent(10, 100, OnBackBtnClick);
            SetEvent(10, 500, OnBackBtnClick);
            
            CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg);
        }

        public override void OnHide(int Code)
        {
            _templateDetail = null;
            base.OnHide(Code);
        }

        
        /// <summary>
        /// Passed to SetRoomInfo as a callback, which first sizes the board item to its content.
        /// The content scales from the height read in OnInit: a height of 500 becomes 400, every
        /// time.
        /// </summary>
        private void ResetSize()
        {
            _boardItemObj.transform.localScale = Vector3.one * 0.8f;
            RectTransform rect = _boardItemObj.GetComponent<RectTransform>();
            Vector2 newSize = rect.sizeDelta;
            // Unlike the content, the board item's height is scaled from its current size, so each
            // call shrinks it again: 300 becomes 240, then 192.
            newSize.y = (rect.sizeDelta.y * 0.8f);
            rect.sizeDelta = newSize;
            
            Vector2 size = contentRect.sizeDelta;
            size.y = (_contentBaseHeight * 0.8f);
            contentRect.sizeDelta = size;
        }
        
        public override void OnShow()
        {
            base.OnShow();
            _boardItem.SetRoomInfo(_templateDetail, ResetSize);
        }
        
        private void OnBackBtnClick(int a, object b)
        {
            CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
        }
        
        public static DlgWkTutorialRoom _ins = new DlgWkTutorialRoom();
    }
}
