/*
 * Builds and fills list cells for expressions, each cell held as a dictionary of its transform,
 * button, icon and name text. Make caches the parts from the cell's UIItem, and SetItem fills them
 * according to the expression type: emojis get a static sprite and a visible name, and other types
 * get an animated image loaded by URL, or an "add" icon for a reserved ID.
 */
using System.Collections.Generic;
using Game.Common;
using UnityEngine;
using UnityEngine.UI;

public class ExpressionListItem
{
    private static readonly Vector2 _emojiOffMin = new Vector2(10, 10);
    private static readonly Vector2 _emojiOffMax = new Vector2(-10, -10);

    /// <summary>
    /// Reserved expression ID for the cell that adds a picture to favorites instead of showing an
    /// expression.
    /// </summary>
    private static int AddPicToFavoriteID = -6999;

    public static Dictionary<string, object> Make(Transform tr)
    {
        // The UIItem's related objects must be ordered button, icon, name.
        return new Dictionary<string, object>
        {
            ["trs"] = tr,
            ["btn"] = tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIButton>(),
            ["Icon"] = tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>(),
            ["ItemName"] = tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>(),
        };
    }

    public static void SetItem(Dictionary<string, object> aItem, Selrevio.GeneralExpressionData exData, int index)
    {
        // Compares the type ID with the Emoji enum's integer value.
        if (exData.expresson_type_id == DlgExpression.ExpressionType.Emoji.GetHashCode())
        {
            Tp<UIButton>.Get(aItem["btn"]).value = exData.id;
            // Removes any GIF components left from earlier use, so a reused cell shows the static
            // sprite.
            Tp<UIImage>.Get(aItem["Icon"]).gameObject.TryDestoryComponent<ProGifPlayerComponent>();
            Tp<UIImage>.Get(aItem["Icon"]).gameObject.TryDestoryComponent<GifTextureContent>();
            Tp<UIImage>.Get(aItem["Icon"]).SetSprite(exData.img);
            Tp<UIImage>.Get(aItem["Icon"]).color = Color.white;
            Tp<UIImage>.Get(aItem["Icon"]).GetComponent<RectTransform>().offsetMin = Vector2.zero;
            Tp<UIImage>.Get(aItem["Icon"]).GetComponent<RectTransform>().offsetMax = Vector2.zero;
            Tp<UIText>.Get(aItem["ItemName"]).gameObject.SetActive(true);
            // Strips surrounding brackets from the description, e.g. "[smile]" becomes "smile".
            Tp<UIText>.Get(aItem["ItemName"]).GetComponent<UIText>().SetText(exData.desc.TrimStart('[').TrimEnd(']'));
        }
        else
        {
            // Zero offsets make the icon fill its anchors exactly.
            Tp<UIImage>.Get(aItem["Icon"]).GetComponent<RectTransform>().offsetMin = Vector2.zero;
            Tp<UIImage>.Get(aItem["Icon"]).GetComponent<RectTransform>().offsetMax = Vector2.zero;

            Tp<UIImage>.Get(aItem["Icon"]).gameObject.GetOrAddComponent<GifTextureContent>();
            if (exData.id == AddPicToFavoriteID)
            {
                // The GIF player is disabled so it does not animate over the static add icon.
                if (Tp<UIImage>.Get(aItem["Icon"]).GetComponent<ProGifPlayerTexture2D>() != null)
                {
                    Tp<UIImage>.Get(aItem["Icon"]).GetComponent<ProGifPlayerTexture2D>().enabled = false;
                }

                Tp<UIImage>.Get(aItem["Icon"]).SetSprite("add_expression");
            }
            else
            {
                // A cell reused after showing the add icon needs its GIF player enabled again.
                if (Tp<UIImage>.Get(aItem["Icon"]).GetComponent<ProGifPlayerTexture2D>() != null)
                {
                    Tp<UIImage>.Get(aItem["Icon"]).GetComponent<ProGifPlayerTexture2D>().enabled = true;
                }

                GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(exData.img, Tp<UIImage>.Get(aItem["Icon"]), null, false);
            }

            Tp<UIButton>.Get(aItem["btn"]).value = exData.id;
            Tp<UIText>.Get(aItem["ItemName"]).gameObject.SetActive(false);
        }

        // Every expression cell's button gets control ID 1000, whatever its type.
        Tp<UIButton>.Get(aItem["btn"]).controlID = 1000;
    }

    public static void SetCurrent(Dictionary<string, object> aItem, bool isShow)
    {
    }
}
