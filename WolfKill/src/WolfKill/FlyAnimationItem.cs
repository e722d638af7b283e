/*
 * Sets a fly-animation item's identity badge: both identity children get either the wolf sprite or
 * the good-camp sprite, and only the one on the item's side is shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class FlyAnimationItem : MonoBehaviour
    {
        /// <summary>
        /// 头像
        /// </summary>
        public UIImage Head;

        public void SetHead(GamePlayerUIData flyData)
        {
        }

        public void SetIdentity(bool isWolf, bool isLeft)
        {
            var leftTr = transform.Find("identity");
            var rightTr = transform.Find("identity_1");
            UIImage identityLeft = leftTr?.GetComponent<UIImage>();
            UIImage identityRight = rightTr?.GetComponent<UIImage>();
            // Both children must exist; if either is missing, nothing changes.
            if (identityLeft == null || identityRight == null)
            { 
                return;
            }

            string res = isWolf ? "roleIcon_3001" : "roleCampIcon_1";
            identityLeft.SetSprite(res);
            identityRight.SetSprite(res);
            identityLeft.gameObject.SetActive(isLeft);
            identityRight.gameObject.SetActive(!isLeft);
        }
    }
}
