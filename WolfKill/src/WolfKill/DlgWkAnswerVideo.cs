/*
 * Plays a course module's video in a popup and decides how closing it is handled. Open takes an
 * int array holding a source type and a module index. OnShow reads the video URL from
 * CourseModuleData at that index, starts playback, and hides the close button until a timer
 * reveals it. From source 1, closing reports the watch through WitchModuleVideo, and the popup
 * closes only once AnswerWitchModuleVideoSuccess arrives; from any other source it closes
 * directly.
 */
using System;
using IxsaRa;
using UnityEngine;

namespace WolfKill
{
    public class DlgWkAnswerVideo : DlgBase
    {
        public static DlgWkAnswerVideo _ins = new DlgWkAnswerVideo();

        private GameObject _popWindow;
        private UIImage _blackBg;
        private VideoPlayerController _videoPlayerController;
        private GameObject _originButton;
        private GameObject _fullButton;
        private GameObject _closeButton;

        private int _fromType;
        private int _moduleIndex;
        private string _videoUrl;
        private GmTimer _gmTimer;

        public override void Open(Action closeF, Transform trs, object param) {
            if (param == null)
                return;
            var data = param as int[];
            // Needs at least two entries: data[0] is the source type and data[1] an index into
            // courseModules.
            if (data == null || data.Length < 2)
                return;

            _fromType = data[0];
            _moduleIndex = data[1];
            LoadPrefab("DlgWkAnswerVideo", closeF, trs);
        }

        public override void Clear() {
            base.Clear();
        }

        public override void OnInit(GameObject Go) {
            var obj = ((UIMod)m_Dlg).relatedGameObject;
            _popWindow = obj[0];
            _blackBg = obj[1].GetComponent<UIImage>();
            _videoPlayerController = obj[2].GetComponent<VideoPlayerController>();
            _originButton = obj[3];
            _fullButton = obj[4];
            _closeButton = obj[5];
            SetEvent(10, 100, OnCloseBtnClick);
            SetEvent(10, 200, OnClickVideoClick);
            CommonUIUtils.DoPopShowAnimation(_popWindow, _blackBg, null); //动画打开
        }

        public override void OnShow() {
            base.OnShow();
            LE_Single<LE_Event_Mgr>.Get().AddEvent("AnswerWitchModuleVideoSuccess", RefreshWitchModuleVideo);
            _closeButton.SetActive(false);
            // The close button reappears when this timer (created with 5) fires; the timer is kept
            // so Close can cancel it.
            _gmTimer = TimerManager.Instance.CreateTimer(TimerType.GameTime, false, 5, () => { _closeButton.SetActive(true); }); //定时显示关闭按钮
            _videoUrl = WkAnswerMod.Inst.CourseModuleData.courseModules[_moduleIndex].videoUrl;
            _videoPlayerController.PlayUrlVideo(_videoUrl);
        }

        public override void OnHide(int code) {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("AnswerWitchModuleVideoSuccess", RefreshWitchModuleVideo);
            base.OnHide(code);
        }

        public override void Close() {
            // Cancels a pending close-button timer so its callback does not run after the dialog
            // has closed.
            if (_gmTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_gmTimer);
                _gmTimer = null;
            }
            base.Close();
        }

        //关闭按钮事件
        private void OnCloseBtnClick(int a, object b) {
            if (_fromType == 1)
            {
                WkAnswerMod.Inst.WitchModuleVideo(WkAnswerMod.Inst.CourseModuleData.courseModules[_moduleIndex].moduleType);
            }
            else
            {
                CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
            }
        }

        //视频全屏按钮事件
        private void OnClickVideoClick(int a, object b) {
            int index = Convert.ToInt32(b);
            Debugger.LogError($"index=={index}");
            // Payload 0 shows the full-screen button and hides the original one, and any other
            // value does the reverse; the player toggles either way.
            if (index == 0)
            {
                _fullButton.SetActive(true);
                _originButton.SetActive(false);
            }
            else
            {
                _fullButton.SetActive(false);
                _originButton.SetActive(true);
            }
            _videoPlayerController.ToggleFullscreen();
        }

        private void RefreshWitchModuleVideo(object obj) {
            //接收消息
            WkAnswerMod.Inst.GetUserCourseModules();
            CommonUIUtils.DoPopCloseAnimation(_popWindow, _blackBg, Close);
        }
    }
}
