/*
 * Reveals the role a player ended up with. Open stores the role id, and OnShow fills the camp,
 * image, skill and goal text from ConfTableRoleBase, plays the role's audio, starts a countdown,
 * runs an intro animation and closes DlgWkChooseRole. A new phase with config id 1010003 restarts
 * the countdown, and any phase id of 2010001 or above closes the dialog. Outside low-memory mode
 * the role image starts centred at 70% scale and then flies back to its laid-out position, stepped
 * by one-shot timers held in _animationTimer. OnHide restores camera render index 0, stops the
 * countdown, re-allows role-info updates on TableBoardMod and raises the player-info and
 * choose-role-end events.
 */
using Game;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WolfKill;
using WolfKill.Config;
using IxsaRa;

namespace WolfKill
{
    public class DlgWkChooseShowRole : DlgBase
    {
        public static DlgWkChooseShowRole _ins = new DlgWkChooseShowRole();
        private UIText _campName;
        private UIImage _roleImage;
        private UIText _skillDes;
        private UIText _aimDes;
        private UIText _startTime;
        private GameObject _endCountDownGameObject;
        private GameObject _normalTextGameObject;
        private GameObject _normalRoot;
        private GameObject _bgGameObject;
        private Animation _blackBgAnimation;
        /// <summary>
        /// Role id passed to Open as a boxed int. The values -1 and 1 take separate paths in the
        /// countdown and text setup.
        /// </summary>
        private int RoleID;
        private long _leftTime;
        GmTimer _endCountDown;

        /// <summary>
        /// World position of the role image as laid out, captured before the intro moves it. The
        /// fly-back tween returns here.
        /// </summary>
        public Vector3 RawPosition;
        /// <summary>
        /// Holds only the latest animation timer, because each step of the intro and close
        /// sequences overwrites it.
        /// </summary>
        private GmTimer _animationTimer;

        public override void Open(Action closeF, Transform trs, object param)
        {
            // While a version update is pending, no dialog is loaded and RoleID is not updated.
            if(IxsaRa.Singleton<ServerVersionUpdateCheckMod>.Inst.isNeedUpdateVersion)
            {
                return;
            }
            LoadPrefab("DlgWkChooseShowRole", closeF, trs);
            // The cast unboxes param, so it must be an int.
            RoleID = (int)param;
            Debugger.Log("show qiangshenfen!!!!!!!!!!!!!!!!!!!");
        }

        //UI初始化
        public override void OnInit(GameObject Go)
        {
            // Slots are positional: 0 camp text, 1 role image, 2 skill text, 3 goal text, 4
            // countdown text, 5 countdown root, 6 plain-text root, 7 normal content root, 8
            // background, 9 fade animation.
            GameObject[] objs = m_Dlg.relatedGameObject;
            _campName = objs[0].GetComponent<UIText>();
            _roleImage = objs[1].GetComponent<UIImage>();
            _skillDes = objs[2].GetComponent<UIText>();
            _aimDes = objs[3].GetComponent<UIText>();
            _startTime = objs[4].GetComponent<UIText>();
            _endCountDownGameObject = objs[5];
            _normalTextGameObject = objs[6];
            _normalRoot = objs[7];
            _bgGameObject = objs[8];

            _blackBgAnimation = objs[9].GetComponent<Animation>();

        }

        public override void OnShow()
        {
            base.OnShow();
            // Render index 2 is set only outside low-memory mode, but OnHide resets it to 0 in
            // both modes.
            if(!AppConst.isLowMemMode)
            {
                UICamChangeRenderType.SetCamRenderIndex(2);
            }
            Events.TableBoard.OnAddNewPhase += OnPhaseIDChanged;
            _bgGameObject.transform.GetChild(0).GetChild(1).gameObject.SetActive(!AppConst.isLowMemMode);
            _bgGameObject.transform.GetChild(0).GetChild(2).gameObject.SetActive(!AppConst.isLowMemMode);
            SetAnimationView();
            SetCountDownView();
            SetViewInfo();
            PlayRoleAudio();
            // Showing the result also closes the picking dialog.
            DlgWkChooseRole._ins.Close();
        }

