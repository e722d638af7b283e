/*
 * On Start, looks up the string for wkStrId through WkStrHelper. It fills that string's {0}, {1}…
 * placeholders with the strings looked up for paramsWkStrId, in list order. The result goes to a
 * UIText on the same object or, if there is none, a UITextMeshPro; with neither, nothing is
 * written.
 */
using System.Collections.Generic;
using UnityEngine;
using WolfKill;

public class SetWkStr : MonoBehaviour
{

    public int wkStrId;

    public List<int> paramsWkStrId;

    void Start()
    {
        // An id of zero or below leaves whatever text the object already shows.
        if (wkStrId <= 0)
            return;

        var textStr = WkStrHelper.GetSafeStr(wkStrId);
        if (paramsWkStrId.Count > 0)
        {
            var strs = new List<string>();
            foreach (var wstrid in paramsWkStrId)
            {
                strs.Add(WkStrHelper.GetSafeStr(wstrid));
            }
            textStr = string.Format(textStr, strs.ToFormatParams());
        }

        var text = gameObject.GetComponent<UIText>();
        if (text != null)
        {
            text.text = textStr;
            return;
        }

        var textPor = gameObject.GetComponent<UITextMeshPro>();
        if (textPor != null)
        {
            textPor.text = textStr;
            return;
        }

    }
}
