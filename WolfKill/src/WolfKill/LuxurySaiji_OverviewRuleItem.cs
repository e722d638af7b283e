/*
 * Wraps one instantiated rule entry and caches the UIImage and UIButton found on its transform.
 * SetData loads the entry's image from its URL and stores the list index as the button value, so
 * the panel's click handler can look the rule up again. SetActive hides or shows a pooled entry,
 * and Destroy removes the whole game object.
 */
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    internal class LuxurySaiji_OverviewRuleItem
    {
        private Transform _trans;

        private UIImage img;
        private UIButton btnGo;

        public LuxurySaiji_OverviewRuleItem(Transform trans)
        {
            this._trans = trans;
            this.img = _trans.gameObject.GetComponent<UIImage>();
            this.btnGo = _trans.gameObject.GetComponent<UIButton>();
        }

        public void SetActive(bool isActive)
        {
            this._trans.gameObject.SetActive(isActive);
        }

        public void SetData(SaijiOverviewRuleData data, int index)
        {
            HttpLoad.inst.LoadImage(data.imgUrl, img);
            this.btnGo.value = index;
        }

        public void Destroy()
        {
            GameObject.Destroy(this._trans.gameObject);
        }
    }
}
