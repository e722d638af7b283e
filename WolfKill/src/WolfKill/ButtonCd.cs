/*
 * Guards the UIButton on the same GameObject against repeated clicks: each click turns the button
 * component off, and a coroutine on this behaviour turns it back on after TimeLimit seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    [RequireComponent(typeof(UIButton))]
    public class ButtonCd:MonoBehaviour
    {
        private UIButton _button;
        
        /// <summary>
        /// The cooldown length in seconds. It is read by the WaitForSeconds in
        /// EnableButtonInteractable.
        /// </summary>
        private const float TimeLimit = 1f;
        private void Awake()
        {
            _button = GetComponent<UIButton>();
            _button.onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            _button.enabled = false;
            StartCoroutine(EnableButtonInteractable());
        }
        private System.Collections.IEnumerator EnableButtonInteractable()
        {
            yield return new WaitForSeconds(TimeLimit);
            _button.enabled = true;
        }
    }
}
