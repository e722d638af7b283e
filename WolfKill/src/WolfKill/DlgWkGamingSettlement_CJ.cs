/*
 * Plays an achievement reveal. Open stores the achievement id, and OnShow looks up its spine
 * config, loads the animation prefab, sets the description, plays an entry sound and keeps the
 * share buttons hidden. Closing is blocked until either the start animation completes or a
 * five-second timer fires; either event reveals the share buttons, and a missing config makes the
 * dialog closable at once. Sharing captures panelShare, then closes the dialog and opens the share
 * dialog with the captured texture.
 */
using Spine;
using Spine.Unity;
using System;
using WolfKill.Config;

namespace WolfKill
{
    /// <summary>
    /// 局内结算界面
    /// </summary>
    public class DlgWkGamingSettlement_CJ : DlgBase
    {
        private const string UIName = "DlgWkGamingSettlement_CJ";
        public static readonly DlgWkGamingSettlement_CJ _ins = new DlgWkGamingSettlement_CJ();
        /// <summary>
        /// Defaults to 1, and keeps the previous id when Open is called without a parameter.
        /// </summary>
        private int showCJId = 1;
        private ConfTableAchievementSpine conf = new ();

        #region UI组件
        private UnityEngine.GameObject panelShare;
        private UnityEngine.Transform rootSpine;
        private UIText txtDesc;
        private WKShare_BotBtns shareBotInfo;
        private UnityEngine.GameObject imgShareDi;
        #endregion

        /// <summary>
        /// Gate for the close button; it is reset to false on each show.
        /// </summary>
        private bool canClose;
        private GmTimer closeTimer;
        private UnityEngine.GameObject spineObj;
        private SkeletonGraphic spineAnim;

        #region 初始化
        public override void Open(Action closeF, UnityEngine.Transform trs, object param)
        {
            if (param != null)
            {
                // param must be a boxed int; any other type throws on the cast.
                showCJId = (int)param;
            }
            LoadPrefab(UIName, closeF, trs);
        }
        public override void OnInit(UnityEngine.GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        private void InitUIObjs()
        {
            var _objs = m_Dlg.relatedGameObject;
            panelShare = _objs[0];
            rootSpine = _objs[1].transform;
            txtDesc = _objs[2].GetComponent<UIText>();
            shareBotInfo = _objs[3].GetComponent<WKShare_BotBtns>();
            imgShareDi = _objs[4];
        }

        private void InitUIEvent()
        {
            SetEvent(10, -1, OnClickBtnClose);
        }

        public override void OnShow()
        {
            base.OnShow();
            canClose = false;
            SetSpineInfo();
            SetBotBtnsInfo();
            imgShareDi.SetActive(false);
        }

        public override void OnHide(int Code)
        {
            base.OnHide(Code);
        }

        public override void OnDestroy()
        {
            UnityEngine.Object.Destroy(spineObj);
            base.OnDestroy();
        }

        public override void Clear()
        {
            RemoveSpeakTimer();
            base.Clear();
        }

        private void RemoveSpeakTimer()
        {
            if (closeTimer != null)
            {
                TimerManager.Instance.RemoveTimer(closeTimer);
                closeTimer = null;
            }
        }
        #endregion

        void SetSpineInfo()
        {
            // A missing config row skips loading and lets the dialog close right away, with the
            // share buttons shown.
            conf = ConfTableAchievementSpine.Get(showCJId);
            if (conf == null)
            {
                canClose = true;
                shareBotInfo.SetShareObjVisible(true);
                Debugger.LogError($"检查配置，成就ID是{showCJId}");
                return;
            }
            ResourceManager.instance.CreateLoader(AssetType.prefab, conf.spineName, conf.spineName, OnLoad, new object[] { false });
            txtDesc.SetText(WkStrHelper.GetSafeStr(conf.textId));

            //播放成就进入音效
            IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(conf.enterAudio);
        }

        private void OnLoad(UnityEngine.Object obj)
        {
            spineObj = obj as UnityEngine.GameObject;
            spineObj.transform.parent = rootSpine;
            // This sets the world position to the origin, not the local position under rootSpine.
            spineObj.transform.position = UnityEngine.Vector3.zero;
            spineObj.transform.localScale = UnityEngine.Vector3.one;
            spineAnim = GetSpinieAnim();

            PlaySpineAnim();
        }

        //找到挂载了骨骼的对象
        Spine.Unity.SkeletonGraphic GetSpinieAnim()
        {
            UnityEngine.Transform spinieAnim = spineObj.transform.Find("SkeletonGraphic");
            if (spinieAnim != null)
            {
                SkeletonGraphic anim = spinieAnim.GetComponent<SkeletonGraphic>();
                return anim;
            }
            return null;
        }

        private void PlaySpineAnim()
        {
            // The timer starts before the null check, so the dialog still becomes closable after
            // five seconds even without a SkeletonGraphic child.
            CreateCloseTimer();
            if (spineAnim == null)
            {
                return;
            }
            // Track 0 plays the start animation once, and its completion handler switches to the
            // looping idle.
            spineAnim.AnimationState.SetAnimation(0, conf.startName, false).Complete += OnSpineAnimComplete;
        }

        private void CreateCloseTimer()
        {
            RemoveSpeakTimer();
            closeTimer = TimerManager.Instance.CreateTimer(TimerType.Second, false, 5f, () =>
            {
                canClose = true;
                shareBotInfo.SetShareObjVisible(true);
            });
        }

        //骨骼动画播放完毕  可以关闭 
        private void OnSpineAnimComplete(TrackEntry trackEntry)
        {
            canClose = true;
            shareBotInfo.SetShareObjVisible(true);
            // Unsubscribing stops the handler from firing again for this track entry.
            trackEntry.Complete -= OnSpineAnimComplete;
            spineAnim.AnimationState.SetAnimation(0, conf.idleName, true);
        }

        private void SetBotBtnsInfo()
        {
            ShareParam shareParam = new ShareParam { shareType = eShareType.Achievement };
            shareBotInfo.SetShareBtnsInfo(shareParam);
            shareBotInfo.SetShareObjVisible(false);
        }


        private void OnClickBtnClose(int conId, object obj)
        {
            if (!canClose)
            {
                return;
            }
            Close();
        }

        public void DealShare()
        {
            // The backdrop is turned on before the capture starts; OnShow turns it off again on
            // the next show.
            imgShareDi.SetActive(true);
            UIManager.instance.StartCoroutine(WKShareMod.Inst.CaptureRegion(panelShare, ScreenShotCallBack));
        }

        #region 截图回调
        void ScreenShotCallBack(UnityEngine.Texture2D texture, string sharePngPath)
        {
            Close();
            ShareAchievement(texture);
        }

        void ShareAchievement(UnityEngine.Texture2D texture)
        {
            ShareParam shareParam = new ShareParam { shareType = eShareType.Achievement, texture = texture };
            DlgWKShare._ins.Open(null, null, shareParam);
        }
        #endregion
    }
}
