/*
 * Helpers that keep UI item lists as List of object, where each item is a string-keyed dictionary
 * built by MakeUIItem.Make. FindItemTrs searches such a list by the "trs" entry, and AddNewItem
 * appends to it.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class MakeWrapContent
{
    public static List<object> CreateList()
    {
        return new List<object>();
    }

    /// <summary>
    /// list must be a List&lt;object&gt; whose elements are all dictionaries like those from
    /// MakeUIItem.Make. Returns the first one whose "trs" is tr, else null.
    /// </summary>
    public static Dictionary<string, System.Object> FindItemTrs(System.Object list, Transform tr)
    {
        // The cast gives null for any other list type, and Count then throws; each element must be
        // a dictionary with a "trs" key.
        List<System.Object> js = list as List<System.Object>;
        for (int i = 0; i < js.Count; i++)
        {
            Dictionary<string, System.Object> it = js[i] as Dictionary<string, System.Object>;
            if (it["trs"] as Transform == tr) return it;
        }

        return null;
    }

    public static void AddNewItem(System.Object list, System.Object item)
    {
        (list as List<System.Object>).Add(item);
    }
}

public class MakeUIItem
{
    /// <summary>
    /// Stores the transform under "trs" and its UIButton under "btn". From the UIItem's related
    /// objects it takes the image of entry 0 as "Icon", and the texts of entries 1, 4 and 3 as
    /// "Name", "Cnt" and "QhLevel".
    /// </summary>
    public static Dictionary<string, System.Object> Make(Transform tr)
    {
        Dictionary<string, System.Object> It = new Dictionary<string, System.Object>();
        It["trs"] = tr;
        It["btn"] = tr.GetComponent<UIButton>();
        It["Icon"] = tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>();
        It["Name"] = tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>();
        It["Cnt"] = tr.GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIText>();
        It["QhLevel"] = tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIText>();
        return It;
    }

}
