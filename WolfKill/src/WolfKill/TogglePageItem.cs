/*
 * Wraps one page toggle and the panel it controls. The constructor binds the toggle, the selected
 * and gray labels, and an optional red dot from the item's related objects. SetData fills them
 * from a TogglePageData, and Selected switches the toggle and shows or hides the panel together.
 * TogglePageController reads isRed to drive its edge markers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class TogglePageItem
    {
        public int type; //标记类型
        public int id; //id自定义
        public bool isRed; //红点
        public Transform panel;

        private GameObject go;

        private UIToggle toggle;
        private UIText textSelect;
        private UIText textGray;
        private GameObject red;

        private CanvasGroup canvas;

        public TogglePageItem(GameObject go, Transform panel)
        {
            this.go = go;
            UIItem con = go.GetComponent<UIItem>();
            toggle = go.GetComponent<UIToggle>();
            textSelect = con.relatedGameObject[0].GetComponent<UIText>();
            textGray = con.relatedGameObject[1].GetComponent<UIText>();
            // The red dot is optional; without a third related object, SetRed only records the
            // flag.
            if (con.relatedGameObject.Length > 2)
            {
                red = con.relatedGameObject[2];
            }

            this.panel = panel;
            // The panel must carry a CanvasGroup. ShowPanel hides it through alpha and raycast
            // blocking and leaves it active.
            canvas = panel.GetComponent<CanvasGroup>();
        }
        
        public void SetData(TogglePageData data, int index)
        {
            type = data.itemType;
            id = data.id;
            toggle.value = index;
            
            textSelect.text = data.des;
            textGray.text = data.des;

            go.SetActive(true);
            
            // Each SetData clears the red flag.
            SetRed(false);
        }

        public void Selected(bool isSelect)
        {
            SetOn(isSelect);
            ShowPanel(isSelect);
        }

        public void SetOn(bool isOn)
        {
            toggle.isOn = isOn;
        }

        public void ShowPanel(bool isShow)
        {
            canvas.alpha = isShow ? 1 : 0;
            canvas.blocksRaycasts = isShow;
        }

        public void SetRed(bool isRed)
        {
            this.isRed = isRed;

            red?.SetActive(isRed);
        }
    }
}
