/*
 * Static helpers for an expression list item held as a string-keyed dictionary. Make collects the
 * transform plus the button and icon from relatedGameObject slots 0 and 1. SetItem loads the GIF
 * into the icon, resets its color and offsets, and sets the button's control ID; SetCurrent does
 * nothing.
 */
using System.Collections.Generic;

public class SquareExpressionListItem
{
    public static Dictionary<string, object> Make(UnityEngine.Transform tr)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("trs", tr);
        param.Add("btn", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIButton>());
        param.Add("Icon", tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIImage>());


        return param;
    }

    public static void SetItem(Dictionary<string, object> aItem, ILCode.Hall.Msg.Http.Square.GetEmotionData exData, int index)
    {
        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(exData.img, Tp<UIImage>.Get(aItem["Icon"]), null);

        Tp<UIImage>.Get(aItem["Icon"]).color = UnityEngine.Color.white;
        // Zero offsets put the icon's edges exactly on its anchors.
        Tp<UIImage>.Get(aItem["Icon"]).GetComponent<UnityEngine.RectTransform>().offsetMin = UnityEngine.Vector2.zero;
        Tp<UIImage>.Get(aItem["Icon"]).GetComponent<UnityEngine.RectTransform>().offsetMax = UnityEngine.Vector2.zero;

        UIButton btn = Tp<UIButton>.Get(aItem["btn"]);
        // 1000 is the ID DlgSquarePostExpression binds to OnExpressionItemClick; the button's
        // value is not set here.
        btn.controlID = 1000;
    }

    public static void SetCurrent(Dictionary<string, object> aItem, bool isShow)
    {

    }
}
