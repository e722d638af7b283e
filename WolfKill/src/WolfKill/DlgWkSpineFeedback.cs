/*
 * A singleton overlay that shows one full-screen Spine effect per open, such as a day/night
 * change, a peaceful night or day, a heartbeat, lovers or a skill box. Open refuses while either
 * settlement dialog is open, on a null parameter or on the NONE type. Otherwise it stores the type
 * and loads the prefab. OnShow dispatches on that type to a method that hides the background, may
 * play a sound and calls LoadOneSpineAnimation. That call loads the effect prefab asynchronously
 * and starts a timer that clears the loaders and closes the dialog after the given seconds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine.UI;

namespace WolfKill
{
    public partial class DlgWkSpineFeedback : DlgBase
    {
        public static DlgWkSpineFeedback _ins = new DlgWkSpineFeedback();
        
        /// <summary>
        /// Holds the loaders created for this showing. ClearDayNightLoaders clears each one and
        /// empties the list before closing.
        /// </summary>
        private List<ResLoader> _dayNightLoaders = new List<ResLoader>();
        private int _spineType;
        /// <summary>
        /// Only one close timer exists at a time: each new load removes the previous one, and
        /// OnHide removes it too.
        /// </summary>
        private GmTimer mTimer;
        private GameObject _bg;
        private GameObject _spineRoot;

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            if (DlgWkGamingSettlementResultTip._ins.m_OnOpen || DlgWkGamingSettlement._ins.m_OnOpen)
                return;

            if (param == null)
                return;

            // param may be any value Convert.ToInt32 accepts, such as a boxed int or enum.
            _spineType = Convert.ToInt32(param);
            if (_spineType == (int)DayNightChangeSpineType.NONE)
                return;
            
            LoadPrefab("DlgWkSpineFeedback",closeF, trs);
        }
        
        public override void OnInit(GameObject Go)
        {
            var objs = m_Dlg.relatedGameObject;
            _bg = objs[0];
            _spineRoot = objs[1];
        }
        
        public override void OnShow()
        {
            base.OnShow();
            DealFeedBack();
        }
        
        private void DealFeedBack()
        {
            switch (_spineType)
            {
                case (int)DayNightChangeSpineType.PEACE_NIGHT:
                    PlayPeaceNight();
                    break;
                case (int)DayNightChangeSpineType.DAY_NIGHT_CHANGE:
                    SetDayNightChangeSpine();
                    break;
                case (int)DayNightChangeSpineType.GROUP_HEARTBEAT:
                    SetHeartBeatSpine();
                    break;
                case (int)DayNightChangeSpineType.PEACE_DAY:
                    PlayPeaceDay();
                    break;
                case (int)DayNightChangeSpineType.FALL_LOVER:
                    ShowLovers();
                    break;
                case (int)DayNightChangeSpineType.GIVE_SKILL:
                    ShowSkillBoxSpine();
                    break;
                // Any other type loads nothing and starts no close timer.
                default:
                    break;
            }
        }
        
        public override void OnHide(int Code)
        {
            if (mTimer != null)
            {
                TimerManager.Instance.RemoveTimer(mTimer);
            }

            mTimer = null;
            base.OnHide(Code);
        }

        void ClearDayNightLoaders()
        {
            if (_dayNightLoaders != null)
            {
                for (var i = 0; i < _dayNightLoaders.Count; i++)
                {
                    _dayNightLoaders[i].Clear();
                }
                _dayNightLoaders.Clear();
            }

            if (_bg != null)
            {
                _bg.SetActive(false);
            }
            Close();
        }

        #region 平安天页面

        public void PlayPeaceDay()
        {
            _bg.SetActive(false);
            LoadOneSpineAnimation(_spineRoot.transform, "PeaceDaySpine", Vector3.zero, 3f, "animation");
        }
        #endregion

        #region 平安夜

        public void PlayPeaceNight()
        {
            _bg.SetActive(false);
            LoadOneSpineAnimation(_spineRoot.transform, "PeaceNightSpine", Vector3.zero, 2f, "animation");
        }
        #endregion
        
        #region 昼夜转换
        private void SetDayNightChangeSpine()
        {
            _bg.SetActive(false);

            // TimeStage Day plays the day animation and Night the night one. Any other stage
            // closes the dialog at once.
            var tempState = IxsaRa.Singleton<TableBoardMod>.Inst.CurTableBoard.TimeStage;
            if (tempState != PBTimeStageEnum.Day && tempState != PBTimeStageEnum.Night)
            {
                //除此以外，不播放任何特效
                Close();
                return;
            }

            var isNextDay = tempState == PBTimeStageEnum.Day;
            LoadOneSpineAnimation(_spineRoot.transform, "DayNightChangeSpine", Vector3.zero, 2f,
                isNextDay ? "day" : "night");
        }
        #endregion

        private void LoadOneSpineAnimation(Transform parent, string prefab, Vector3 pos, float showTime,
            string animation)
        {
            // The callback runs when the asset has loaded. If the parent has been destroyed by
            // then, the new object is destroyed instead of shown.
            var loader = ResourceManager.instance.CreateLoader(AssetType.Prefab, prefab, prefab, (obj) =>
            {
                var prefabGo = obj as GameObject;
                if (parent == null)
                {
                    GameObject.Destroy(prefabGo);
                    return;
                }

                prefabGo.SetActive(true);
                prefabGo.transform.SetParent(parent);
                prefabGo.transform.localScale = Vector3.one;
                prefabGo.transform.localPosition = pos;

                var spineAnimation = prefabGo.GetComponent<SkeletonGraphic>();
                if (spineAnimation != null)
                {
                    // AddAnimation queues the clip on track 0 with no delay, and it plays once.
                    spineAnimation.AnimationState.AddAnimation(0, animation, false, 0);
                }

                if (mTimer != null)
                {
                    TimerManager.Instance.RemoveTimer(mTimer);
                }

                // Each load replaces the close timer, so the last-loaded effect's showTime decides
                // when ClearDayNightLoaders closes the dialog.
                mTimer = TimerManager.Instance.CreateTimer(TimerType.PlayCount, false, showTime,
                    ClearDayNightLoaders);
            }, new object[] { false });
            _dayNightLoaders.Add(loader);
        }
        
        /// <summary>
        /// 播放心动Spine
        /// </summary>
        private void SetHeartBeatSpine()
        {
            _bg.SetActive(false);
            // The sound is played by name before the prefab starts loading, so it can begin before
            // the animation appears.
            IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio("xindonggaobai");
            LoadOneSpineAnimation(_spineRoot.transform, "HeartBeatSpine", Vector3.zero, 2.5f, "xindong");
        }
        
        private void ShowLovers()
        {
            _bg.SetActive(false);
            IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio("qinglvgongshi");
            LoadOneSpineAnimation(_spineRoot.transform, "ShowLoversSpine", Vector3.zero, 2.5f, "xindong");
        }
        
        private void ShowSkillBoxSpine()
        {
            _bg.SetActive(false);
            IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio("tianjiangbaoxiang");
            LoadOneSpineAnimation(_spineRoot.transform, "SkillBoxSpine", Vector3.zero, 2.5f, "animation");
        }
    }
}
