using UnityEngine;

/// <summary>
/// The parts of the character picker (DlgAvatarSelect): the 3D character and its stage, the list of
/// characters, the wallet, the loading marks, and the buttons under the list (customize, buy with
/// its price, use, in use).
/// </summary>
public class AvatarSelectUI : MonoBehaviour
{
    public AvatarUILoading loadingObj;                      //下载中界面
    public GameObject playerDataLoadingObj;                 //获取玩家数据中界面

    public UIText UIText_diamond;                           //钻石文本
    public UIText UIText_diamond_1;
    public UIText UIText_money;                             //金币文本
    public UIText UIText_money_1;
    public UIText UIText_xiuTicket;                         //秀币文本
    public UIText UIText_xiuTicket_1;
    public RectTransform diamondRoot;                       //装钻石部分
    public float blinkMaxInterval = 6f;
    public float blinkMinInterval = 3f;

    public SAvatarShow3D role3D;                            //3D形象
    public UI3DShow u_Role3D;                               //UI上的3D角色
    public Transform objRoot;                               //缓存物体存放根节点
    public Transform stageRoot;                             //舞台

    public UIWrapContent wrapContent;                       //角色列表
    public UIScrollView listScrollView;

    public GameObject btnCustomer;                          //"形象定制"按钮
    public GameObject btnCharacterBuy;                      //"购买"按钮
    public GameObject btnUse;                               //"使用"按钮
    public GameObject btnUseing;                            //"使用中"按钮
    public UIText textCost;                                 //购买价格
    public GameObject diamondIcon;                          //价格的货币图标
    public GameObject moneyIcon;
    public GameObject xiuTicketIcon;

    public void SetPlayerDataLoadingObj(bool active)
    {
        playerDataLoadingObj.SetActive(active);
    }

    void CloseBtn()
    {
        btnCustomer.SetActive(false);
        btnCharacterBuy.SetActive(false);
        btnUse.SetActive(false);
        btnUseing.SetActive(false);
    }

    /// <summary>The customize button, and one of use or in use.</summary>
    public void SetCustomerMode(bool isInUse)
    {
        CloseBtn();
        btnCustomer.SetActive(true);
        btnUse.SetActive(!isInUse);
        btnUseing.SetActive(isInUse);
    }

    public void SetUseMode(bool isInUse)
    {
        CloseBtn();
        btnUse.SetActive(!isInUse);
        btnUseing.SetActive(isInUse);
    }

    /// <summary>The buy button with the price and the icon of its currency (CurrencyType).</summary>
    public void SetBuyMode(int currencyType, string cost)
    {
        CloseBtn();
        btnCharacterBuy.SetActive(true);
        diamondIcon.SetActive(currencyType == (int)CurrencyType.diamond);
        moneyIcon.SetActive(currencyType == (int)CurrencyType.coin);
        xiuTicketIcon.SetActive(currencyType == (int)CurrencyType.xiuTicket);
        textCost.SetText(cost);
    }
}
