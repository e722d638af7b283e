/*
 * Button item that reports its stored action number to a callback when clicked. It is wired up
 * only once InitItem runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill.SpeicalUi
{
    /// <summary>
    /// 玩家头像脚本
    /// </summary>
    public class GamingAvatarActionItem : MonoBehaviour
    {
        public int AvatarActionSn;
        public Action<int> OnClickAction;
        
        public void InitItem(int sn, Action<int> onClick)
        {
            AvatarActionSn = sn;
            OnClickAction = onClick;
            var btn = GetComponent<UIButton>();
            // Clearing first keeps a re-initialised item from also firing older callbacks.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() => { OnClickAction?.Invoke(AvatarActionSn); });
        }
    }
}
