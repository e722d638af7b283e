/*
 * Rule/help popup singleton. Open keeps a DlgWkSimpleHelpParam and loads the prefab, and OnInit
 * registers a close handler and binds six controls by position. Each OnShow writes the title and
 * body and sizes the box to the text. Height is the text's preferred height plus 260, capped at
 * maxHeight, and a larger caller height wins. Scrolling becomes elastic only once the text
 * overflows the cap.
 */
using LitJson;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;
using Debug = UnityEngine.Debug;

namespace WolfKill
{
    /**
规则弹框 window/help
*/
    public class DlgWkSimpleHelp : DlgBase
    {
        /** 单例对象 */
        public static readonly DlgWkSimpleHelp _ins = new DlgWkSimpleHelp();

        private const string UIName = "DlgWkSimpleHelp";

        // 文本描述
        private UIText _titleText;
        private UITextMeshPro _infoText;
        private UIScrollView _scroll;
        private RectTransform _bgRect;
        private RectTransform _contentRect;
        private Animation rootAnim;

        private float minHeight => 500f;
        private float maxHeight => 1446f;
        private float defaultWidth => 844f;

        private DlgWkSimpleHelpParam _param;


        public override void Open(Action closeF, Transform trs, object param)
        {
            _param = param as DlgWkSimpleHelpParam;
            LoadPrefab(UIName, closeF, trs, "");
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        /** 解析UI控件 */
        private void InitUIObjs()
        {
            // Positions 0 to 5 of relatedGameObject must be, in this order in the prefab: title,
            // body, scroll view, background, content and animation root.
            var rootObjs = ((UIMod) m_Dlg).relatedGameObject;
            //背景控件实例
            this._titleText = rootObjs[0].GetComponent<UIText>();
            this._infoText = rootObjs[1].GetComponent<UITextMeshPro>();
            this._scroll = rootObjs[2].GetComponent<UIScrollView>();
            this._bgRect = rootObjs[3].GetComponent<RectTransform>();
            this._contentRect = rootObjs[4].GetComponent<RectTransform>();
            this.rootAnim = rootObjs[5].GetComponent<Animation>();
        }

        /** 配置控件事件 */
        private void InitUIEvent()
        {
            // Only one handler is registered, with control id -1, and it closes the popup.
            this.SetEvent(10, -1,
                this.OnClickBtnClose);
        }

        public override void OnShow()
        {
            base.OnShow();

            // 更新UI展示
            this.SetViewInfo();
        }

        public override void OnHide(int Code)
        {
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


        /** 设置标题、内容并调整弹框尺寸 */
        private void SetViewInfo()
        {
            // Requires _param to be set, which Open does only for a DlgWkSimpleHelpParam. An empty
            // title or body falls back to a built-in string.
            _titleText.SetText(string.IsNullOrEmpty(_param.titleText) ? "玩法说明" : _param.titleText);
            _infoText.SetText(string.IsNullOrEmpty(_param.infoText) ? "需要配置" : _param.infoText);

            // Example: preferred height 1000 gives 1260, under the 1446 cap, so scrolling is
            // clamped and the box is 1260 tall. Preferred height 1500 gives 1760, so scrolling is
            // elastic and the box is 1446 tall.
            _scroll.movementType = _infoText.preferredHeight + 260f > maxHeight
                ? ScrollRect.MovementType.Elastic
                : ScrollRect.MovementType.Clamped;

            var infoHeight = Math.Min(maxHeight, _infoText.preferredHeight + 260f);
            //固定高度的要加上高度
            if (_param.height > 0)
            {
                // A caller height can only raise the box. Text at 200 gives 460; a height of 600
                // makes it 600, while a height of 300 leaves it at 460.
                infoHeight = Math.Max(infoHeight, _param.height);
            }

            var infoWidth = _param.width > 0 ? _param.width : defaultWidth;
            _bgRect.sizeDelta = new Vector2(infoWidth, infoHeight);

            var scrollRect = _scroll.gameObject.GetComponent<RectTransform>().rect;
            // The text is set to the scroll area's width and the content is rebuilt at once, so
            // the scroll content matches the wrapped text in the same frame.
            _infoText.rectTransform.sizeDelta = new Vector2(scrollRect.width, 0);
            LayoutRebuilder.ForceRebuildLayoutImmediate(_contentRect);
        }

        /** 点按钮关闭 */
        private void OnClickBtnClose(int conId, object obj)
        {
            // Close is passed to CommonUIUtils.CloseWithAnim together with the root animation
            // rather than being called directly.
            CommonUIUtils.CloseWithAnim(this.rootAnim, this.Close);
        }
    }
}