        public override void OnHide(int Code)
        {
            UICamChangeRenderType.SetCamRenderIndex(0);
            if (_endCountDown != null)
            {
                TimerManager.Instance.RemoveTimer(_endCountDown);
                _endCountDown = null;
            }
            Events.TableBoard.OnAddNewPhase -= OnPhaseIDChanged;
            // The flag is set before the events are raised, so their handlers already see updates
            // allowed.
            IxsaRa.Singleton<TableBoardMod>.Inst.CanUpdateRoleInfo = true;
            Events.TablePlayer.OnTablePlayerInfoChanged.SafeInvoke(0,0);
            Events.TablePlayer.ChooseRoleStepEnd.SafeInvoke();
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Only the timer currently held in _animationTimer is removed here.
            if (_animationTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_animationTimer);
                _animationTimer = null;
            }
        }

        private void SetViewInfo()
        {
            ConfTableRoleBase conf = ConfTableRoleBase.Get(RoleID);
            string campName = WkStrHelper.GetStrDictionary(conf.campTypeDesc);
            // An empty or missing camp string falls back to a fixed default camp label.
            _campName.text = string.IsNullOrEmpty(campName) ? "好人阵营" : campName;
            _campName.gameObject.SetActive(RoleID != 1);
            _roleImage.SetSprite(conf.roleImage);
            // For RoleID 1 the camp label is hidden and the skill and goal texts are not written,
            // so they keep whatever they held before.
            if (RoleID != 1)
            {
                string skillString = WkStrHelper.GetSafeStr(IxsaRa.Singleton<RoomMod>.Inst.CheckRoomDesc(RoleID));
                _skillDes.text = skillString;
                _aimDes.text = WkStrHelper.GetStrDictionary(conf.roleTargetDes);
            }

        }

        public void OnPhaseIDChanged(SCPhaseInfo info)
        {
            if (info.PhaseTableID == 1010003)
            {
                SetCountDownView();
            }
            // Any phase id from 2010001 upward closes the dialog, not only one specific id.
            if (info.PhaseTableID >= 2010001)
            {
                Close();
            }
        }
        //QiangShenFen倒计时显示
        private void SetCountDownView()
        {
            if (_endCountDown != null)
            {
                TimerManager.Instance.RemoveTimer(_endCountDown);
                _endCountDown = null;
            }
            long serverTime = TimerManager.ServerTime;
            // endTime here is ten seconds after now, so the -1 branch below always starts at 10.
            long endTime = TimerManager.ServerTime + 10 * 1000;
            // RoleID -1 counts down a fixed 10 s. Every other id uses the end time of phase
            // 1010003 if the board has that phase, and otherwise shows the plain text instead of a
            // countdown.
            if (RoleID == -1)
            {
                _endCountDownGameObject.SetActive(true);
                _normalTextGameObject.SetActive(false);

                _leftTime = (endTime - serverTime) / 1000;
                if (_leftTime <= 0)
                {
                    _leftTime = 0;
                }
                _startTime.text = $"{_leftTime}";
                this._endCountDown = TimerManager.Instance.CreateTimer(TimerType.DateTimer, true, 1f, () =>
                {

                    _leftTime--;
                    if (_leftTime < 0)
                    {

                        _leftTime = 0;
                    }
                    if (_startTime != null)
                    {
                        _startTime.text = $"{_leftTime}";
                    }
                });
            }
            else
            {
                // The end time is read before the phase's presence is checked and is used only
                // when the check passes.
                endTime = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.GetCurPhaseEndTimeByConfigID(1010003);
                if (IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.CheckContainsPhaseByConfigID(1010003))
                {
                    _endCountDownGameObject.SetActive(true);
                    _normalTextGameObject.SetActive(false);
                    // Milliseconds become whole seconds, so 4,500 ms left starts at 4. A phase
                    // that has already ended starts at 0.
                    _leftTime = (endTime - serverTime) / 1000;
                    if (_leftTime <= 0)
                    {
                        _leftTime = 0;
                    }
                    _startTime.text = $"{_leftTime}";
                    this._endCountDown = TimerManager.Instance.CreateTimer(TimerType.DateTimer, true, 1f, () =>
                    {

                        _leftTime--;
                        // The label holds at 0 while the timer keeps firing until it is removed.
                        if (_leftTime <= 0)
                        {

                            _leftTime = 0;
                        }
                        if (_startTime != null)
                        {
                            _startTime.text = $"{_leftTime}";
                        }
                    });
                }
                else
                {
                    _endCountDownGameObject.SetActive(false);
                    _normalTextGameObject.SetActive(true);
                }
            }
        }

