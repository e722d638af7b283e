/*
 * Shows a score dialog for a list of per-match-type score entries passed in through Open. Open
 * keeps the parameter. OnInit wires the close button and the tab toggle group, then caches
 * components from the prefab. Each OnShow sets the title, hands the list to the top menu and
 * selects tab 0. Selecting a tab splits that entry's scoreUrl on ';' and loads up to two images,
 * hiding the second image slot when there is only one URL.
 */
using DG.Tweening;
using GameCode.Scripts.Manager;
using System;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkSaiShi_Score_Common : DlgBase
    {
        public enum eSaiShiScoreType
        {
            JBS = 1,
            LWS = 2,
            HHSY = 3,

        }

        /// <summary>
        /// Single shared instance used to open this dialog.
        /// </summary>
        public static readonly DlgWkSaiShi_Score_Common _ins = new DlgWkSaiShi_Score_Common();
        private const string UIName = "DlgWkSaiShi_Score_Common";

        public DlgWkSaiShi_Score_Common()
        {
        }

        private readonly string kStrTitle = WkStrHelper.GetSafeStr(10191063);

        private int curScoreTabIdx;
        private Animation rootAnim;
        private UIText txtTitle;
        private WkSaiShiMenu_3 topMenu;
        public UIImage imgScore1;
        public UIImage imgScore2;

        private SaiShiCommonScoreParam scoreParam;



        //----- override 
        public override void Open(System.Action closeF, Transform trs, object param)
        {
            // A null param keeps the scoreParam from the previous open; a param of another type
            // makes the 'as' cast store null.
            if (param != null)
            {
                scoreParam = param as SaiShiCommonScoreParam;
            }
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIEvent()
        {
            SetEvent((int)UIConID.Button, -1, OnClickBtnClose);
            // Toggle group 2000 switches score tabs; OnShow calls the same handler directly with
            // id 2000 and index 0.
            SetEvent((int)UIConID.GroupToggleSelect, 2000, OnClickToggleScoreMid);
        }

        private void InitUIObjs()
        {
            // The indices must match the order of relatedGameObject in the prefab.
            var trLst = m_Dlg.relatedGameObject;
            rootAnim = trLst[0].GetComponent<Animation>();
            txtTitle = trLst[1].GetComponent<UIText>();
            topMenu = trLst[2].GetComponent<WkSaiShiMenu_3>();
            imgScore1 = trLst[3].GetComponent<UIImage>();
            imgScore2 = trLst[4].GetComponent<UIImage>();
        }

        public override void OnShow()
        {
            base.OnShow();
            // Reset to -1 so the forced selection of index 0 below is not skipped by the
            // same-index check, even if tab 0 was the last one shown.
            curScoreTabIdx = -1;
            txtTitle.SetText(kStrTitle);
            topMenu.SetMenuData_Score(scoreParam.matchGameTypeScoreList);
            OnClickToggleScoreMid(2000, 0);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override void Clear()
        {
            base.Clear();
        }



        //----- 公共UI功能
        private void SetImageData(string[] urls)
        {
            // The image is resized to its native size only after the load callback runs.
            HttpLoad.inst.LoadGif(urls[0], imgScore1, () =>
            {
                imgScore1.SetNativeSize();
            });

            // For example, "a;b" gives two URLs and shows imgScore2, while "a" gives one and hides
            // it; URLs after the second are ignored.
            bool show2 = urls.Length > 1;
            imgScore2.gameObject.SetActive(show2);
            if (show2)
            {
                HttpLoad.inst.LoadGif(urls[1], imgScore2, () =>
                {
                    imgScore2.SetNativeSize();
                });
            }

        }



        #region 事件回调

        private void OnClickBtnClose(int conId, object obj)
        {
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }

        //--- 根据积分赛主题类型更新积分图片
        private void OnClickToggleScoreMid(int conId, object obj)
        {
            // The toggle sends a zero-based index into matchGameTypeScoreList.
            int mdIdx = Convert.ToInt32(obj);   //0开始下标

            // A repeated click on the current tab does not reload its images.
            if (curScoreTabIdx == mdIdx) return;
            curScoreTabIdx = mdIdx;

            var urls = scoreParam.matchGameTypeScoreList[curScoreTabIdx].scoreUrl.Split(';');
            SetImageData(urls);
        }


        #endregion



    }
}
