/*
 * Binds one menu entry to its toggle. Setup copies the name into both the normal and selected
 * labels and copies the ID and index into the toggle. SetGroup joins the entry to a toggle group,
 * and SetRedVisible shows or hides a red marker.
 */
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class WKMenuItem : MonoBehaviour
    {

        [SerializeField]
        private UIToggle uiToggle;
        [SerializeField]
        private UIText txtNormal;
        [SerializeField]
        private UIText txtSelect;
        [SerializeField]
        private GameObject imgRed;
        public void Setup(WKMenuConfigData.MenuItemData config)
        {
            txtNormal.text = config.toggleName;
            txtSelect.text = config.toggleName;
            uiToggle.controlID = config.toggleId;
            uiToggle.value = config.toggleIdx;
        }

        public void SetGroup(UIToggleGroup toggleGroup)
        {
            uiToggle.group  = toggleGroup;
        }

        public void SetRedVisible(bool bValue)
        {
            imgRed.SetActive(bValue);
        }
    }
}
