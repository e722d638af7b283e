/*
 * Wraps one notice bubble prefab and caches its child controls by their slot in
 * UIItem.relatedGameObject. SetData fills the tag and sizes the scrolling title to the width the
 * tag leaves. It then pins the tips container to the left and sets the go button value and the
 * item link. SetActive and Destroy act on the wrapped GameObject.
 */
using System;
using GameCode.Scripts.Manager;
using UnityEngine;

namespace WolfKill
{
    //深夜坊web气泡item
    internal class DeluxeRoom_PicWallNoticeItem
    {
        //深夜坊web气泡 文案自适应ui
        //origin-W 900 rectTips从反规中心（0,0.5）

        private Transform _trans;
        //UI控件
        private UIText txtTag;
        private UICarouselText txtCarouselTitle;
        private UIButton btnGo;
        private RectTransform rectTips;
        private UIButton btnItem;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="trans"></param>
        public DeluxeRoom_PicWallNoticeItem(Transform trans)
        {
            _trans = trans;
            // Slots 0 to 3 must hold the tag text, carousel title, go button and tips rect in that
            // order, or GetComponent finds no component of the expected type.
            txtTag = _trans.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>();
            txtCarouselTitle = _trans.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UICarouselText>();
            btnGo = _trans.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIButton>();
            rectTips = _trans.GetComponent<UIItem>().relatedGameObject[3].GetComponent<RectTransform>();
            btnItem = _trans.GetComponent<UIButton>();
        }

        public void SetActive(bool isActive)
        {
            _trans.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// 设置广播
        /// </summary>
        /// <param name="data"></param>
        public void SetData(PicWallNoticeData data)
        {
            PicWallNotice notice = data.notice;
            txtTag.text = "【" + notice.tag + "】 ";
            // preferredWidth is read after the tag text is set, so it measures the new tag. For
            // example, a tag 180 wide leaves a title area of 720 by 60.
            float carouselMaxWidth = 900 - txtTag.preferredWidth;
            //设置tips容器的宽度为900-标签宽度
            txtCarouselTitle.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(carouselMaxWidth, 60);
            txtCarouselTitle.SetTextStr(notice.title);
            SetLeftAnchor();
            // The go button carries the notice type as its value and is visible only on the last
            // notice (isLast).
            btnGo.value = Convert.ToInt16(data.noticeType);
            btnGo.gameObject.SetActive(data.isLast);
            btnItem.url = data.notice.linkUrl;
        }

        /// <summary>
        /// 设置tips容器的位置
        /// </summary>
        private void SetLeftAnchor()
        {
            //设置容器pivot为左中 
            rectTips.pivot = new Vector2(0, 0.5f);
            //设置容器anchor锚点为左中
            rectTips.anchorMin = new Vector2(0, 0.5f);
            rectTips.anchorMax = new Vector2(0, 0.5f);
            //设置容器pos位置
            rectTips.anchoredPosition = new Vector2(0, 0);
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public void Destroy()
        {
            // After this the wrapper still holds references to destroyed objects and must not be
            // used again.
            GameObject.Destroy(_trans.gameObject);
        }
    }
}
