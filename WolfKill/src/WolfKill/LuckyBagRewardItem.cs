/*
 * One reward cell in the result popup: icons ending in .svga play through SvgaComponent, any other
 * icon is loaded as a GIF texture, and the reward count is shown as text.
 */
using LitJson;
using Selrevio;
using UnityEngine;
using WolfKill;

namespace WolfKill
{
    public class LuckyBagRewardItem : MonoBehaviour
    {
        public GifTextureContent imgIcon;
        public SvgaComponent svgaIcon;
        public UIText txtNumber;


        public void Init(LuckyBagLotteryResponseReward msg)
        {
            var icon = msg.goods.icon;
            // The extension check is case-sensitive, so a name ending in .SVGA takes the GIF path.
            if (icon.EndsWith(".svga"))
            {
                svgaIcon.gameObject.SetActive(true);
                imgIcon.gameObject.SetActive(false);
                svgaIcon.PlaySvga(icon, null, 0);
            }
            else
            {
                svgaIcon.gameObject.SetActive(false);
                imgIcon.gameObject.SetActive(true);
                imgIcon.LoadGif(msg.goods.icon);
            }
            txtNumber.text = msg.goods.num.ToString();
        }
    }
}
