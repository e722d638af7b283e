/*
 * Declares the tip types in the Avatar namespace. TipState names three tip outcomes, and
 * QiPaoTipData carries one bubble tip's text, the 3D object it points at, its pointer direction
 * and its screen offsets.
 */
namespace Avatar
{
    using UnityEngine;
        public partial class TipManager
    {
    }
    public enum TipState
    {
        Error,
        Inner,
        Have
    }
    public class QiPaoTipData
    {
        /// <summary>
        /// 显示文本
        /// </summary>
        public string tips;
        /// <summary>
        /// 对应3d人物身上的对象，
        /// 一般会结合tips的朝向进行吐司提示
        /// </summary>
        public GameObject target = null;
        /// <summary>
        /// 小圆点朝向
        /// </summary>
        public QiPaoPointDir pointDir;
        public PointInType inType = PointInType.Error;
        public bool haveRole;
        public float xOffset = 0.0f;
        public float yOffset = 0.0f;
        public Vector2 screenPosition;
    }
}
