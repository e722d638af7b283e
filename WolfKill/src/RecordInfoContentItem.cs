/*
 * Builds a record row by cloning template widgets under this object. A single entry becomes one
 * plain text line. In a longer list, each numeric entry becomes a seat image with a badge on the
 * police seat, and every other entry becomes a title text. The templates are hidden after cloning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecordInfoContentItem : MonoBehaviour
{

    public UIText txtTitle;
    public GameObject objImage;
    public UIText txtOnly;

    /// <summary>
    /// A one-entry list always takes the plain-text path, even when that entry is a number. An
    /// empty list makes no clones and only hides the templates. Example: ["Vote","3","7"] with
    /// policeSeatId 7 gives a title, a seat-3 image with no badge and a seat-7 image with the
    /// badge.
    /// </summary>
    public void Init(List<string> content, int policeSeatId, int bossSeat = 0)
    {
        if (content.Count == 1)
        {
            var final = GameObject.Instantiate(txtOnly, this.transform);
            final.gameObject.SetActive(true);
            // Line breaks are stripped so the single entry shows on one line.
            final.GetComponent<UIText>().text = content[0].Replace("\n", "");
        }
        else
        {
            foreach (var line in content)
            {
                // Only an entry that parses whole as an int becomes an image, so "seat 3" stays
                // text.
                if(int.TryParse(line, out int seat))
                {
                    //座位数字
                    var final = GameObject.Instantiate(objImage, this.transform);
                    final.GetComponent<UIImage>().SetSprite(string.Format("ticket_other_{0}", seat));
                    //警徽
                    var icon_police_tr = final.transform.GetChild(0);
                    var icon_police = icon_police_tr.gameObject;
                    if (icon_police)
                    {
                        // A policeSeatId of 0 or less hides the badge on every seat.
                        if (policeSeatId > 0)
                        {
                            icon_police.SetActive(seat == policeSeatId);
                            icon_police.GetComponent<UIImage>().SetSprite("icon_police");
                        }
                        else
                        {
                            icon_police.SetActive(false);
                        }
                    }
                }
                else
                {
                    //正常文本
                    var final = GameObject.Instantiate(txtTitle, this.transform);
                    final.GetComponent<UIText>().text = line;
                }
            }
        }

        // Templates are hidden last. Image and title clones are never activated here, so they keep
        // the active state their template had when they were cloned.
        this.txtTitle.gameObject.SetActive(false);
        this.objImage.SetActive(false);
        this.txtOnly.gameObject.SetActive(false);
    }
}
