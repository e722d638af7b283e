/*
 * Shows a popup of newly gained rewards. On each show it rebuilds one reward item per data entry
 * from a template and parks the reward panel far above its rest position. It then plays a one-shot
 * clone of the Spine effect and, after one second, moves the panel back. Closing flies the panel
 * toward the caller-supplied transform while the dialog shrinks, and it restores alpha, scale and
 * position before calling Close. The entry coroutine runs on UIManager and is tracked so a new
 * show or Clear can stop it. While it runs, _playingAnimation makes close clicks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;
using System;
using DG.Tweening;
using System.Collections.Generic;
using Spine.Unity;
using System.Collections;

namespace WolfKill
{
    public class DlgWKPrivilegeNewRewardsParam
    {
        /// <summary>
        /// Rewards to show, one item each; null entries still get an item but no data.
        /// </summary>
        public List<LuxuryRoomSaijiAwardData> dataList;
        /// <summary>
        /// World position the reward panel flies to when the dialog closes.
        /// </summary>
        public Transform targetPosTr;
    }

    public class DlgWKPrivilegeNewRewards : DlgBase
    {
        public static readonly DlgWKPrivilegeNewRewards _ins = new DlgWKPrivilegeNewRewards();

        private const string UIName = "DlgWKPrivilegeNewRewards";
        private List<WKPrivilegeRewardItem> _cmptList = new List<WKPrivilegeRewardItem>();
        private GameObject _rewardGo;
        private GameObject _spineGo;
        private GameObject _bgGo;
        private Transform _targetPosTr;
        /// <summary>
        /// Inactive template cloned once per reward entry into _newRewardsParentGo.
        /// </summary>
        private GameObject _tempalteGo;
        private GameObject _newRewardsParentGo;
        private List<LuxuryRoomSaijiAwardData> _dataList;
        private DlgWKPrivilegeNewRewardsParam _param;
        // 标记是否正在播放动画
        private bool _playingAnimation;
        private Coroutine _showAnimCoroutine;
        /// <summary>
        /// Rest local position of the reward panel, captured at every show so the off-screen offset
        /// and the close flight can be undone.
        /// </summary>
        private Vector2 _rewardOriPos;

        public override void Open(Action closeF, Transform trs, object param)
        {
            // If param is not this type, _dataList and _targetPosTr keep whatever they held
            // before.
            _param = param as DlgWKPrivilegeNewRewardsParam;
            if (_param != null)
            {
                _dataList = _param.dataList;
                _targetPosTr = _param.targetPosTr;
            }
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
            // Slot order in relatedGameObject: 0 reward panel, 1 Spine effect template, 2
            // background, 3 item template, 4 item parent.
            GameObject[] _objs = m_Dlg.relatedGameObject;
            _rewardGo = _objs[0];
            _spineGo = _objs[1];
            _bgGo = _objs[2];
            _tempalteGo = _objs[3];
            _newRewardsParentGo = _objs[4];
        }

        private void InitUIEvent()
        {
            SetEvent((int)EventID.EVT_GLOBAL_BUTTONCLICK, (int)UINameEnum.BTN_CLOSE, OnClickBtnClose);
            SetEvent((int)EventID.EVT_GLOBAL_BUTTONCLICK, (int)UINameEnum.BTN_DETAIL, OnClickBtnDetail);
        }

        #region 生命周期
        public override void OnShow()
        {
            base.OnShow();
            InitEventListener();
            InitInfo();
        }

        private void InitEventListener()
        {
            
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventListener();
        }

        private void DelEventListener()
        {
            
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
            // Stops an entry animation still running so it cannot move the panel or reset
            // _playingAnimation after the dialog is cleared.
            if (_showAnimCoroutine != null)
            {
                UIManager.instance.StopCoroutine(_showAnimCoroutine);
                _showAnimCoroutine = null;
            }
            for (int i = _cmptList.Count - 1; i >= 0; i--)
            {
                UnityEngine.Object.DestroyImmediate(_cmptList[i].gameObject);
            }
            _cmptList.Clear();
            if (_dataList != null)
            {
                // _dataList is the same list object the caller put in the param, so this empties
                // that list as well.
                _dataList.Clear();
            }
        }
        #endregion

        #region 事件回调
        private void OnClickBtnClose(int conId, object obj)
        {
            // Close clicks during the entry animation do nothing, so the close flight cannot
            // overlap the panel being moved back into place.
            if (_playingAnimation)
            {
                return;
            }
            PlayAnimClose();
        }

        private void PlayAnimClose()
        {
            var bgImage = _bgGo.GetComponent<UIImage>();
            // Remembered so the completion callback can put the background back to its original
            // alpha.
            var bgAlpha = bgImage.color.a;
            var oriScale = m_Dlg.gameObject.transform.localScale;
            // A zero-duration fade makes the background transparent at once rather than fading
            // with the flight.
            bgImage.DOFade(0f, 0f);
            m_Dlg.gameObject.transform.DOScale(new Vector3(0.1f, 0.1f), 0.2f);
            var startPosTr = _rewardGo.transform;
            var targetPos = _targetPosTr.position;
            // Only after the half-second flight ends are alpha, scale and panel position restored,
            // so the prefab is back in its rest state before Close.
            startPosTr.DOMove(targetPos, 0.5f, false).OnComplete(delegate() {
                var bgColor = bgImage.color;
                bgColor.a = bgAlpha;
                bgImage.color = bgColor;
                m_Dlg.gameObject.transform.localScale = oriScale;
                _rewardGo.transform.rectTransform().localPosition = _rewardOriPos;
                Close();
            });
        }
        #endregion

        #region 私有方法

        // 水平抛物线实现
        Vector3 HorizontalParabola(Vector3 start, Vector3 end, float height, float t)
        {
            // 4h·x(1−x) is 0 at t=0 and t=1 and peaks at h when t=0.5, e.g. height 2, t 0.5 gives
            // 4·(−0.5+1)=2, added on top of the straight-line y.
            Func<float, float> func = (x) => 4 * (-height * x * x + height * x);
            var mid = Vector3.Lerp(start, end, t);
            return new Vector3(mid.x, func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
        }

        // 垂直抛物线实现
        Vector3 VerticalParabola(Vector3 start, Vector3 end, float width, float t)
        {
            // Same arc as the horizontal version but added to x, so the point bows sideways by up
            // to width at t=0.5 while y and z follow the straight line.
            Func<float, float> func = (x) => 4 * (-width * x * x + width * x);
            var mid = Vector3.Lerp(start, end, t);
            return new Vector3(func(t) + Mathf.Lerp(start.x, end.x, t), mid.y, mid.z);
        }

        private void InitInfo()
        {
            _rewardOriPos = _rewardGo.transform.rectTransform().localPosition;
            // Items from a previous show are destroyed first, so repeated shows do not stack
            // duplicates.
            for (int i = _cmptList.Count - 1; i >= 0; i--)
            {
                UnityEngine.Object.DestroyImmediate(_cmptList[i].gameObject);
            }
            _cmptList.Clear();
            if (_dataList != null)
            {
                for (int i = 0; i < _dataList.Count; i++)
                {
                    var data = _dataList[i];
                    var itemGo = UnityEngine.Object.Instantiate(_tempalteGo, _newRewardsParentGo.transform);
                    var itemCmpt = itemGo.GetComponent<WKPrivilegeRewardItem>();
                    if (data != null)
                    {
                        var num = data.num;
                        // Each item is given the entry's full num plus a fixed display count of 1.
                        var showNum = 1;
                        itemCmpt.SetData(data, num, showNum);
                    }
                    itemGo.SetActive(true);
                    _cmptList.Add(itemCmpt);
                }
            }
            // Shifting 10000 units up keeps the panel out of view until the entry coroutine moves
            // it back after the effect's first second.
            _rewardGo.transform.rectTransform().localPosition = new Vector2(_rewardOriPos.x, _rewardOriPos.y + 10000);
            PlayGetAnim();
        }

        private void PlayGetAnim()
        {
            // 停止之前可能正在播放的动画协程
            if (_showAnimCoroutine != null)
            {
                UIManager.instance.StopCoroutine(_showAnimCoroutine);
            }
            // 开始新的动画协程并保存引用
            _showAnimCoroutine = UIManager.instance.StartCoroutine(PlayEnterAnimatiton());
        }

        // 播放入场动画
        private IEnumerator PlayEnterAnimatiton() {
            _playingAnimation = true;
            // The original Spine object stays inactive as a template; each show plays a fresh
            // clone, so the effect always starts from its first frame.
            _spineGo.SetActive(false);
            GameObject go = UnityEngine.Object.Instantiate(_spineGo, _spineGo.transform.parent);
            go.SetActive(true);
            SkeletonGraphic newSkeleton = go.GetComponent<SkeletonGraphic>();
            // 定义动画完成回调
            Spine.AnimationState.TrackEntryDelegate complete = null;
            // The handler refers to itself to unsubscribe, which is why the variable is declared
            // as null before being assigned.
            complete = delegate (Spine.TrackEntry entry) {
                // 取消事件订阅
                newSkeleton.AnimationState.Complete -= complete;
                // 删除动画对象
                UnityEngine.Object.Destroy(newSkeleton.gameObject);
            };
            // 设置动画状态
            newSkeleton.AnimationState.SetAnimation(0, "animation", false);
            newSkeleton.AnimationState.Complete += complete;
            // The panel stays hidden for one second while the effect plays, then snaps back to
            // _rewardOriPos.
            yield return new WaitForSeconds(1f);
            // 吸收动画
            _rewardGo.transform.rectTransform().localPosition = new Vector2(_rewardOriPos.x, _rewardOriPos.y);
            // A further 0.24 s passes before close clicks are accepted again.
            yield return new WaitForSeconds(0.24f);
            _playingAnimation = false;
        }

        private void OnClickBtnDetail(int conId, object obj)
        {
            // The button's value is taken as the reward sn; every entry with that sn and spShow
            // equal to 1 opens its special display, so duplicate sn values open several.
            var sn = Convert.ToInt32(obj);
            if (_dataList != null)
            {
                for (int i = 0; i < _dataList.Count; i++)
                {
                    var item = _dataList[i];
                    if (item.sn == sn && item.spShow == 1)
                    {
                        IxsaRa.Singleton<LuxuryRoomMod>.Inst.OpenSpShowItem(item);
                    }
                }
            }
        }

        #endregion
    }
}
