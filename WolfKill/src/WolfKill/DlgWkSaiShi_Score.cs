/*
 * Shows a JinBiaoSai score panel by handing the data carried in JinBiaoSaiScoreParam to an
 * embedded DlgWkJinBiaoSai_Main_Score component. Open stores the parameter, and OnInit finds the
 * animation, the title and the score component. OnShow calls InitInfo on the component before
 * SetData fills it. The close button plays the close animation and passes Close as its callback.
 */
using System.Collections.Generic;
using DG.Tweening;
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// Data bundle passed as the Open argument: the user's home info, the best contest record and
    /// the full list of records.
    /// </summary>
    public class JinBiaoSaiScoreParam
    {
        public JinBiaoSai_HomeUserInfo userInfo;
        public JinBiaoSai_GameContestRecord bestGameContestRecord;
        public List<JinBiaoSai_GameContestRecord> gameContestRecords;
    }

    public class DlgWkSaiShi_Score_JBS : DlgBase
    {
        private const string UIName = "DlgWkSaiShi_Score_JBS";

        public static readonly DlgWkSaiShi_Score_JBS _ins = new DlgWkSaiShi_Score_JBS();
        private Animation rootAnim;
        private UIText txtTitle;

        private DlgWkJinBiaoSai_Main_Score jbsScore;

        private JinBiaoSaiScoreParam scoreParam;

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            // A null argument leaves scoreParam as it was set by the previous opening, since the
            // instance is shared.
            if (param != null)
            {
                scoreParam = param as JinBiaoSaiScoreParam;
            }

            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);

            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIEvent()
        {
            SetEvent((int)WK_TableAttribute.ENUM_UIEventID.OnClick, (int)DlgWkSaiShi_Score_JBS_Event.BTN_CLOSE, OnClickBtnClose); 
        }

        private void InitUIObjs()
        {
            var relatedObjs = m_Dlg.relatedGameObject;
            rootAnim = relatedObjs[0].GetComponent<Animation>();
            txtTitle = relatedObjs[1].GetComponent<UIText>();

            // The score component sits on the third related object; its data is filled in each
            // time OnShow runs.
            jbsScore = relatedObjs[2].GetComponent<DlgWkJinBiaoSai_Main_Score>();
        }
        
        public override void OnShow()
        {
            base.OnShow();

            jbsScore.InitInfo();
            jbsScore.SetData(scoreParam.userInfo, scoreParam.bestGameContestRecord, scoreParam.gameContestRecords);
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

        private void OnClickBtnClose(int conId, object obj)
        {
            CommonUIUtils.CloseWithAnim(rootAnim, Close);
        }
    }
}
