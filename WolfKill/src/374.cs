/*
 * Holds two data containers that each pair a table id with a list of expression responses, plus
 * helpers for one expression list cell. Make collects a cell's button, icon and name components
 * into a string-keyed dictionary, and SetItem reads that dictionary back to fill the cell from a
 * GeneralExpressionData.
 */
using System.Collections.Generic;
using GameCode.Scripts.Manager;
using UnityEngine;

/// <summary>
/// 聊天表情数据
/// </summary>
public class ChatFavoritesExpressionData
{
    public int tableId;
    public List<ChatFavoritesExpressionResponseV2> ChatFavoritesExpressionResponseV2s;
}

/// <summary>
/// 通用聊天表情数据
/// </summary>
public class ChatExpressionResponseData
{
    public int TableId;
    public List<ChatExpressionResponse> ChatExpressionResponses;
}

public class ExpressionListItem
{
    private static readonly Vector2 _emojiOffMin = new Vector2(10, 10);
    private static readonly Vector2 _emojiOffMax = new Vector2(-10, -10);

    /// <summary>
    /// Reads slots 0, 1 and 2 of the item's UIItem.relatedGameObject as button, image and text. The
    /// prefab must supply at least three related objects with those components. The keys must match
    /// the ones SetItem looks up.
    /// </summary>
    public static Dictionary<string, object> Make(Transform tr)
    {
        var dic = new Dictionary<string, object>()
        {
            { "trs", tr },
            { "btn", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIButton>() },
            { "Icon", tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>() },
            { "ItemName", tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>() },
        };
        return dic;
    }

    public static void SetItem(Dictionary<string, object> aItem, GeneralExpressionData exData, int index)
    {
        // Zeroing both offsets makes the icon rect fill its anchors exactly before the GIF is
        // loaded into it.
        Tp<UIImage>.Get(aItem["Icon"]).GetComponent<RectTransform>().offsetMin = Vector2.zero;
        Tp<UIImage>.Get(aItem["Icon"]).GetComponent<RectTransform>().offsetMax = Vector2.zero;
        // A GifTextureContent is ensured on the icon object before LoadGif is called with this
        // image.
        Tp<UIImage>.Get(aItem["Icon"]).gameObject.GetOrAddComponent<GifTextureContent>();
        HttpLoad.inst.LoadGif(exData.img, Tp<UIImage>.Get(aItem["Icon"]));
        // The expression id is stored on the button as its value.
        Tp<UIButton>.Get(aItem["btn"]).value = exData.id;
        // Expression cells show no name, so the text object is hidden.
        Tp<UIText>.Get(aItem["ItemName"]).gameObject.SetActive(false);
        Tp<UIButton>.Get(aItem["btn"]).controlID = 1000;
    }

    public static void SetCurrent(Dictionary<string, object> aItem, bool isShow)
    {
    }
}
