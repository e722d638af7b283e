/*
 * Fills one description row with a left and right text.
 */
using UnityEngine;

public class DrawPrizeDescItem : MonoBehaviour {

    public UIText left;
    public UIText right;

    // 初始化物品数据
    public void SetData(string leftStr, string rightStr)
    {
        left.text = leftStr;
        right.text = rightStr;
    }
}
