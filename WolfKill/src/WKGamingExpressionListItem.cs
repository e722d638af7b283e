/*
 * Binds expression list cells through string-keyed dictionaries instead of a component. Make reads
 * the cell's UIItem related objects by position and stores them under "trs", "btn", "Icon" and
 * "ItemName". SetItem then fetches them through Tp<T>.Get and fills them from a
 * GeneralExpressionData. Emoji entries show a static "wk_"-prefixed sprite with the GIF components
 * removed. Other entries ensure a GifTextureContent and either show the add-to-favorites sprite or
 * load the GIF named by img.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Common;

public class WKGamingExpressionListItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();

        dic.Add("trs", tr);
        // The related objects must be ordered with the button at 0, the icon at 1 and the name
        // text at 2. A shorter list throws here.
        dic.Add("btn", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIButton>());
        dic.Add("Icon", tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>());
        dic.Add("ItemName", tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>());


        return dic;
    }

    private static readonly Vector2 _emojiOffMin = new Vector2(10f, 10f);
    private static readonly Vector2 _emojiOffMax = new Vector2(-10f, -10f);
    /// <summary>
    /// Entries with this id are the add-to-favorites cell rather than a real expression.
    /// </summary>
    private static int AddPicToFavoriteID = -6999; // 一个比较独特的 ID 好计算名字

    public static void SetItem(Dictionary<string, object> aItem, GeneralExpressionData exData, int index)
    {
        if( exData.expresson_type_id == (int)DlgWKGamingPrivateMsgExpression.ExpressionType.Emoji)
        {
            Tp<UIButton>.Get(aItem["btn"]).value = exData.id;
            // GIF components are removed so that a cell which last showed a GIF displays the
            // static sprite. For example, an img of abc gives the sprite wk_abc.
            DlgExtention.TryDestoryComponent<ProGifPlayerComponent>(Tp<UIImage>.Get(aItem["Icon"]).gameObject);
            DlgExtention.TryDestoryComponent<GifTextureContent>(Tp<UIImage>.Get(aItem["Icon"]).gameObject);
            string url = string.Format("wk_{0}", exData.img);
            Tp<UIImage>.Get(aItem["Icon"]).SetSprite(url);
            Tp<UIImage>.Get(aItem["Icon"]).color = Color.white;
            // Zero offsets stretch the icon to exactly fill its parent.
            Tp<UIImage>.Get(aItem["Icon"]).GetComponent<RectTransform>().offsetMin = Vector2.zero;
            Tp<UIImage>.Get(aItem["Icon"]).GetComponent<RectTransform>().offsetMax = Vector2.zero;
            Tp<UIText>.Get(aItem["ItemName"]).gameObject.SetActive(false);
        }
        else
        {
            Tp<UIImage>.Get(aItem["Icon"]).GetComponent<RectTransform>().offsetMin = Vector2.zero;
            Tp<UIImage>.Get(aItem["Icon"]).GetComponent<RectTransform>().offsetMax = Vector2.zero;
            DlgExtention.GetOrAddComponent<GifTextureContent>(Tp<UIImage>.Get(aItem["Icon"]).gameObject);
            if (exData.id == AddPicToFavoriteID)
            {
                if (Tp<UIImage>.Get(aItem["Icon"]).GetComponent<ProGifPlayerTexture2D>() != null)
                {
                    // The GIF player's enabled state is set per entry: off while the static add
                    // sprite shows, and back on for ordinary GIF entries.
                    Tp<UIImage>.Get(aItem["Icon"]).GetComponent<ProGifPlayerTexture2D>().enabled = false;
                }

                Tp<UIImage>.Get(aItem["Icon"]).SetSprite("add_expression");
            }
            else
            {
                if (Tp<UIImage>.Get(aItem["Icon"]).GetComponent<ProGifPlayerTexture2D>() != null)
                {
                    Tp<UIImage>.Get(aItem["Icon"]).GetComponent<ProGifPlayerTexture2D>().enabled = true;
                }

                // The GIF is fetched by its img through HttpLoad into the icon.
                GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(exData.img, Tp<UIImage>.Get(aItem["Icon"]));

            }
            Tp<UIButton>.Get(aItem["btn"]).value = exData.id;
            Tp<UIText>.Get(aItem["ItemName"]).gameObject.SetActive(false);
        }
        // Both branches end with the same control id on the button.
        Tp<UIButton>.Get(aItem["btn"]).controlID = 1000;
    }

    public static void SetCurrent(Dictionary<string, object> aItem, bool isShow)
    {

    }
}