        private void PlayRoleAudio()
        {
            ConfTableRoleBase conf = ConfTableRoleBase.Get(RoleID);
            // The role's slogan field from the config is passed to CheckAndPlayWkAudio.
            IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(conf.roleSlogan);
        }

        private void ClearData()
        {

        }

        private void SetAnimationView()
        {
            // In low-memory mode the content appears at once, with no intro and with RawPosition
            // not captured.
            if (AppConst.isLowMemMode)
            {
                _normalRoot.SetActive(true);
                return;
            }
            // The position must be captured before the image is moved to the origin, because
            // PlayFlyAnimation tweens back to RawPosition.
            RawPosition = _roleImage.transform.position;
            _bgGameObject.SetActive(true);
            _normalRoot.SetActive(false);
            _roleImage.transform.position = Vector3.zero;
            _roleImage.transform.localScale = Vector3.one * 0.7f;
            _roleImage.transform.GetChild(0).gameObject.SetActive(true);
            // After 0.6 s, child 0 is swapped for child 1 and the fly-back starts. With the 0.5 s
            // flight and the 0.5 s follow-up timer, _normalRoot appears about 1.1 s after show.
            _animationTimer = TimerManager.Instance.CreateTimer(TimerType.FrameTimer, false, 0.6f, () =>
            {
                _roleImage.transform.GetChild(0).gameObject.SetActive(false);
                _roleImage.transform.GetChild(1).gameObject.SetActive(true);
                PlayFlyAnimation();
            });
        }

        private void PlayFlyAnimation()
        {
            // Position and scale tween together over 0.5 s, back to the laid-out spot at full
            // scale.
            _roleImage.transform.DOMove(RawPosition, 0.5f);
            _roleImage.transform.DOScale(Vector3.one, 0.5f);
            _animationTimer = TimerManager.Instance.CreateTimer(TimerType.FrameTimer, false, 0.5f, () =>
            {
                _normalRoot.SetActive(true);
            });
        }

        private void PlayCloseAnimation()
        {
            if(AppConst.isLowMemMode)
            {
                Close();
                return;
            }
            // The whole dialog fades out over 0.25 s first. Only then does the image fly for 0.5 s
            // toward the player's own head at 20% scale, show child 2, play the head effect and
            // fade itself.
            m_Dlg.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.25f).onComplete = () =>
            {
                Vector3 targetPos = DlgWkGaming._ins.GetSelfHeadPos();
                var _tween = _roleImage.transform.DOMove(targetPos, 0.5f);
                _roleImage.transform.DOScale(Vector3.one * 0.2f, 0.5f);
                _tween.onComplete = () =>
                {
                    _roleImage.transform.GetChild(2).gameObject.SetActive(true);
                    Transform _selfHead = DlgWkGaming._ins.GetSelfHeadTransform();
                    if (_selfHead != null)
                    {
                        DlgWkGaming._ins.PlayEffectAtHead(_selfHead, "ui_effect_cards_4");
                    }
                    _roleImage.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.25f);
                };
            };
            // Close is scheduled at 0.8 s, which is 0.05 s after the fade and flight end (0.25 +
            // 0.5 = 0.75 s).
            _animationTimer = TimerManager.Instance.CreateTimer(TimerType.FrameTimer, false, 0.8f, Close);
        }
    }
}
