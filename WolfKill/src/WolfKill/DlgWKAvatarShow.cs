/*
 * Dialog that previews an avatar outfit, given a dress id. Open stores the id. OnInit binds the
 * related objects by index. OnShow sends a message and then calls SetCharacter. SetCharacter shows
 * loading and loads the background prefab through ChangeScene; the callback of that load hands the
 * model resources to SAvatarShow3D. When every part has loaded, OnAllPartLoadOK hides loading. If
 * the config has a timeline, PlayAnimOrTimeline plays it. Until then the model is parked at 999 on
 * every axis, and delayActive moves it back to the origin one frame after the timeline's second
 * callback. OnShow and OnHide send the same message, differing only in a false or true flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using Common;
using Common.Config;
using Newtonsoft.Json;
using SelveVia;
using IxsaRa;
using DG.Tweening;

namespace WolfKill
{
    public class DlgWKAvatarShow : DlgBase
    {
        /// <summary>
        /// Shared instance used by other dialogs, for example DlgWKItemTips opens the preview
        /// through it.
        /// </summary>
        public static readonly DlgWKAvatarShow _ins = new DlgWKAvatarShow();
        const string UIName = "DlgWKAvatarShow";
        
        private SAvatarShow3D role3D;
        
        private Transform objRoot;
        private UI3DShow u_Role3D;
        private Transform cameraPos_fullScreen;
        public Transform stageRoot;

        //镜头相关
        public Transform U3DShowCameraTrans;
        public CinemachineVirtualCamera U3DShowCamera;
        public ConfAvatarCharacter curConfCharacter;
        private ISKActorEntity _actorEntity;
        private Coroutine _currentCoroutine;
        private int curTimeLineID;
        private string _lastTrigger;
    	private int dressId;

        public override void Open(Action closeF, Transform trs, object param)
        {
    	    // Convert.ToInt32 turns a null param into 0 and throws on values it cannot convert.
    	    // The id is looked up later in OnShow.
    	    dressId =Convert.ToInt32(param);
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            // The indexes must match the order of relatedGameObject in the prefab. Index 5
            // supplies both the camera transform and its CinemachineVirtualCamera.
            GameObject[] agos = m_Dlg.relatedGameObject;
            objRoot = agos[0].transform;
            
            u_Role3D = agos[1].GetComponent<UI3DShow>();
            cameraPos_fullScreen = agos[2].transform;
            stageRoot = agos[3].transform;
            role3D = agos[4].GetComponent<SAvatarShow3D>();
            U3DShowCameraTrans = agos[5].transform;
            U3DShowCamera = agos[5].GetComponent<CinemachineVirtualCamera>();
            
            
            role3D.onAllPartLoadOK = OnAllPartLoadOK;
    	    SetEvent((int)UIEventType.Click, (int)UIGOJumpName.close, OnClickClose);
    	    SetEvent((int)UIEventType.Click, 100, OnClickBuy);// 购买
        }

        void OnAllPartLoadOK()
        {
    	    CommonUIUtils.HideLoading();
    		// Without an act_timeline the model was never parked away in SetCharacter, so nothing
    		// needs to bring it back.
    		if (!string.IsNullOrEmpty(curConfCharacter.act_timeline))
    		{
    			this.PlayAnimOrTimeline(curConfCharacter);
    		}
        }
        private void PlayTrigger(string triggerName)
        {
            // Stopping the running coroutine first means only one trigger sequence is in flight at
            // a time. The coroutines run on Boot.instance.
            if (_actorEntity == null || _actorEntity.GameObject == null) return;
            // 中断之前的协程
            if (_currentCoroutine != null)
            {
                Boot.instance.StopCoroutine(_currentCoroutine);
            }

            _currentCoroutine = Boot.instance.StartCoroutine(PlayTriggerCoroutine(triggerName));
        }

        IEnumerator PlayTriggerCoroutine(string triggerName)
        {
            // The animators are collected once, before the one-frame wait, and the same array is
            // used after it.
            Animator[] animators = _actorEntity.GameObject.GetComponentsInChildren<Animator>();

            // 清除上个动画的触发器
            if (!string.IsNullOrEmpty(_lastTrigger))
            {
                for (int i = 0;i < animators.Length; i++)
                {
                    // Resetting the previous trigger on every animator keeps a trigger that has
                    // not been consumed from firing together with the new one.
                    animators[i].ResetTrigger(_lastTrigger);
                }
                // 重置动画
                _lastTrigger = null;
            }

            // 等待下一帧
            yield return null;
            // The actor may be removed during the wait. Equals(null) also catches a destroyed
            // Unity object whose C# reference is not null.
            if (_actorEntity == null || _actorEntity.GameObject == null || _actorEntity.GameObject.Equals(null))
                yield break;


            for (int i = 0; i < animators.Length; i++)
            {
                animators[i].SetTrigger(triggerName);
            }

            // 记录最新的触发器名
            _lastTrigger = triggerName;
        }

        void SetCharacter(ConfAvatarCharacter data)
        {
            curConfCharacter = data;
            if (!string.IsNullOrEmpty(curConfCharacter.act_timeline))
            {
                // Parks the model far away so it is not seen before the timeline starts.
                // delayActive later restores it to Vector3.zero.
                this.role3D.transform.localPosition = Vector3.one*999f;
            }
            CommonUIUtils.ShowLoading(15);
            // A bgname of 0 falls back to background config 1. The callback runs only after the
            // background prefab has loaded without error.
            ChangeScene(ConfAvatarBG.Get(data.bgname == 0?1:data.bgname), () =>
            {
                string modelName;
                List<AvatarTabData> tabList;
                List<string> pathList;
                AvatarManager.SetAvatarCharacterData(data,out modelName,out tabList,out pathList);
                role3D.SetModelRes(modelName, tabList, pathList);
                // The entity is taken from role3D right after SetModelRes and is later used by
                // PlayTrigger.
                _actorEntity = role3D.actorEntity;
            });
        }
    	
        #region 播放之前的动作
        void PlayAnimOrTimeline(ConfAvatarCharacter conf)
        {
            // Stops the timeline from an earlier call by its stored id before a new one starts.
            WKTimelineMgr.instance.StopTimeLine(curTimeLineID);
            // Auto-rotation is off while the timeline plays. The first callback sets it back to
            // 15.
            u_Role3D.rotateSpeed = 0f;
            curTimeLineID = WKTimelineMgr.instance.PlayTimeLine(conf.act_timeline, u_Role3D, role3D.actorEntity, () =>
            {
                u_Role3D.rotateSpeed = 15;
            }, EAvatarPartType.BODY, true, () =>
            {
                // The second callback starts delayActive on UIManager, which un-parks the model
                // one frame later.
                UIManager.instance.StartCoroutine(delayActive());
            });
        }
        #endregion

        /// <summary>
        /// 修改场景
        /// </summary>
        public void ChangeScene(ConfAvatarBG conf, Action action = null)
        {
            ResourceManager.instance.CreateLoader(AssetType.GameObj, conf.prefab_name, conf.prefab_name, (UnityEngine.Object obj) =>
            {
               // On a failed load the action is not invoked, so the model is never set up for this
               // dialog.
               if(obj == null)
               {
                   Debugger.LogError("加载 " + conf.prefab_name + " == null");
                   return;
               }

               // The action runs before the prefab is placed, so the model setup starts first.
               action?.Invoke();

                GameObject gao = obj as GameObject;
                gao.transform.parent = stageRoot;
                // Both position and angle must hold at least three elements. The scale from the
                // config is applied evenly on all axes.
                gao.transform.localPosition = new Vector3(conf.position[0], conf.position[1], conf.position[2]);
                gao.transform.localScale = Vector3.one*conf.scale;
                gao.transform.localEulerAngles = new Vector3(conf.angle[0], conf.angle[1], conf.angle[2]);
            });
        }

        public override void OnShow()
        {
    	    base.OnShow();
            // The message id is the hash code of -90009 cast unchecked to AgoraEventCode. The
            // payload is JSON for the list ["Wolf"] with the flag false; OnHide sends the same
            // list with true.
            AMessageEvent.DoMessageStr(unchecked((AgoraEventCode)(-90009)).GetHashCode(), JsonConvert.SerializeObject(new AMessageStruct<List<string>,bool>(new List<string>(){"Wolf"}, false)));
            
    	    
    	    ConfAvatarCharacter data = ConfAvatarCharacter.Get(dressId);
    	    SetCharacter(data);
        }

        IEnumerator delayActive()
        {
    	    // Waits one frame before un-parking the model.
    	    yield return null;
    	    role3D.transform.localPosition = Vector3.zero;
        }

        public override void OnHide(int Code)
        {
            AMessageEvent.DoMessageStr(unchecked((AgoraEventCode)(-90009)).GetHashCode(), JsonConvert.SerializeObject(new AMessageStruct<List<string>,bool>(new List<string>(){"Wolf"}, true)));
            base.OnHide(Code);
        }
    	
        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        void OnClickBuy(int a,object b)
        {
        }
        void OnClickClose(int a, object b)
        {
            Close();
        }
    }
}
