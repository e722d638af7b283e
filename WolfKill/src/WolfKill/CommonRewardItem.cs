/*
 * Fills one reward cell. It picks the SVGA player for ".svga" URLs and the GIF loader for any
 * other URL, then writes the amount into the "num" child, wrapped by CommonUIUtils.SetColor when a
 * non-blank color is given.
 */
using GameCode.Scripts.Manager;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
	public class CommonRewardItem : MonoBehaviour
	{
		public void SetData(string icon_url, string num, string color = "")
		{
			if (icon_url.EndsWith(".svga"))
			{
				gameObject.GetOrAddComponent<SvgaComponent>().PlaySvga(icon_url);
			}
			else
			{
				gameObject.GetOrAddComponent<GifTextureContent>().LoadGif(icon_url);
			}

			var tra = gameObject.transform.Find("num");
			var numText = tra.GetComponent<UIText>();
			numText.text = num;
			if (!color.IsNullOrWhitespace())
			{
				numText.text = CommonUIUtils.SetColor(numText.text, color);
			}
		}
	}
}
