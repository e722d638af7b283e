/*
 * Fills one row of a user list. Awake caches the row's widgets by fixed index from its UIItem, and
 * SetItem fills them from one user record. The name is cut to 8 characters, and the uid is stored
 * as the value of both buttons.
 */
using GameCode.Scripts.Manager;
using Selrevio.Proto;
using UnityEngine;
/// <summary>
/// 连麦人列表item
/// </summary>
public class WheatApplyItem : MonoBehaviour
{
    UIImage u_Icon;
    UIImage u_Male;
    UIText u_Name;
    UIText u_Id;
    UIText u_Service;
    UIButton u_AgreeBtn;
    UIButton u_UnAgreeBtn;
    GameObject u_Mask;
    GifTextureContent u_Medal;
    void Awake()
    {
        GameObject[] u_items = gameObject.GetComponent<UIItem>().relatedGameObject;

        u_Id = u_items[0].GetComponent<UIText>();
        u_Icon = u_items[1].GetComponent<UIImage>();
        u_Medal = u_items[2].GetComponent<GifTextureContent>();
        u_Name = u_items[3].GetComponent<UIText>();
        u_Male = u_items[4].GetComponent<UIImage>();
        u_Service = u_items[5].GetComponent<UIText>();
        u_UnAgreeBtn = u_items[6].GetComponent<UIButton>();
        u_AgreeBtn = u_items[7].GetComponent<UIButton>();
    }

    public void SetItem(int index, UserInfoResponsedData applyInfo)
    {
        // Index is zero-based; index 0 shows "1".
        u_Id.SetText((index+1).ToString());
        HttpLoad.inst.LoadGif(applyInfo.avatar, u_Icon);
        u_Name.SetText(Utils.SubString(applyInfo.nickname,8));
        // Sprite name built from the sex value; for example, 1 gives "Icon_Sex1".
        u_Male.SetSprite("Icon_Sex"+applyInfo.sex.ToString());
        u_UnAgreeBtn.value = applyInfo.uid;
        u_AgreeBtn.value = applyInfo.uid;
        HttpLoad.inst.LoadGif(applyInfo.vipicon,u_Medal.GetComponent<UIImage>());
    }
}
