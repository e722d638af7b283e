/*
 * Static helpers that bind one decoration entry to a pooled list row for DlgPersonalDress. Make
 * gathers the row's components into a name-keyed dictionary once per transform. SetItem then fills
 * that dictionary from the entry: it chooses an animated or static icon by type, sizes static
 * icons from SizeDic, builds the remaining-time text and shows buttons from the timeout, pick and
 * renew flags. Each button receives the row index so the dialog's click handlers can find the
 * entry in its list.
 */
using System.Collections.Generic;
using IxsaRa;
using UnityEngine;

public class PersonalDressItem
{
    /// <summary>
    /// Static icon sizes by category type; a type missing here keeps the default 208x56 in SetItem.
    /// </summary>
    public static Dictionary<string, Vector2> SizeDic = new Dictionary<string, Vector2>()
    {
        {"medal",new Vector2(208, 56)},  // 尺寸1  勋章
        {"color",new Vector2(188, 80)},  // 尺寸2  昵称颜色
        {"pendant",new Vector2(120, 120)},  // 尺寸3  头像挂件
        {"car",new Vector2(160, 160)},  // 尺寸4  座驾
        {"bubble",new Vector2(171, 75)},  // 尺寸5  聊天气泡
        {"naming",new Vector2(114, 114)},  // 尺寸6 冠名头像挂件
        {"card", new Vector2(241.6f,153.6f)}, // 尺寸7 推荐卡片
        {"gamecard", new Vector2(160,160)}, // 尺寸8 游戏分享卡片
        {"grain", new Vector2(120,120)}, // 尺寸9
        {"fleet_frame", new Vector2(254.8f,63f)}, // 尺寸10
    };
    
    /// <summary>
    /// Child order in the row prefab is fixed, and index 8 is not looked up; the keys here are the
    /// ones SetItem reads.
    /// </summary>
    public static Dictionary<string, object> Make(Transform tr) {
        return new Dictionary<string, object> {
            {"trs", tr},
            {"Icon", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>()},
            {"Title", tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>()},
            {"Time", tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>()},
            {"Btn_None", tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIButton>()},
            {"Btn_Use", tr.GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIButton>()},
            {"Btn_Using", tr.GetComponent<UIItem>().relatedGameObject[5].GetComponent<UIButton>()},
            {"Btn_Renew", tr.GetComponent<UIItem>().relatedGameObject[6].GetComponent<UIButton>()},
            {"SvgaIcon", tr.GetComponent<UIItem>().relatedGameObject[7].GetComponent<SvgaComponent>()},
            {"NamingTitle", tr.GetComponent<UIItem>().relatedGameObject[9].GetComponent<UIText>()},
            {"NamingGiver", tr.GetComponent<UIItem>().relatedGameObject[10].GetComponent<UIText>()},
            {"Naming", tr.GetComponent<UIItem>().relatedGameObject[11].GetComponent<UIText>()},
        };
    }

    public static void SetItem(Dictionary<string, object> aItem, string type, int index, PersonalDressListData data) {
        // These two types show the SVGA component instead of the image; it is paused and then
        // plays data.icon.
        if (type == "wheat" || type == "voices") {
            Tp<UIImage>.Get(aItem["Icon"]).gameObject.SetActive(false);
            Tp<SvgaComponent>.Get(aItem["SvgaIcon"]).gameObject.SetActive(true);
            Tp<SvgaComponent>.Get(aItem["SvgaIcon"]).Pause();
            Tp<SvgaComponent>.Get(aItem["SvgaIcon"]).PlaySvga(data.icon,times:0);
        }
        else
        {
            Tp<UIImage>.Get(aItem["Icon"]).gameObject.SetActive(true);
            Tp<SvgaComponent>.Get(aItem["SvgaIcon"]).gameObject.SetActive(false);
            RectTransform rTranAsset = Tp<UIImage>.Get(aItem["Icon"]).rectTransform;
            float imageWidth = 208f;
            float imageHeight = 56f;
            // For example, type "car" gives 160x160, while an unknown type stays 208x56.
            if (SizeDic.ContainsKey(type))
            {
                imageWidth = SizeDic[type].x;
                imageHeight = SizeDic[type].y;
            }
            rTranAsset.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, imageWidth);
            rTranAsset.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, imageHeight);
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(data.icon, Tp<UIImage>.Get(aItem["Icon"]));
        }
      
      
        
        Tp<UIText>.Get(aItem["Title"]).SetText(data.name);
        
        string tstr = "";
        // permanent is checked first, so a permanent entry shows the never-expiring text even when
        // timeout is 1. Otherwise an expired entry shows the expired text and a live one shows
        // timelength converted by Utils.ConvertTime.
        if (data.permanent == 1)
        {
            tstr = "永不失效";
        }
        else if(data.timeout == 1)
        {
            tstr = "已失效" ;
        }
        else
        {
            tstr = Utils.ConvertTime(data.timelength);
        }

        // Naming entries hide the plain title and show the name, giver and naming text. Other
        // types reverse this, so a reused row never keeps the wrong layout.
        if (type == "naming") {
            Tp<UIText>.Get(aItem["NamingTitle"]).gameObject.SetActive(true);
            Tp<UIText>.Get(aItem["NamingGiver"]).gameObject.SetActive(true);
            Tp<UIText>.Get(aItem["Naming"]).gameObject.SetActive(true);
            Tp<UIText>.Get(aItem["Title"]).gameObject.SetActive(false);

            Tp<UIText>.Get(aItem["NamingTitle"]).SetText(data.name);
            Tp<UIText>.Get(aItem["NamingGiver"]).SetText("赠送人: " + data.uname);
            Tp<UIText>.Get(aItem["Naming"]).SetText("冠名内容: " + data.title);
        }
        else {
            Tp<UIText>.Get(aItem["NamingTitle"]).gameObject.SetActive(false);
            Tp<UIText>.Get(aItem["NamingGiver"]).gameObject.SetActive(false);
            Tp<UIText>.Get(aItem["Naming"]).gameObject.SetActive(false);
            Tp<UIText>.Get(aItem["Title"]).gameObject.SetActive(true);
        }
        // The prefixed label is cut by Utils.StringTruncat with a limit of 15.
        Tp<UIText>.Get(aItem["Time"]).SetText(Utils.StringTruncat("剩余时间:" + tstr, 15));
        // Using shows for a live worn entry, Use for a live unworn one, None for an expired
        // non-renewable one, and Renew whenever renew is 1 regardless of the others. E.g. timeout
        // 1 with renew 1 shows only Renew, and timeout 0, pick 1, renew 1 shows Using and Renew.
        Tp<UIButton>.Get(aItem["Btn_Using"]).gameObject.SetActive(data.timeout == 0 && data.pick == 1);
        Tp<UIButton>.Get(aItem["Btn_None"]).gameObject.SetActive(data.timeout == 1 && data.renew == 0);
        Tp<UIButton>.Get(aItem["Btn_Renew"]).gameObject.SetActive(data.renew == 1);
        Tp<UIButton>.Get(aItem["Btn_Use"]).gameObject.SetActive(data.timeout == 0 && !(data.pick == 1));

        // All four buttons get the row index, which the dialog's handlers turn back into an index
        // into _DressList with Convert.ToInt32.
        Tp<UIButton>.Get(aItem["Btn_Using"]).value = index;
        Tp<UIButton>.Get(aItem["Btn_Use"]).value = index;
        Tp<UIButton>.Get(aItem["Btn_None"]).value = index;
        Tp<UIButton>.Get(aItem["Btn_Renew"]).value = index;
    }
}
