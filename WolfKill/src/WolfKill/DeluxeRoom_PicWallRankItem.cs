/*
 * Wraps one ranked avatar on the picture wall. SetData loads the head image and title badge and
 * stores the list index on the button, so a click can be mapped back to its entry.
 * SetPositionAndScale places the item and starts an endless vertical bob with DOTween. SetLate
 * raises the item in draw order, and Destroy removes its GameObject.
 */
using DG.Tweening;
using GameCode.Scripts.Manager;
using UnityEngine;

namespace WolfKill
{
    internal class DeluxeRoom_PicWallRankItem
    {
        /// <summary>
        /// These hold the last position and scale passed to SetPositionAndScale, and the last rank
        /// entry passed to SetData.
        /// </summary>
        public Vector2 _position { get; set; }

        public Vector3 _scale { get;set; }

        public PicWallRank _picWallRank { get;set; }

        private Transform _trans;
        //UI控件
        private UIButton btnItem;
        private UIImage imgHead;
        private UIImage imgTitle;
        private UIText txtTitle;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="trans"></param>
        public DeluxeRoom_PicWallRankItem(Transform trans)
        {
            _trans = trans;
            btnItem = _trans.GetComponent<UIButton>();
            // relatedGameObject slots 0 to 2 must be the head image, title image and title text,
            // in that order.
            imgHead = _trans.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>();
            imgTitle = _trans.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>();
            txtTitle = _trans.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>();
        }

        public void SetActive(bool isActive)
        {
            _trans.gameObject.SetActive(isActive);
        }

        public void SetData(PicWallRank picWallRank, int index)
        {
            _picWallRank = picWallRank;
            //设置头像
            HttpLoad.inst.LoadGif(_picWallRank.headImg, imgHead);
            //设置按钮
            btnItem.value = index;
            //设置头衔
            imgTitle.gameObject.SetActive(!string.IsNullOrEmpty(picWallRank.titleUrl) && _picWallRank.rank == 1);
            // The title image is loaded even when it is hidden; it is shown only for rank 1 with a
            // non-empty titleUrl.
            HttpLoad.inst.LoadImage(picWallRank.titleUrl, imgTitle);
        }

        /// <summary>
        /// 设置位置和缩放
        /// </summary>
        /// <param name="position"></param>
        /// <param name="scale"></param>
        public void SetPositionAndScale(Vector2 position, Vector3 scale)
        {
            _position = position;
            _scale = scale;
            _trans.localPosition = _position;
            _trans.localScale = _scale;
            //开启动画
            PlayAnim();
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        private void PlayAnim()
        {
            //随机值，单位：像素
            var num = UnityEngine.Random.Range(-10, 10);
            //规定正负值舍掉[-3,3]
            if (Mathf.Abs(num) < 3)
            {
                if (num < 3)
                {
                    num = Mathf.Max(num, 10);
                }
                else if (num > -3)
                {
                    num = Mathf.Min(-10, num);
                }
            }
            // Moves the item by num pixels on local Y, relative to its current position, over 1
            // second. It then loops back and forth forever (-1 loops, Yoyo).
            _trans.DOLocalMove(new Vector2(0, num), 1, false).SetRelative().SetLoops(-1, LoopType.Yoyo);
        }

        /// <summary>
        /// 通知挤下时的动画
        /// </summary>
        public void SetLate()
        {
            // As the last sibling, the item renders above the other children of the same parent.
            _trans.SetAsLastSibling();
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public void Destroy()
        {
            GameObject.Destroy(_trans.gameObject);
        }
    }
}
