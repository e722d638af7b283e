/*
 * Plays the end-of-stage result scene for the current user: it shows the user's avatar, then a win
 * or lose timeline, and finally returns to the main JinBiaoSai view. OnShow registers the
 * AvatarDataLoad and PlayActorTimeLine events, which OnHide removes, and starts ShowActor with a
 * fallback timer that closes the dialog if nothing progresses. Avatar data arriving through the
 * event is parsed into playerDataSc and used to build the actor, and the timeline event then swaps
 * the camera and plays the timeline. Every exit goes through CloseFunc, which undoes the camera
 * and scene changes, stops any timeline and opens the main view.
 */
using IxsaRa;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkJinBiaoSai_Win : DlgBase
    {
        private const string UIName = "DlgWkJinBiaoSai_Win";

        public static readonly DlgWkJinBiaoSai_Win _ins = new DlgWkJinBiaoSai_Win();
        private UIText txtClose;
        /// <summary>
        /// Gate for the mask click; it is set only after the timeline stops or cannot play.
        /// </summary>
        private bool canClose;

        /// <summary>
        /// Set once the timeline path has changed the camera, so CloseFunc knows it must restore
        /// it.
        /// </summary>
        private bool hideScenePrefab;
        /// <summary>
        /// Id returned by PlayTimeLine; 0 means there is nothing to stop.
        /// </summary>
        private int timeLineID;
        int curSeasonId;
        
        private PlayerDataSC playerDataSc;
        private CommonAvatarModel avatarModel;
        private GmTimer avatarTimer;
        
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

        private void InitUIObjs()
        {
            var relatedObjs = m_Dlg.relatedGameObject;
            txtClose = relatedObjs[0].GetComponent<UIText>();
        }
        
        private void InitUIEvent()
        {
            SetEvent((int)WK_TableAttribute.ENUM_UIEventID.OnClick, (int)DlgWkJinBiaoSai_Win_Event.MASK_RAYCAST, OnClickBtnClose);            
        }
        
        public override void OnShow()
        {
            base.OnShow();

            // Paired with DelEventMgr in OnHide so the handlers are registered once per show.
            InitEventMgr();
            
            curSeasonId = 1;
            canClose = false;
            hideScenePrefab = false;
            txtClose.gameObject.SetActive(false);
            
            ShowActor();
        }
        
        private void InitEventMgr()
        {
            LE_Single<LE_Event_Mgr>.Get().AddEvent("AvatarDataLoad", OnAvatarDataLoad);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("PlayActorTimeLine", PlayTimeLine);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            DelEventMgr();
        }

        private void DelEventMgr()
        {
            LE_Single<LE_Event_Mgr>.Get().DelEvent("AvatarDataLoad", OnAvatarDataLoad);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("PlayActorTimeLine", PlayTimeLine);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Clear()
        {
            base.Clear();
        }

        private void ShowActor()
        {
            RemoveSpeakTimer();
            // Fallback: if this non-looping timer (value 5) fires before the timeline starts, the
            // dialog closes anyway; PlayTimeLine removes it. A missing CommonAvatarModel closes
            // the dialog at once.
            avatarTimer = TimerManager.Instance.CreateTimer(TimerType.Once, loop: false, 5, () =>
            {
                CloseFunc();
            });
            avatarModel = m_Dlg.GetComponent<CommonAvatarModel>();
            if (avatarModel != null)
            {
                avatarModel.PLAYER_POS = Vector3.zero;
                avatarModel.ShowActor(Selrevio.Const.Store.userData.uid, true);
            }
            else
            {
                CloseFunc();
            }
        }

        
        private void RemoveSpeakTimer()
        {
            if (avatarTimer != null)
            {
                TimerManager.Instance.RemoveTimer(avatarTimer);
                avatarTimer = null;
            }
        }
        
        private void HideActor()
        {
            RemoveSpeakTimer();
            if (avatarModel != null)
            {
                avatarModel.HideActor();
                avatarModel = null;
            }
        }
        
        private void OnAvatarDataLoad(object obj)
        {
            Debugger.LogError("OnAvatarDataLoad");
            AvatarNetData avatarNetData = obj as AvatarNetData;
            if (avatarNetData != null)
            {
                // The scale is set before CreateActor so the new actor is built with it.
                SetAvatarScale(avatarNetData.Data);
                CreateActor(avatarNetData.Data);
            }
        }
        private void SetAvatarScale(string str)
        {
            playerDataSc = DressDataBase<PlayerDataSC>.FromJson(str);
            int sex = AvatarManager.GetSex(playerDataSc);
            // Sex 1 resets ManScale to one; any other value resets WomanScale.
            if (sex == 1)
            {
                avatarModel.ManScale = Vector3.one;
            }
            else
            {
                avatarModel.WomanScale = Vector3.one;
            }
        }
        
        private void CreateActor(string str)
        {
            if (avatarModel != null)
            {
                avatarModel.CreateActor(str);
            }
        }
        
        public void PlayTimeLine(object obj)
        {
            // Without a model or parsed avatar data the timeline cannot run, so the dialog marks
            // itself closable and closes right away.
            if (avatarModel == null || playerDataSc == null)
            {
                canClose = true;
                CloseFunc();
                return;
            }
            Debugger.LogError("==========DlgWkJinBiaoSai_Win=====PlayTimeLine====");
            RemoveSpeakTimer();
            
            hideScenePrefab = true;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ChangeCameraInfo", new object[]{true, curSeasonId});
            
            var   timelineName = GetTimelineName();
            // If the timeline asset is not available (checked with type 2), OnStopTimeline closes
            // the dialog as if playback had ended.
            if (!WK_GameUpdateMod.Inst.CheckResAbOnLoad(timelineName, 2))
            {
                OnStopTimeline();
                return;
            }

            // OnStopTimeline is handed over as the end callback, and OnTimelineLoad enters the
            // SAISHI game state once the timeline has loaded.
            timeLineID = JinBiaoSaiTimeLineMod.Inst.PlayTimeLine(timelineName, avatarModel.ActorEntity,
                playerDataSc, true, OnStopTimeline, OnTimelineLoad);

        }
        
        private string GetTimelineName()
        {
            var timelineName = "jinbiaosai_jinji_timeline_win_1";
            // A Session outside 1..3 falls back to 1, so Session 5 with Win 0 gives
            // jinbiaosai_jinji_timeline_lose_1 and Session 2 with Win 3 gives
            // jinbiaosai_jinji_timeline_win_2; with no info the name stays win_1.
            if (JinBiaoSaiMod.Inst.kJinjiInfo != null)
            {
                curSeasonId = JinBiaoSaiMod.Inst.kJinjiInfo.Session;
                if (curSeasonId < 1 || curSeasonId > 3)
                {
                    curSeasonId = 1;
                }
                if (JinBiaoSaiMod.Inst.kJinjiInfo.Win > 0)
                {
                    timelineName = $"jinbiaosai_jinji_timeline_win_{curSeasonId}";
                }
                else
                {
                    timelineName = $"jinbiaosai_jinji_timeline_lose_{curSeasonId}";
                }
            }
            return timelineName;
        }
        
        private void OnTimelineLoad()
        {
            GameState.EnterState(EWKStates.SAISHI);
        }
        
        private void OnStopTimeline()
        {
            canClose = true;
            // Cleared before CloseFunc so it does not call StopTimeLine again for a timeline that
            // has already finished.
            this.timeLineID = 0;
            CloseFunc();
        }
        
        private void OnClickBtnClose(int conId, object obj)
        {
            if (!canClose)
            {
                return;
            }
            CloseFunc();
        }
        
        private void CloseFunc()
        {
            HideActor();
            // The camera and scene prefab are restored only if PlayTimeLine changed them.
            if (hideScenePrefab)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ChangeCameraInfo", new object[]{false, 0});
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ChangeScenePrefabStatus", true);
                ForceChangeCameraInfo();
            }
            if (timeLineID > 0)
            {
                JinBiaoSaiTimeLineMod.Inst.StopTimeLine(timeLineID);
                timeLineID = 0;
            }
            Close();
            JinBiaoSaiMod.Inst.needShowWin = false;
            JinBiaoSaiMod.Inst.OpenJinbiaosaiMain();
        }
        
        private void ForceChangeCameraInfo()
        {
            // Finds the scene object named UrpMainCamera, takes the camera its Cinemachine brain
            // outputs to, and writes a fixed position, a 4.94 degree pitch, unit scale and a field
            // of view of 38.
            var mainCamera = GameObject.Find("UrpMainCamera").GetComponent<Cinemachine.CinemachineBrain>().OutputCamera;
            var transCamera = mainCamera.transform;
            transCamera.position = new Vector3(0, 2.56f, -4.1f);

            var rotation3 = Quaternion.Euler(new Vector3(4.94f, 0, 0));
            transCamera.rotation = rotation3;
            transCamera.localScale = Vector3.one;
            mainCamera.fieldOfView = 38;
        }
    }
}
