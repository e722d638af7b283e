/*
 * Shows one reward's count and icon. An icon URL ending in ".svga" that does not contain "spine"
 * is played with a SvgaComponent. Any other URL is loaded as an image and sized to its native size
 * once loaded. An empty or whitespace URL leaves the icon as it was.
 */
using WolfKill;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;
using Sirenix.Utilities;
namespace WolfKill
{
    public class RewardItem_saiJi : MonoBehaviour
    {
        public UIText textNum;
        public UIImage imageIcon;

        public void SetData(string _num, string _url)
        {
            textNum.text = _num;

            if (!_url.IsNullOrWhitespace())
            {
                imageIcon.gameObject.SetActive(true);
                if (_url.EndsWith(".svga") && !_url.Contains("spine"))
                {
                    var svga = imageIcon.gameObject.GetOrAddComponent<SvgaComponent>();
                    svga.PlaySvga(_url);
                }
                else
                {
                    imageIcon.gameObject.GetOrAddComponent<GifTextureContent>();
                    GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(_url, imageIcon.GetComponent<UIImage>(), () =>
                    {
                        imageIcon.GetComponent<UIImage>().SetNativeSize();
                    });
                }
            }
        }
    }
}
