/*
 *  魅力选手展示界面
 * 
 */

using System;
using DG.Tweening;
using Google.Protobuf.Collections;
using IxsaRa;
using UnityEngine;
using WolfKill.Config;

namespace WolfKill
{
    public class DlgWKShowLovers : DlgBase
    {
        /// <summary>
        /// Single shared instance; result keeps its last value when Open is given a null payload.
        /// </summary>
        public static readonly DlgWKShowLovers _ins = new DlgWKShowLovers();

        private const string UIName = "DlgWKShowLovers";
        private Transform contentTrans;
        private GameObject itemLovers;
        private Transform scrollRectTrans;
        private GmTimer _timer = null;
        private SCHandingResultShow result = null;

        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                result = param as SCHandingResultShow;
            }

            base.LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            this.InitUIEvent();
            this.InitUIObjs();
        }

        private void InitUIObjs()
        {
            var objs = m_Dlg.relatedGameObject;
            // objs[0] is the parent for the rows, objs[1] the row template, and objs[2] the scroll
            // view that flies away at the end.
            contentTrans = objs[0].GetComponent<Transform>();
            itemLovers = objs[1];
            scrollRectTrans = objs[2].GetComponent<Transform>();
        }

        private void InitUIEvent()
        {
            SetEvent((int)PlayerRoomUIEvent.BtnCloseClick, (int)UIWidgetID.CommonUIMask, OnClickBtnClose);
        }


        public override void OnShow()
        {
            base.OnShow();
            SetLoversListInfo();
            //计时器
            var time = ConfTableBoardPhase.Get(2020022).duration * 0.001f;
            _timer = TimerManager.Instance.CreateTimer(TimerType.OneShot, false, time, () =>
            {
                GetAnimationFlyToPos();
            });
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            // _timer is overwritten by the fly-out step, so this removes whichever timer is
            // current.
            if (_timer != null)
            {
                TimerManager.Instance.RemoveTimer(_timer);
            }
        }


        public override void OnDestroy()
        {
            // Spawned rows are removed only here, not when the dialog is hidden.
            DealAllOldItemChild();
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        //刷新魅力派对信息
        private void SetLoversListInfo()
        {
            // result must have been set by Open; each HandingResult adds one pair row.
            RepeatedField<HandingResult> resultList = result.ResultList;
            if (resultList != null && resultList.Count > 0)
            {
                for (int i = 0; i < resultList.Count; i++)
                {
                    GameObject itemObj = UnityEngine.Object.Instantiate(itemLovers, contentTrans);
                    itemObj.SetActive(true);
                    itemObj.GetComponent<ShowLover_Item>().SetLoversInfo(resultList[i]);
                }
            }

            // The layout is rebuilt at once so the content sizes fit the new rows.
            CommonUIUtils.ForceRebuildLayoutImmediate(contentTrans);
        }

        private void DealAllOldItemChild()
        {
            Utils.ClearChild(this.contentTrans);
        }

        private void OnClickBtnClose(int conId, object obj)
        {
            Close();
        }

        /// <summary>
        /// 实现在播放记录界面动画播放完毕后，再往下继续
        /// </summary>
        private void GetAnimationFlyToPos()
        {
            // If the game dialog is not open or has no target point, this dialog simply closes.
            if (!DlgWkGaming._ins.m_OnOpen)
            {
                Close();
                return;
            }

            Transform pos = DlgWkGaming._ins.GetRecordFlyPos();
            if (pos == null)
            {
                Close();
                return;
            }

            // The list moves to the target and shrinks to a fifth of its size over 0.3 s. The
            // timer at 0.22 s plays the head effect there and closes slightly before the tween
            // ends.
            scrollRectTrans.DOMove(pos.position, 0.3f);
            scrollRectTrans.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.3f);
            _timer = TimerManager.Instance.CreateTimer(TimerType.OneShot, false, 0.22f, () =>
            {
                Transform fromPos = DlgWkGaming._ins.GetRecordFlyPos();
                DlgWkGaming._ins.PlayEffectAtHead(fromPos, "ui_effect_cards_4", 1);
                Close();
            });
        }
    }
}
