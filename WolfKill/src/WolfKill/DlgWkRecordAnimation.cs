/*
 * Shows a broadcast text for a few seconds, flies it toward the record position in the gaming
 * dialog, and closes. The text comes from the static ShowInfo, which must be set before Open; when
 * it is empty, no prefab is loaded. OnShow starts a timer of 5 s, or 10 s when GetGameTypeIsBct is
 * true. When the timer fires, GetAnimationFlyToPos tweens the text and closes after a second short
 * timer. Opening the record dialog or a game notify dialog closes this one at once, and OnHide
 * clears ShowInfo.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class DlgWkRecordAnimation : DlgBase
    {
        public static DlgWkRecordAnimation _ins = new DlgWkRecordAnimation();
        /// <summary>
        /// Broadcast text to display; OnHide resets it to empty, so each showing needs it set
        /// again.
        /// </summary>
        public static string ShowInfo = string.Empty;


        private UIText ContentText;
        private Transform scrollRect;
        private GmTimer _timer;

        public override void Open(System.Action closeF, Transform trs, object param)
        {
            if (string.IsNullOrEmpty(ShowInfo))
            { 
                return;
            }
            LoadPrefab("DlgWkRecordAnimation", closeF, trs);
        }

        public override void OnInit(GameObject Go)
        {
            GameObject[] go = m_Dlg.relatedGameObject;
            ContentText = go[0].GetComponent<UIText>();
            scrollRect = go[1].transform;
        }

        public override void OnShow()
        {
            base.OnShow();

            LE_Single<LE_Event_Mgr>.Get().AddEvent("RecordInfoUIOpen", OnRecordInfoUIOpen);
            // Both events close this dialog, so it never stays over the record or notify dialog.
            LE_Single<LE_Event_Mgr>.Get().AddEvent("GameNotifyMsgUIOpen", OnRecordInfoUIOpen);
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RecordAnimationUIOpen", null);

            ContentText.text = ShowInfo;
     
            // Rebuilt now so the scroll rect has its final size for the new text before it is
            // shown and tweened.
            LayoutRebuilder.ForceRebuildLayoutImmediate(scrollRect.GetComponent<RectTransform>());

            float tempTime = 5.0f;
            if (IxsaRa.Singleton<RoomMod>.Inst.GetGameTypeIsBct())
            {
                //小鱼比赛场播放时间长一点
                tempTime = 10.0f;
            }
            _timer = TimerManager.Instance.CreateTimer(TimerType.TimeScale, false, tempTime, () =>
            {
                GetAnimationFlyToPos();
            });
        }
        
        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RecordInfoUIOpen", OnRecordInfoUIOpen);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("GameNotifyMsgUIOpen", OnRecordInfoUIOpen);
            // Removing the pending timer keeps its callback from running on a closed dialog.
            if (_timer != null)
            {
                TimerManager.Instance.RemoveTimer(_timer);
            }
            // Reset here so a later Open with no new text returns without loading.
            ShowInfo = string.Empty;
        }

        #region 播报Text飞向“历史记录”

        private void GetAnimationFlyToPos()
        {
            // If the gaming dialog is closed or has no target position, the dialog closes without
            // animating.
            if (!DlgWkGaming._ins.m_OnOpen)
            {
                Close();
                return;
            }

            Transform pos = DlgWkGaming._ins.GetRecordFlyPos();

            if (pos == null)
            {
                Close();
                return;
            }
                
            // Move and shrink to one fifth both run for 0.3 s toward the target's world position.
            scrollRect.DOMove(pos.position, 0.3f);
            scrollRect.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.3f);

            // Reassigning _timer lets OnHide cancel this second timer too; at 0.22 s it fires
            // before the 0.3 s tweens finish, so the effect plays as the text arrives.
            _timer = TimerManager.Instance.CreateTimer(TimerType.TimeScale, false, 0.22f, () =>
           {
               Transform flyPos = DlgWkGaming._ins.GetRecordFlyPos();
               DlgWkGaming._ins.PlayEffectAtHead(flyPos, "ui_effect_cards_4", 1.0f);
               Close();
           });
        }

        private void OnRecordInfoUIOpen(object obj)
        {
            Close();
        }

        #endregion
    }
}
