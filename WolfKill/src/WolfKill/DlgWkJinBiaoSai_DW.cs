/*
 * Shows the result of one ranked match as a rank-badge dialog: an upward or downward star change,
 * a protected rank, a rank change or a season result. Open stores the effect list taken from the
 * server message, and OnShow then runs a fixed sequence: it hides the main view, picks one effect
 * to display, starts its Spine and Animation clips, and shows the extra-star panel when it
 * applies. Each animation path ends by turning on the close button, either in a Spine Complete
 * callback or right away when there is nothing to play. Clicking close sends the events that
 * restore the main view, then closes the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Game;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Animation = UnityEngine.Animation;
using Spine.Unity;
using TMPro;
namespace WolfKill
{
    public class DlgWkJinBiaoSai_DW : DlgBase
    {
        /// <summary>
        /// Codes compared against ContestFightStarEffect.EffectId; PlayDWSpineAnim picks its
        /// animation path with a switch on them.
        /// </summary>
        private enum effectType
        {
            StarUp = 1,   //升星
            StarDown = 2, //降星
            DWProtect = 3, //保级
            DWChange = 4, //升段
            SJResult = 5, //赛季结算 
        }

        /// <summary>
        /// 升星动画组件名字
        /// </summary>
        private List<string> StarUpAnimList = new List<string>()
        {
            "jinbiaosai_sj_starup_1",
            "jinbiaosai_sj_starup_2",
            "jinbiaosai_sj_starup_3"
        };
        /// <summary>
        /// 降星动画组件名字
        /// </summary>
        string starDownAnim = "jinbiaosai_sj_stardown_1";

        private const string UIName = "DlgWkJinBiaoSai_DW";
        private GameObject groupStarUp;
        private Animation groupStarUpAnim;
        private SkeletonGraphic spineStarUp;
        private UIText txtStarUp1;
        private UIText txtStarUp2;
        private UIText txtStarUp3;
        private UIText txtStarUp4;
        private UIText txtStarIdle;

        private GameObject groupStarDown;
        private Animation groupStarDownAnim;
        private SkeletonGraphic spineStarDown;
        private UIText txtStarDown1;
        private UIText txtStarDown2;

        private GameObject spineDWObj;
        private SkeletonGraphic spineDW;

        /// <summary>
        /// Order matters: index i shows BeforeStar + i in SetStarUpText, so the texts must be added
        /// from first to fourth.
        /// </summary>
        private List<UIText> starUpTextList = new List<UIText>();
        private List<UIText> starDownTextList = new List<UIText>();
        GameObject btnCloseObj;

        private UIText txtDw;   //段位
        private GameObject panelDWUp;
        private Transform panelDWUpTrans;
        private UIText txtStar;  //显示段位 额外增加了一个段位星

        /// <summary>
        /// The single effect chosen by PreDealEffectInfo; every Play method and CheckShowPanelDWUp
        /// reads from it.
        /// </summary>
        private ContestFightStarEffect curInfo = null;
        /// <summary>
        /// When param is null, Open leaves this list as it was.
        /// </summary>
        Google.Protobuf.Collections.RepeatedField<ContestFightStarEffect> starEffectInfo = null;

        public static readonly DlgWkJinBiaoSai_DW _ins = new DlgWkJinBiaoSai_DW();

        public DlgWkJinBiaoSai_DW()
        {
        }

        /// <summary>
        /// Keeps only the FightStarEffect list from the message, and only when a param is passed;
        /// the prefab is loaded after that.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            if (param != null)
            {
                SCWWFightStarUpdate info = param as SCWWFightStarUpdate;
                starEffectInfo = info.FightStarEffect;
            }
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        /// <summary>
        /// Fixes the meaning of each prefab relatedGameObject slot from 0 to 15, so reordering the
        /// prefab's list requires changing these indices. Every effect part starts hidden, and the
        /// Play methods turn on only what their path needs.
        /// </summary>
        void InitUIObjs()
        {
            GameObject[] objs = m_Dlg.relatedGameObject;
            groupStarUp = objs[0];
            groupStarUpAnim = groupStarUp.GetComponent<Animation>();
            spineStarUp = objs[1].GetComponent<SkeletonGraphic>();
            txtStarUp1 = objs[2].GetComponent<UIText>();
            txtStarUp2 = objs[3].GetComponent<UIText>();
            txtStarUp3 = objs[4].GetComponent<UIText>();
            txtStarUp4 = objs[5].GetComponent<UIText>();
            txtStarIdle = objs[6].GetComponent<UIText>();

            groupStarDown = objs[7];
            groupStarDownAnim = groupStarDown.GetComponent<Animation>();
            spineStarDown = objs[8].GetComponent<SkeletonGraphic>();
            txtStarDown1 = objs[9].GetComponent<UIText>();
            txtStarDown2 = objs[10].GetComponent<UIText>();

            spineDWObj = objs[11];
            spineDW = spineDWObj.GetComponent<SkeletonGraphic>();
            btnCloseObj = objs[12];

            txtDw = objs[13].GetComponent<UIText>();

            panelDWUp = objs[14];
            panelDWUpTrans = panelDWUp.transform;
            txtStar = objs[15].GetComponent<UIText>();

            groupStarUp.SetActive(false);
            groupStarDown.SetActive(false);
            spineDWObj.SetActive(false);
            btnCloseObj.SetActive(false);
            txtStarIdle.gameObject.SetActive(false);
            txtStarUp1.gameObject.SetActive(false);
            txtStarUp2.gameObject.SetActive(false);
            txtStarUp3.gameObject.SetActive(false);
            txtStarUp4.gameObject.SetActive(false);
            txtStarDown1.gameObject.SetActive(false);
            txtStarDown2.gameObject.SetActive(false);
            txtDw.gameObject.SetActive(false);
            panelDWUp.gameObject.SetActive(false);

            // The lists are cleared before they are refilled, so they hold exactly four up texts
            // and two down texts.
            starUpTextList.Clear();
            starUpTextList.Add(txtStarUp1);
            starUpTextList.Add(txtStarUp2);
            starUpTextList.Add(txtStarUp3);
            starUpTextList.Add(txtStarUp4);

            starDownTextList.Clear();
            starDownTextList.Add(txtStarDown1);
            starDownTextList.Add(txtStarDown2);
        }

        void InitUIEvent()
        {
            this.SetEvent((int)Defined.UI_EVENT_TAKE.UI_EVENT_CLICK, -1, this.OnClickBtnClose);
        }

        /// <summary>
        /// The main-view status event is sent with false here and with true in OnClickBtnClose, so
        /// every opening must end in that close. With a null or empty list nothing animates, and
        /// the close button is shown straight away so the dialog can still be dismissed.
        /// </summary>
        public override void OnShow()
        {
            base.OnShow();
            LE_Event_Mgr.Get().DispatchEvent("JinBiaoSai_SetMainViewStatus", false);
            if (starEffectInfo == null || starEffectInfo.Count < 1)
            {
                Debugger.LogError("==========DlgWkJinBiaoSai_DW=====OnShow==11111==");
                btnCloseObj.SetActive(true);
                return;
            }
            Debugger.LogError("==========DlgWkJinBiaoSai_DW=====OnShow==2222==");
            PreDealEffectInfo();
            PlayDWSpineAnim();
            CheckShowPanelDWUp();
        }

        /// <summary>
        /// 预先处理段位列表中的信息
        /// 可能存在多条特效框, 统一为一条return框
        /// </summary>
        void PreDealEffectInfo()
        {
            Debugger.LogError("==========DlgWkJinBiaoSai_DW=====PreDealEffectInfo====");
            // The loop keeps the last DWChange entry and the last StarUp entry. When both exist,
            // the StarUp star counts are copied into the DWChange entry, so the rank-change path
            // can also show the stars gained. Example: [StarUp 3→5, DWChange 0→0] gives curInfo =
            // DWChange with BeforeStar 3 and AfterStar 5. Otherwise the first entry is used
            // whatever its type.
            ContestFightStarEffect star1ChangeInfo = null;
            ContestFightStarEffect star4ChangeInfo = null;
            for (int i = 0; i < starEffectInfo.Count; i++)
            {
                if (starEffectInfo[i].EffectId == (int)effectType.DWChange)
                {
                    star4ChangeInfo = starEffectInfo[i];
                }
                else if (starEffectInfo[i].EffectId == (int)effectType.StarUp)
                {
                    star1ChangeInfo = starEffectInfo[i];
                }
            }
            if (star4ChangeInfo != null && star1ChangeInfo != null)
            {
                // This writes into the message objects in the list, not into copies.
                star4ChangeInfo.BeforeStar = star1ChangeInfo.BeforeStar;
                star4ChangeInfo.AfterStar = star1ChangeInfo.AfterStar;
                curInfo = star4ChangeInfo;
            }
            else
            {
                curInfo = starEffectInfo[0];
            }
        }

        public override void OnHide(int Code)
        {
            this.starUpTextList.Clear();
            this.starDownTextList.Clear();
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

        /// <summary>
        /// 播放段位spine动画
        /// </summary>
        void PlayDWSpineAnim()
        {
            Debugger.LogError("==========DlgWkJinBiaoSai_DW=====PlayDWSpineAnim====");
            // An EffectId outside 1–5 matches no case, so no animation is started from here.
            switch (curInfo.EffectId)
            {
                case (int)effectType.StarUp:  //升星特效
                    PlayStarEnterSpineAnim(true);
                    break;
                case (int)effectType.StarDown: //降星特效
                    PlayStarEnterSpineAnim(false);
                    break;
                case (int)effectType.DWProtect://保级
                    PlayDWProtectSpineAnim();
                    break;
                case (int)effectType.DWChange:  //段位升降级
                    PlayDWChangeSpineAnim();
                    break;
                case (int)effectType.SJResult: //赛季结算
                    PlaySJResultSpineAnim();
                    break;
            }
        }
        /// <summary>
        /// 播放段位spine动画入场动画
        /// </summary>
        void PlayDWStartSpineAnim()
        {
            LogError_JBSDW("========播放段位入场Spine动画========");
            spineDWObj.SetActive(true);
            // Chooses the low or high badge clip set by the star count after the match. Example:
            // AfterStar 29 plays start1 and then idle1, while AfterStar 30 plays start2 and then
            // idle2.
            bool isLowerStar = curInfo.AfterStar < 30;
            string animStr = isLowerStar ? "start1" : "start2";
            IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio("jinbiaosai_duanwei_show");
            // Non-looping on track 0, so Complete fires once and moves to the matching looped idle
            // clip.
            TrackEntry trackEntry = spineDW.AnimationState.SetAnimation(0, animStr, false);
            if (isLowerStar)
            {
                trackEntry.Complete += OnSpineDWStartComplete_L;
            }
            else
            {
                trackEntry.Complete += OnSpineDWStartComplete_H;
            }
        }
        void OnSpineDWStartComplete_L(TrackEntry trackEntry)
        {
            // Removing the handler first keeps it from staying attached to this entry after it has
            // run once.
            trackEntry.Complete -= OnSpineDWStartComplete_L;
            PlayDWIdleSpineAnim("idle1");
            btnCloseObj.SetActive(true);
            LogError_JBSDW("==========btnCloseObj=======循环播放待机1======");
        }
        void OnSpineDWStartComplete_H(TrackEntry trackEntry)
        {
            trackEntry.Complete -= OnSpineDWStartComplete_H;
            PlayDWIdleSpineAnim("idle2");
            btnCloseObj.SetActive(true);
            LogError_JBSDW("==========btnCloseObj=======循环播放待机2======");
        }
        void PlayDWIdleSpineAnim(string animName)
        {
            // Setting track 0 replaces whatever clip is on it, and passing true makes the idle
            // clip loop until the dialog closes.
            spineDW.AnimationState.SetAnimation(0, animName, true);
        }

        /// <summary>
        /// 播放段位保级动画
        /// </summary>
        void PlayDWProtectSpineAnim()
        {
            LogError_JBSDW("==========播放段位保护动画==========");
            PlayStarIdleSpineAnim();
            PlayDWStartSpineAnim();
        }

        /// <summary>
        /// Reuses the star-down group to show a still AfterStar count. Both down texts are hidden
        /// so that only the idle number is visible, and it is shared by the protected-rank and
        /// season-result paths.
        /// </summary>
        void PlayStarIdleSpineAnim()
        {
            groupStarDown.SetActive(true);
            txtStarIdle.SetText(curInfo.AfterStar.ToString());
            txtStarIdle.gameObject.SetActive(true);
            starDownTextList[0].gameObject.SetActive(false);
            starDownTextList[1].gameObject.SetActive(false);
            TrackEntry entry = spineStarDown.AnimationState.SetAnimation(0, "start1", false);
            entry.Complete += OnStarIdleSpineComplete;
        }

        void OnStarIdleSpineComplete(TrackEntry trackEntry)
        {
            // Only detaches itself; nothing else follows the star-idle clip.
            trackEntry.Complete -= OnStarIdleSpineComplete;
        }

        /// <summary>
        /// 播放段位升降动画
        /// </summary>
        void PlayDWChangeSpineAnim()
        {
            LogError_JBSDW("==========播放升段动画==========");

            // spineStarUp is set here while its group is still hidden; the group becomes visible
            // when the text coroutine fires one second later.
            spineStarUp.AnimationState.SetAnimation(0, "start1", false);
            PlayStarUpTextAnim();
            LogError_JBSDW("==========先播放蓝色段位入场动画==========");
            spineDWObj.SetActive(true);
            IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio("jinbiaosai_duanwei_show");
            // The badge enter clip gets one second before up1_2 replaces it on the same track; the
            // star text coroutine waits the same second.
            spineDW.AnimationState.SetAnimation(0, "start1", false);
            //等待1s后播放升段
            UIManager.instance.StartCoroutine(WaitPlayDWUpSpine());
        }

        IEnumerator WaitPlayDWUpSpine()
        {
            yield return new UnityEngine.WaitForSeconds(1f);
            PlayDWUPSpineAnim();
        }

        void PlayDWUPSpineAnim()
        {
            IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio("jinbiaosai_duanwei_up");
            // This clip's Complete handler starts the looped idle2 and shows the close button,
            // which ends the rank-change path.
            TrackEntry entry = spineDW.AnimationState.SetAnimation(0, "up1_2", false);
            entry.Complete += OnSpineDWUpComplete;
        }

        void OnSpineDWUpComplete(TrackEntry trackEntry)
        {
            trackEntry.Complete -= OnSpineDWUpComplete;
            spineDW.AnimationState.SetAnimation(0, "idle2", true);
            LogError_JBSDW("==========最后播放紫色段位待机动画==========");
            btnCloseObj.SetActive(true);
        }

        /// <summary>
        /// 播放星星出现特效
        /// </summary>
        void PlayStarEnterSpineAnim(bool isUp)
        {
            LogError_JBSDW("==========播放星星出现Spine动画=============");
            // The badge enter clip starts at once, while the star text follows through a
            // one-second coroutine.
            PlayDWStartSpineAnim();
            if (isUp)
            {
                PlayStarUpTextAnim();
            }
            else
            {
                PlayStarDownTextAnim();
            }
        }


        /// <summary>
        /// 播放获得的星星数量
        /// </summary>
        void PlayStarUpTextAnim()
        {
            int upNum = curInfo.AfterStar - curInfo.BeforeStar;
            // Only gains of 1 to 4 stars are animated. Example: BeforeStar 10 and AfterStar 10
            // give upNum 0, so there is no star text and only the badge plays.
            if (upNum < 1 || upNum > 4) return;
            LogError_JBSDW("=========播放升星文本动画===========");
            UIManager.instance.StartCoroutine(WaitPlayStarTextUpAnim(upNum));
        }

        IEnumerator WaitPlayStarTextUpAnim(int upNum)
        {
            yield return new UnityEngine.WaitForSeconds(1f);
            groupStarUp.SetActive(true);
            spineStarUp.AnimationState.SetAnimation(0, "start1", false);
            SetStarUpText(curInfo.BeforeStar, upNum);
            // Clamps the gain to the three clips. Example: upNum 1 picks index 0, upNum 3 picks
            // index 2, and upNum 4 also picks index 2.
            string animName = StarUpAnimList[Math.Min(upNum, StarUpAnimList.Count) - 1];
            groupStarUpAnim.Play(animName);
        }

        //设置特效星星文本
        void SetStarUpText(int starNum, int upNum)
        {
            for (int i = 0; i < 4; i++)
            {
                // Activates upNum + 1 texts: the starting count and one for each star gained.
                // Example: starNum 5 and upNum 2 show 5, 6 and 7, while the fourth text is set to
                // 8 but hidden.
                bool setActive = i <= (upNum);
                var txt = starUpTextList[i];
                txt.gameObject.SetActive(setActive);
                txt.SetText((starNum + i).ToString());
            }
        }

        /// <summary>
        /// 播放降星文本动画
        /// </summary>
        void PlayStarDownTextAnim()
        {
            int downNum = curInfo.BeforeStar - curInfo.AfterStar;
            // Only a loss of exactly one star is animated, which matches the two down texts.
            if (downNum != 1) return;
            LogError_JBSDW("==========播放降星文本动画==========");
            UIManager.instance.StartCoroutine(WaitPlayStarTextDownAnim(downNum));
        }

        IEnumerator WaitPlayStarTextDownAnim(int downNum)
        {
            yield return new UnityEngine.WaitForSeconds(1f);
            groupStarDown.SetActive(true);
            spineStarDown.AnimationState.SetAnimation(0, "start1", false);
            // With downNum 1 both texts are active. Example: BeforeStar 10 shows 10 and then 9.
            SetStarDownText(curInfo.BeforeStar, downNum);
            groupStarDownAnim.Play(starDownAnim);
        }

        /// <summary>
        /// 播放赛季结算
        /// </summary>
        void PlaySJResultSpineAnim()
        {
            LogError_JBSDW("==========播放赛季结算Spine动画==========");
            txtDw.gameObject.SetActive(true);
            PlayStarIdleSpineAnim();
            PlayDWStartSpineAnim();
        }

        void LogError_JBSDW(string errStr)
        {
            Debugger.LogError(errStr);
        }

        void CheckShowPanelDWUp()
        {
            // A negative value keeps the panel hidden, while 0 or more shows it as, for example,
            // "X2".
            if (curInfo.RatingUpdateStar > -1)
            {
                panelDWUp.SetActive(true);
                txtStar.SetText(string.Format("X{0}", curInfo.RatingUpdateStar));
                // The layout is rebuilt at once so the panel's size follows the new text length.
                CommonUIUtils.ForceRebuildLayoutImmediate(panelDWUpTrans);
            }
        }

        //设置特效星星文本
        void SetStarDownText(int starNum, int downNum)
        {
            for (int i = 0; i < 2; i++)
            {
                // Since downNum is always 1 here, i <= 1 holds for both texts.
                bool setActive = i <= (downNum);
                var txt = starDownTextList[i];
                txt.gameObject.SetActive(setActive);
                txt.SetText((starNum - i).ToString());
            }
        }

        void OnClickBtnClose(int conId, object obj)
        {
            // Restores the main view that OnShow hid and asks it to check for a revive prompt
            // before closing.
            LE_Event_Mgr.Get().DispatchEvent("JinBiaoSai_SetMainViewStatus", true);
            LE_Event_Mgr.Get().DispatchEvent("JinBiaoSai_CheckShowRevive");
            this.Close();
        }
    }
}
