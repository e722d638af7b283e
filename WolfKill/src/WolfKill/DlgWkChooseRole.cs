/*
 * Shows the role-picking dialog. Open stores a list of SCSelectRoleInfo entries. OnShow subscribes
 * to table-board events, starts a whole-second countdown toward the end of phase config 1010001,
 * and loads a formation prefab whose name depends on how many roles were offered. When the prefab
 * arrives, child i of the formation is bound to entry i of the list. Each WkChooseRoleRoleItem
 * checks canClick, which this dialog holds false for half a second after each show. OnHide removes
 * the subscriptions and timers that OnShow created, stops the background music and clears the
 * loaded formation.
 */
using Game;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;
using DG.Tweening;
using WolfKill;
using WolfKill.Config;

namespace WolfKill
{
    public class DlgWkChooseRole : DlgBase
    {
        /// <summary>
        /// Single shared instance; other code opens the dialog through it, and role items read
        /// canClick from it.
        /// </summary>
        public static DlgWkChooseRole _ins = new DlgWkChooseRole();

        private const int SELECT_ROLE_PHASE_CONFIG_ID = 1010001;

        private UIText _leftSecond;
        private Transform _parent;
        private Animation _blackBgAnimation;
        /// <summary>
        /// Pending one-shot timer that re-enables clicks; it is kept so that OnShow and OnHide can
        /// remove it.
        /// </summary>
        public GmTimer forbidTm;
        /// <summary>
        /// Read by every WkChooseRoleRoleItem before it sends a selection request. It is false from
        /// the start of OnShow until forbidTm fires 0.5 s later.
        /// </summary>
        public bool canClick;

        /// <summary>
        /// Role entries in display order, and entry i is bound to formation child i. Only Open sets
        /// this, using `as`, so a param of any other type leaves it null.
        /// </summary>
        private List<SCSelectRoleInfo> _roleIds;
        private GmTimer _endCountDown;
        private long _leftTime;
        private ResLoader _loader;

        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab("DlgWkChooseRole", closeF, trs);
            _roleIds = param as List<SCSelectRoleInfo>;
        }

        //UI初始化
        public override void OnInit(GameObject Go)
        {
            // Slots in relatedGameObject are positional: 0 is the countdown text, 1 the formation
            // parent and 2 the fade animation, so the prefab must keep this order.
            GameObject[] objs = m_Dlg.relatedGameObject;
            _leftSecond = objs[0].GetComponent<UIText>();
            _parent = objs[1].transform;
            _blackBgAnimation = objs[2].GetComponent<Animation>();
        }

        public override void OnShow()
        {
            base.OnShow();
            Events.TableBoard.OnSelectedRoleResult += OnSelectedRoleResult;
            Events.TableBoard.OnPhaseIDChanged += OnChooseRolePhaseIDChanged;
            SetCountDownView();
            LoadChooseRoleFormation();
            // Children 1 and 2 of the parent's first child are shown only outside low-memory mode.
            _parent.GetChild(0).GetChild(1).gameObject.SetActive(!AppConst.isLowMemMode);
            _parent.GetChild(0).GetChild(2).gameObject.SetActive(!AppConst.isLowMemMode);
            // The earlier delay timer is removed first, so repeated shows keep a single pending
            // timer.
            if (forbidTm != null)
            {
                TimerManager.Instance.RemoveTimer(forbidTm);
            }
            canClick = false;
            forbidTm = TimerManager.Instance.CreateTimer(TimerType.FrameTimer, false, 0.5f, () =>
            {
                canClick = true;
            });
            if (_blackBgAnimation != null)
            {
                _blackBgAnimation.Play("ui_effect_fadein");
            }
        }

