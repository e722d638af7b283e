/*
 * Background row for a settlement entry: SetData writes the name and description and shows the win
 * background only when isWin is true.
 */
using UnityEngine;
using UnityEngine.UI;
using WolfKill;

public class GamePlayerUIData_settlementBgItem : MonoBehaviour
{
    public GameObject bg;
    public GameObject win_bg;
    public UIText playerName;
    public UIText desText;

    //点赞
    public WkClickLikeItem ClickLikeItem;

    public void SetData(string name, string des, bool isWin)
    {
        playerName.text = name;
        desText.text = des;

        win_bg.SetActive(isWin);
    }
}
