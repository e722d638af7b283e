/*
 * Fills one reward cell. The count string always goes to the number text. A non-blank URL hides
 * the name text, shows the icon and hands the URL to HttpLoad to fetch the image. A null, empty or
 * whitespace URL shows the name text instead.
 */
using UnityEngine;
using UnityEngine.UI;
using GameCode.Scripts.Manager;
using Sirenix.Utilities;
using WolfKill;
using Color = UnityEngine.Color;

public class RewardItem : MonoBehaviour
{
    public UIText textNum;
    public UIImage imageIcon;
    public UIText texName;

    //_name 物品名称，_num 物品数量，_url物品资源路径
    public void SetData(string _name, string _num, string _url )
    {
        textNum.text = _num;
        if (!string.IsNullOrWhiteSpace(_url))
        {
            texName.gameObject.SetActive(false);
            imageIcon.gameObject.SetActive(true);
         
            HttpLoad.inst.LoadImage(_url, imageIcon);
        }
        else
        {
            texName.gameObject.SetActive(true);
            texName.text = _name;
        }
    }
}