        public override void OnHide(int Code)
        {
            // These remove the same handlers that OnShow added, so a later show does not subscribe
            // them twice.
            Events.TableBoard.OnSelectedRoleResult -= OnSelectedRoleResult;
            Events.TableBoard.OnPhaseIDChanged -= OnChooseRolePhaseIDChanged;
            if (_endCountDown != null)
            {
                TimerManager.Instance.RemoveTimer(_endCountDown);
                _endCountDown = null;
            }
            if (forbidTm != null)
            {
                TimerManager.Instance.RemoveTimer(forbidTm);
            }
            forbidTm = null;
            AudioManager.instance.StopBGM();
            if(_loader != null)
            {
                _loader.Clear();
            }
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Only result code -604 is handled, by showing message string 10180005. Other results and
        /// the id are ignored here.
        /// </summary>
        private void OnSelectedRoleResult(int result, int id)
        {
            if(result == -604)
            {
                DlgWkMessage._ins.Open(null, null,WkStrHelper.GetSafeStr(10180005));
            }
        }

        //倒计时显示
        private void SetCountDownView()
        {
            if (IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard == null)
            {
                Debugger.LogError("TableBoardMod.Inst.CurTableBoard=null");
                return;
            }
            long endTime = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.GetCurPhaseEndTimeByConfigID(SELECT_ROLE_PHASE_CONFIG_ID);
            // A negative end time returns before any timer is created, which leaves the previous
            // text and countdown as they were.
            if (endTime < 0)
            {
                return;
            }
            long serverTime = TimerManager.ServerTime;
            // Times are in milliseconds, and integer division turns them into whole seconds, so
            // 7,900 ms remaining shows 7.
            _leftTime = (endTime - serverTime) / 1000;
            _leftSecond.text = string.Format("{0}", _leftTime);
            if (_endCountDown != null)
            {
                TimerManager.Instance.RemoveTimer(_endCountDown);
            }
            // Each time this 1-second timer fires, the value drops by one and is clamped at 0, so
            // the label settles on 0.
            _endCountDown = TimerManager.Instance.CreateTimer(TimerType.DateTimer, true, 1f, () =>
            {
                _leftTime--;
                if (_leftTime < 0)
                {
                    _leftTime = 0;
                }
                _leftSecond.text = string.Format("{0}", _leftTime);
            });
        }

        private void LoadChooseRoleFormation()
        {
            int count = _roleIds.Count;
            // The role count picks the prefab: three roles load ChooseRole3Formation.
            string formationStr = string.Format("ChooseRole{0}Formation", count);
            // The previous loader is cleared before a new one replaces it.
            if(_loader != null)
            {
                _loader.Clear();
            }
            // In the load callback the prefab is put under _parent and reset to unit scale and
            // zero local position before binding. Its Animator, if there is one, is disabled in
            // low-memory mode.
            _loader = ResourceManager.instance.CreateLoader(AssetType.PREFAB, formationStr, formationStr, (obj) =>
            {
                GameObject tempObj = obj as GameObject;
                Animator anim = tempObj.GetComponent<Animator>();
                if(anim != null)
                {
                    anim.enabled = !AppConst.isLowMemMode;
                }
                tempObj.transform.SetParent(_parent);
                tempObj.SetActive(true);
                tempObj.transform.localScale = Vector3.one;
                tempObj.transform.localPosition = Vector3.zero;
                SetFormationData(tempObj, count);
            }
            , new object[] { false });
        }

        /// <summary>
        /// The formation must have at least count children, each carrying a WkChooseRoleRoleItem,
        /// or GetChild or the SetViewByData call fails.
        /// </summary>
        private void SetFormationData(GameObject parent,int count)
        {
            for (int i = 0; i < count; i++)
            {
                WkChooseRoleRoleItem item = parent.transform.GetChild(i).GetComponent<WkChooseRoleRoleItem>();
                SCSelectRoleInfo data = _roleIds[i];
                item.SetViewByData(data);
            }
        }

        /// <summary>
        /// A phase change recomputes the countdown from the phase end time and replaces the running
        /// timer.
        /// </summary>
        private void OnChooseRolePhaseIDChanged(int phaseID)
        {
            SetCountDownView();
        }

        private void OnClickChooseItem()
        {
            SetCountDownView();
        }

        private void ClearData()
        {

        }
    }
}
