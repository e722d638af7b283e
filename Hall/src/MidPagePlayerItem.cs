/*
 * Fills one list row for a team entry. Awake caches widgets from UIItem.relatedGameObject by fixed
 * index, from 0 (nickname) to 10 (title), and SetItem then fills them from a
 * MidPageGangUpListResponse, so Awake must run before SetItem. The head slots under Cmp[6] are
 * gathered into two parallel lists while their container is kept hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameCode.Scripts.Manager;
using Selrevio.Proto;

public class MidPagePlayerItem : MonoBehaviour {
    private UIText nickName;
    private UIText labelDesc1;
    private UIText labelDesc2;
    private UIText Num;
    private GameObject g_desc1;
    private GameObject g_desc2;
    private UIImage headIcon;
    private UIButton btn;
    private UIText labelEnter;
    private UIText labelName;
    List<GameObject> HeadList = new List<GameObject>();
    List<UIImage> HeadIconList = new List<UIImage>();
    void Awake()
    {
        HeadList.Clear();
        HeadList.Clear();
        var Cmp = gameObject.GetComponent<UIItem>().relatedGameObject;
        nickName = Cmp[0].GetComponent<UIText>();
        labelDesc1 = Cmp[1].GetComponent<UIText>();
        labelDesc2 = Cmp[2].GetComponent<UIText>();
        headIcon = Cmp[3].GetComponent<UIImage>();
        btn = Cmp[4].GetComponent<UIButton>();
        Num = Cmp[5].GetComponent<UIText>();

        // The head-slot container is hidden before its slots are collected.
        Cmp[6].SetActive(false);
        GameObject[] headPreList = Cmp[6].GetComponent<UIItem>().relatedGameObject;
        for (int i = 0; i < headPreList.Length; i++)
        {
            HeadList.Add(headPreList[i]);
            // Each head slot's first child holds its icon, so HeadIconList[i] pairs with
            // HeadList[i].
            HeadIconList.Add(headPreList[i].transform.GetChild(0).GetComponent<UIImage>());
        }

        g_desc1 = Cmp[7];
        g_desc2 = Cmp[8];

        labelEnter = Cmp[9].GetComponent<UIText>();
        labelName = Cmp[10].GetComponent<UIText>();
    }
    public void SetItem(int index,MidPageGangUpListResponse	 item)
    {
        nickName.SetText(item.nickname);
        HttpLoad.inst.LoadGifForAvatar(item.cover_img, headIcon);
        int leftCount = item.fleet_num;

        // Two tags show both labels and one tag hides the second; any other count leaves both
        // labels as an earlier call set them.
        if (item.game_tag.Count == 2)
        {
            labelDesc1.SetText(item.game_tag[0].name);
            labelDesc2.SetText(item.game_tag[1].name);
            Utils.SafeActive(g_desc1, true);
            Utils.SafeActive(g_desc2, true);
        }
        if (item.game_tag.Count == 1)
        {
            Utils.SafeActive(g_desc1, true);
            Utils.SafeActive(g_desc2, false);
            labelDesc1.SetText(item.game_tag[0].name);
        }
        // The count label is hidden for data_type 1 and shown for every other type.
        if (item.data_type == 1)
        {
            this.Num.gameObject.SetActive(false);
        }
        else
        {
            this.Num.gameObject.SetActive(true);
        }

        // Shows the avatar count over fleet_num; 3 avatars and fleet_num 5 give "   3/5", where
        // the leading spaces pad the text.
        Num.SetText("   " + item.user_avatars.Count + "/" + leftCount);
        // The entry's fid is stored as the button value for its click handler.
        btn.value = item.fid;
        labelName.SetText(item.title);
    }
    public void SetEnterLabel(string content)
    {
        labelEnter.text = content;
    }
}
