using Common.Config;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The parts of the outfit checkout panel (DlgAvatarSale): the title, the count of parts ticked,
/// the rows of parts, the total in each currency with its icon, and the panel that slides in.
/// </summary>
public class AvatarSaleUI : MonoBehaviour
{
    public UIText title;                                    //标题（购买/赠送）
    public UIText num;                                      //已选数量
    public UIWrapContent _selectLayout;                     //部件列表
    public ScrollRect scrollView;                           //部件列表滚动
    public Transform Center;                                //滑入滑出的面板
    public RectTransform bgTrans;                           //背景，高度随部件数变化
    public float oneHeight;                                 //一个部件时的背景高度
    public float twoHeight;                                 //两个部件时的背景高度
    public float normalHeight;                              //三个及以上时的背景高度

    public HorizontalLayoutGroup horizontalLayoutGroup;     //价格一行
    public GameObject diamond;                              //钻石图标
    public UIText diamondNum;                               //钻石总价
    public GameObject plusObj;                              //钻石后的加号
    public GameObject xiuTicket;                            //秀币图标
    public UIText xiuTicketNum;                             //秀币总价
    public GameObject xiuTicketPlusObj;                     //秀币后的加号
    public GameObject money;                                //金币图标
    public UIText moneyNum;                                 //金币总价
    public string redColor = "#FF4B4B";                     //余额不足时总价的颜色

    /// <summary>The title from the localized text of that id.</summary>
    public void SetTitle(int id)
    {
        title.SetText(ConfLocalize.Get(id)?.str);
    }
}
