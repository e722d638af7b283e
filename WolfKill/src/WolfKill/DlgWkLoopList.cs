/*
 * Drives a WKUILoopList with 30 numbered cells and lets buttons jump to a random cell, with or
 * without animation, then places a marker on that cell. OnShow hides the marker, registers
 * DirectJump as the list's init-done callback and fills the list one frame later, so the first
 * jump happens without animation once the list has been built. Each jump starts a coroutine on
 * UIManager that waits before reparenting the marker onto the target cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
namespace WolfKill
{
    public class DlgWkLoopList : DlgBase
    {
        public static readonly DlgWkLoopList _ins = new DlgWkLoopList();
        private const string UIName = "DlgWkLoopList";
        #region UI
        private WKUILoopList loopList;
        private UIText txtJump;
        private GameObject imgSelect;
        #endregion
        public override void Open(System.Action closeF, Transform trs, object param)
        {
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        void InitUIEvent()
        {
            SetEvent((int) FormEvent.E_UPDATE, (int) EUpdate.EUpdate_Close, OnClickBtnClose);
            // Control ids 100 and 200 are bound to the plain and animated jump handlers.
            SetEvent((int) FormEvent.E_UPDATE, 100, OnClickBtnJump);
            SetEvent((int) FormEvent.E_UPDATE, 200, OnClickBtnJumpWithAnim);
        }

        private void InitUIObjs()
        {
            GameObject[] objs = m_Dlg.relatedGameObject;
            loopList = objs[0].GetComponent<WKUILoopList>();
            txtJump = objs[1].GetComponent<UIText>();
            imgSelect = objs[2];
        }
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            txtJump.SetText("");
            imgSelect.gameObject.SetActive(false);
            // The callback is set before the list is filled so the first jump runs as soon as the
            // list reports it is built.
            loopList.InitDoneCallback = DirectJump;
            UIManager.instance.StartCoroutine(DelayReset());
        }

        private IEnumerator DelayReset()
        {
            (int cellCount, Action<int, Transform> createFunc, int cellIndex, bool enablePadding, bool outSidePadding) = (30, CreateOneCell, 0, true, false);
            // Filling waits one frame after showing; the tuple only names the arguments: 30 cells,
            // CreateOneCell as the cell builder, start index 0, padding on and outside padding
            // off.
            yield return null;
            loopList.SetDataWithUpdateFunc(cellCount, createFunc, cellIndex, enablePadding, outSidePadding);
        }

        private void DirectJump(int idx)
        {
            JumpToIndex(false);
            loopList.UpdatePaddingFunc();
        }

        private IEnumerator SetImageSelect(int idx, bool withAnim = false)
        {
            if (withAnim)
            {
                // An animated jump is given 1.25 seconds to scroll before the cell is looked up; a
                // direct jump waits only one frame.
                yield return new WaitForSeconds(1.25f);
            }
            else
            {
                yield return null;
            }
            Transform tr = loopList.GetCellByIndex(idx);
            // If no cell is found for the index the marker stays hidden.
            if (tr != null)
            {
                // The marker is reparented under the cell and centred on it so it moves with that
                // cell.
                imgSelect.transform.parent = tr.transform;
                imgSelect.transform.localPosition = Vector3.zero;
                imgSelect.gameObject.SetActive(true);
            }
        }

        void InitEventListener()
        {

        }

        public override void OnHide(int Code)
        {
            DelEventListener();
            base.OnHide(Code);
        }

        void DelEventListener()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override void Clear()
        {
            base.Clear();
        }

        private void CreateOneCell(int idx, Transform trans)
        {
            UIText text = trans.gameObject.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
            // Cells are labelled from 1, so index 0 shows Cell_1.
            text.SetText(string.Format("Cell_{0}", idx + 1));
        }
        private void OnClickBtnJump(int conId, object obj)
        {
            JumpToIndex(false);
        }

        private void JumpToIndex(bool withAnim = true)
        {
            // The marker is hidden first so it does not stay on the previous cell while the new
            // jump runs.
            imgSelect.gameObject.SetActive(false);
            int tarIdx = RandomHelper.Get(0, 30);
            loopList.JumpToIndex(tarIdx, withAnim);
            // The label shows the target one-based, matching the cell text.
            txtJump.SetText($"本次跳转的CELL为【CELL_{tarIdx + 1}】");
            UIManager.instance.StartCoroutine(SetImageSelect(tarIdx, withAnim));
        }

        private void OnClickBtnJumpWithAnim(int conId, object obj)
        {
            JumpToIndex();
        }
        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }
    }
}
