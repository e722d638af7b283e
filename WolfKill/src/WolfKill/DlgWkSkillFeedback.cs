/*
 * A singleton overlay that plays skill feedback one entry at a time: a Spine animation, an
 * optional sound and a reward text. Open turns a list of SCWWFeedBackEffectID into a queue,
 * keeping only entries whose config row exists, and closes at once if none remain. OnShow calls
 * CheckAndLoad, which plays the next valid entry and starts a 2-second timer. The timer destroys
 * that spine, clears _isPlaying and calls CheckAndLoad again, so the queue drains in order until
 * empty closes the dialog. OnHide destroys leftover spines, removes the tracked timers and empties
 * the queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;
using Spine.Unity;
using UnityEngine.UI;
using WolfKill.Config;

namespace WolfKill
{
    public class DlgWkSkillFeedback : DlgBase
    {

        public static DlgWkSkillFeedback _ins = new DlgWkSkillFeedback();

        /// <summary>
        /// Spawned spines and their timers share the spine's hash code as key, so each timer
        /// callback can find and remove its own pair.
        /// </summary>
        private Dictionary<Int32, GameObject> _allNeedShowSkillObjects = new Dictionary<int, GameObject>();
        private Queue<SkillFeedbackInfo> _allNeedShowSkill = new Queue<SkillFeedbackInfo>();
        private Dictionary<Int32, GmTimer> _allTimers = new Dictionary<int, GmTimer>();
        /// <summary>
        /// Seconds each animation stays before it is destroyed and the next one is loaded.
        /// </summary>
        private const float CHECK_INTERVAL = 2f;
        /// <summary>
        /// Seconds to wait before a delayed feedback sound plays.
        /// </summary>
        private const float AUDIO_DELAY = 1f;
        private const float TEXT_FADE_OUT_TIME = 1.8f;
        GmTimer _mainTimer;
        private ResModuleUtility _resUtility;
        /// <summary>
        /// True while an entry is on screen. CheckAndLoad does nothing while it is set.
        /// </summary>
        private bool _isPlaying;
        private class SkillFeedbackInfo
        {
            /// <summary>
            /// EffectId / 10000 selects the config row and EffectId % 10000 the 1-based combo
            /// animation. For example, 30002 means row 3 and the second comboAni entry.
            /// </summary>
            public int EffectId;
            public List<GameFeedbackReward> Rewards;
        }


        private GameObject _spineParent;
        private GameObject _textContent;
        private GameObject _textGroup;
        private UIText _pointAddText;
        private UIText _coinAddText;
        private UIText _maxTipText;
        private CanvasGroup _canvasGroup;
        private GmTimer _textTimer;
       
        

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            _isPlaying = false;
            var datas = param as List<SCWWFeedBackEffectID>;
            // A null parameter, a parameter of the wrong type or an empty list calls closeF
            // without loading the prefab.
            if (datas == null || datas.Count == 0)
            {
                closeF?.Invoke();
                return;
            }

            _allNeedShowSkill.Clear();
            for (int i = 0; i < datas.Count; i++)
            {
                var table = ConfTableSkillFeedback.Get(datas[i].EffectId / 10000);
                if (table != null)
                {
                    SkillFeedbackInfo skillFeedback = new SkillFeedbackInfo()
                    {
                        EffectId = datas[i].EffectId,
                        Rewards = new List<GameFeedbackReward>()
                    };

                    if (datas[i].Rewards != null)
                    {
                        // ToList makes a separate list, so the queued entry does not share the
                        // message's list.
                        skillFeedback.Rewards = datas[i].Rewards.ToList();
                    }
                    
                    _allNeedShowSkill.Enqueue(skillFeedback);
                }
            }

            // Closing here skips loading the prefab when no entry has a config row.
            if (_allNeedShowSkill.Count == 0)
            {
                //所有都没配置
                closeF?.Invoke();
                return;
            }
            
            LoadPrefab("DlgWkSkillFeedback", closeF, trs);
        }

        public override void Clear()
        {
            _isPlaying = false;
            base.Clear();
        }

        public override void OnInit(GameObject Go)
        {
            _resUtility = Go.GetComponent<ResModuleUtility>();
            var objs = m_Dlg.relatedGameObject;
            _spineParent = objs[0];
            _textContent = objs[1];
            _textGroup = objs[2];
            _pointAddText = objs[3].GetComponent<UIText>();
            _coinAddText = objs[4].GetComponent<UIText>();
            _maxTipText = objs[5].GetComponent<UIText>();
            _canvasGroup = _textContent.GetComponent<CanvasGroup>();
            
        }

        public override void OnHide(int Code)
        {
            // Spines still on screen when the dialog hides are destroyed, and their pending timers
            // are removed below.
            foreach (var va in _allNeedShowSkillObjects)
            {
                GameObject.Destroy(va.Value);
            }
            _allNeedShowSkillObjects.Clear();

            foreach (var timer in _allTimers)
            {
                TimerManager.Instance.RemoveTimer(timer.Value);
            }
            _allTimers.Clear();

            if (_textTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_textTimer);
                _textTimer = null;
            }
            
            _allNeedShowSkill?.Clear();
            
            base.OnHide(Code);
        }

        public override void OnShow()
        {
            base.OnShow();
            CheckAndLoad();
        }

        /// <summary>
        /// 检测是否需要加载
        /// </summary>
        private void CheckAndLoad()
        {
            // This guard makes calls during playback no-ops. The timer's call after CHECK_INTERVAL
            // is what advances the queue.
            if (_isPlaying == false)
            {
                var showSkill = GetNextShowSkill();
                if (showSkill != null)
                {
                    _isPlaying = true;
                    try
                    {
                        var table = ConfTableSkillFeedback.Get(showSkill.EffectId / 10000);
                        // An index past the end is clamped to the last entry. With 3 comboAni
                        // entries, index 5 becomes 3 and plays comboAni[2]. GetNextShowSkill has
                        // already rejected indexes of 0 or less.
                        var animationIndex = showSkill.EffectId % 10000;
                        if (animationIndex >= table.comboAni.Length)
                        {
                            animationIndex = table.comboAni.Length;
                        }

                        LoadSpineObject(table.prefabName, table.comboAni[animationIndex - 1]);
                        LoadSound(table.sound, table.soundDelay);
                        SetText(showSkill.Rewards);
                    }
                    catch (Exception e)
                    {
                        //上报伊利日志
                        LE_Event_Mgr.Get().DispatchEvent("OnILCodeMainException", (new KeyValueEntry<string, string>("DlgWkSkillFeedback.CheckAndLoad", e.ToString())));
                        // Any failure while loading is reported through OnILCodeMainException and
                        // closes the whole dialog, dropping the rest of the queue.
                        _isPlaying = false;
                        CloseFeedback();
                    }
                }
                else
                {
                    // The queue holds no valid entry, so the dialog closes.
                    _isPlaying = false;
                    CloseFeedback();
                }
            }
        }

        /// <summary>
        /// 获取下个需要播放的特效
        /// </summary>
        /// <returns></returns>
        private SkillFeedbackInfo GetNextShowSkill()
        {
            try
            {
                SkillFeedbackInfo next;
                ConfTableSkillFeedback table;
                int comboAni;
                do
                {
                    // Dequeues until it finds an entry whose row exists, has a prefab name and has
                    // a positive combo index. Invalid entries are discarded, and null is returned
                    // once the queue is empty.
                    if (_allNeedShowSkill.Count == 0)
                    {
                        return null;
                    }

                    next = _allNeedShowSkill.Dequeue();
                    table = ConfTableSkillFeedback.Get(next.EffectId / 10000);
                    comboAni = next.EffectId % 10000;
                } while (table == null ||
                         string.IsNullOrEmpty(table.prefabName) ||
                         comboAni <= 0);

                return next;
            }
            catch (Exception e)
            {
                //上报伊利日志
                LE_Event_Mgr.Get().DispatchEvent("OnILCodeMainException", (new KeyValueEntry<string, string>("DlgWkSkillFeedback.GetNextShowSkill", e.ToString())));
                return null;
            }
        }
        
        /// <summary>
        /// 加载特效
        /// </summary>
        /// <param name="prefabName"></param>
        /// <param name="animName"></param>
        private void LoadSpineObject(string prefabName, string animName)
        {
            var spine = AddEmojiSpinePrefab(prefabName);
            // The hash code is the shared key for this spine and its timer.
            var hashcode = spine.GetHashCode();
            var skeleton = GetSpineAnim(spine);
            spine.transform.parent = _spineParent.transform;
            // Position is set in world space after parenting, and scale is set in local space.
            spine.transform.position = Vector3.zero;
            spine.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            spine.SetActive(true);
            _allNeedShowSkillObjects.Add(hashcode, spine);
            // Clears track 0 and then plays animName once without looping.
            skeleton.AnimationState.ClearTrack(0);
            skeleton.AnimationState.SetAnimation(0, animName, false);
            try
            {
                // After CHECK_INTERVAL the callback frees this spine and its timer, then lets
                // CheckAndLoad start the next entry. The dialog closes once both maps are empty.
                var timer = TimerManager.Instance.CreateTimer(TimerType.Once, false, CHECK_INTERVAL, () => 
                {
                    _isPlaying = false;
                    if (_allNeedShowSkillObjects.Remove(hashcode, out var spineObject))
                    {
                        GameObject.Destroy(spineObject);
                    }
                    
                    if (_allTimers.Remove(hashcode, out var gmTimer))
                    {
                        TimerManager.Instance.RemoveTimer(gmTimer);
                    }

                    CheckAndLoad();
                    if (_allTimers.Count <= 0 && _allNeedShowSkillObjects.Count <= 0)
                    {
                        CloseFeedback();
                    }
                });
                _allTimers.Add(hashcode, timer);
            }
            catch (Exception e)
            {
                CloseFeedback();
                //上报伊利日志
                LE_Event_Mgr.Get().DispatchEvent("OnILCodeMainException", (new KeyValueEntry<string, string>("DlgWkSkillFeedback.LoadSpineObject", e.ToString())));
            }
        }

        /// <summary>
        /// 播放反馈音效
        /// </summary>
        /// <param name="soundPath"></param>
        /// <param name="delay"></param>
        private void LoadSound(string soundPath, float delay)
        {
            // The sound is skipped while the local player's mic is open or when no sound path is
            // set.
            if (IxsaRa.Singleton<WolfKillAgoraMod>.Inst.SelfOpenMicing > 0 || string.IsNullOrEmpty(soundPath))
            {
                //自己在说话 不播放音频
                return;
            }
            
            // The row's delay only chooses between playing now and waiting AUDIO_DELAY. Its size
            // is not used.
            if (delay <= 0)
            {
                IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(soundPath);
            }
            else
            {
                TimerManager.Instance.CreateTimer(TimerType.Once, false, AUDIO_DELAY, () =>
                {
                    IxsaRa.Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(soundPath);
                });
            }
        }

        /// <summary>
        /// 设置反馈文字
        /// </summary>
        /// <param name="rewards"></param>
        private void SetText(List<GameFeedbackReward> rewards)
        {
            // Removes any pending text timer before the text is redrawn.
            if (_textTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_textTimer);
            }

            // The text block fades in from transparent over 0.5 seconds for each entry.
            _canvasGroup.alpha = 0;
            _canvasGroup.DOFade(1, 0.5f).SetAutoKill(true);

            // An empty reward list shows only the daily-limit tip and hides the coin and point
            // texts.
            if (rewards.Count == 0)
            {
                _maxTipText.gameObject.SetActive(true);
                _maxTipText.SetText("已达到今日奖励上限");
                _textGroup.SetActive(false);
                return;
            }

            _maxTipText.gameObject.SetActive(false);
            _textGroup.SetActive(true);
            // RewardType 2 is coins and 1 is points. A coin reward of 50 shows 金币+50, and a
            // missing type shows its 已达上限 text.
            var coinReward = rewards.Find(o => o.RewardType == 2);
            _coinAddText.SetText(coinReward == null ? "金币已达上限" : string.Format("金币+{0}", coinReward.RewardCount));
            
            var pointReward = rewards.Find(o => o.RewardType == 1);
            _pointAddText.SetText(pointReward == null ? "积分已达上限" : string.Format("积分+{0}", pointReward.RewardCount));

            // The group's layout is rebuilt at once so the new text widths apply. The rebuild runs
            // once for each LayoutGroup found, each time on the same root.
            var contentSizeFitter = _textGroup.GetComponent<RectTransform>();
            var temps = contentSizeFitter.GetComponentsInChildren<LayoutGroup>();
            if (temps != null)
            {
                for (int i = 0; i < temps.Length; i++)
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(contentSizeFitter);
                }
            }
        }

        /// <summary>
        /// 关闭反馈
        /// </summary>
        private void CloseFeedback()
        {
            Close();
        }

        /// <summary>
        /// 添加spine
        /// </summary>
        /// <param name="prefabName"></param>
        /// <returns></returns>
        private GameObject AddEmojiSpinePrefab(string prefabName)
        {
            // The spine is spawned through the ResModuleUtility on the dialog's root, which OnInit
            // fetched.
            var prefab = _resUtility.LoadPrefab(prefabName);
            return prefab;
        }

        /// <summary>
        /// 获取spine动画
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private SkeletonGraphic GetSpineAnim(GameObject obj)
        {
            // Finds a direct child named SkeletonGraphic and returns null when it is absent.
            var skeleton = obj.transform.Find("SkeletonGraphic");
            if (skeleton != null)
            {
                return skeleton.GetComponent<SkeletonGraphic>();
            }

            return null;
        }
    }
}
