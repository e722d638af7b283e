/*
 * Shows a suit's completion rewards in a dialog with a claim button, and posts the claim to the
 * server. Open takes a five-element object array: suit id, suit name, status, a JSONArray of
 * rewards and a success callback. It then loads the dialog prefab. OnInit wires the widgets, and
 * OnShow fills one reward cell per array entry. A successful claim runs the callback and closes
 * the dialog. The dialog's name is pushed on UINameStack when it opens and popped when it hides.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using SimpleJSON;
using Selrevio;
using Event = Selrevio.Event;
using GameCode.Scripts.Manager;
using Const = Selrevio.Const;

public partial class DlgSuitAward : DlgBase
{
    #region UI Variable Define
    static DlgSuitAward _ins;
    /// <summary>
    /// Lazily created single instance.
    /// </summary>
    public static DlgSuitAward ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = new DlgSuitAward();
            }
            return _ins;
        }
    }
    GameObject itemPrefab;
    UIText titleText;
    private UIScrollView scrollView;
    RectTransform content;
    ContentSizeFitter contentSizeFitter;
    GridLayoutGroup contentLayout;
    UIButton enterBtn;
    UIImage enterBtnImg;
    UIText enterBtnText;
    public int status { get; private set; }
    public int id { get; private set; }
    #endregion
    JSONArray jsonArray;
    string suitName;
    Action onReceiveSuccess;
    public override void Open(Action closeF, Transform trs, object param)
    {
        object[] arr = param as object[];
        // param must be an object array laid out as id (int), name (string), status (int), rewards
        // (JSONArray), callback (Action); the int casts throw on any other type.
        id = (int)arr[0];
        suitName = arr[1] as string;
        status = (int)arr[2];
        jsonArray = arr[3] as JSONArray;
        onReceiveSuccess = arr[4] as Action;
        LoadPrefab("DlgSuitAward", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        // Indices into relatedGameObject follow the prefab setup: 0 cell prefab, 1 title, 2
        // content, 3 claim button, 4 scroll view.
        itemPrefab = m_Dlg.relatedGameObject[0];
        titleText = m_Dlg.relatedGameObject[1].GetComponent<UIText>();
        content = m_Dlg.relatedGameObject[2].transform as RectTransform;
        contentSizeFitter = content.GetComponent<ContentSizeFitter>();
        contentLayout = content.GetComponent<GridLayoutGroup>();
        enterBtn = m_Dlg.relatedGameObject[3].GetComponent<UIButton>();
        enterBtnImg = m_Dlg.relatedGameObject[3].GetComponent<UIImage>();
        enterBtnText = enterBtnImg.transform.Find("UIText").GetComponent<UIText>();
        scrollView = m_Dlg.relatedGameObject[4].GetComponent<UIScrollView>();
        // Id -1 closes the dialog and id 100 is the claim button.
        SetEvent((ushort)Event.onMouseClick, -1, OnCloseBtnClick);
        SetEvent((ushort)Event.onMouseClick, 100, OnEnterBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        titleText.SetText(suitName + "集齐奖励");
        RefreshEnterBtn();
        int itemNum = jsonArray == null ? 0 : jsonArray.Count;
        int childCount = content.childCount;
        // Up to three rewards are centred in a content rect stretched to zero side offsets, with
        // horizontal scrolling off. More than three are left-aligned, and the size fitter widens
        // the content so it can scroll.
        if (itemNum <= 3)
        {
            contentSizeFitter.enabled = false;
            contentLayout.childAlignment = TextAnchor.MiddleCenter;
            content.offsetMin = new Vector2(0, content.offsetMin.y);
            content.offsetMax = new Vector2(0, content.offsetMax.y);
            scrollView.horizontal = false;
        }
        else
        {
            contentSizeFitter.enabled = true;
            contentLayout.childAlignment = TextAnchor.MiddleLeft;
            scrollView.horizontal = true;
        }
        for (int i = 0; i < itemNum; i++)
        {
            Transform item;
            // Existing children are reused and only missing cells are instantiated.
            if (i < childCount)
            {
                item = content.GetChild(i);
            }
            else
            {
                item = GameObject.Instantiate(itemPrefab, content).transform;
            }
            Utils.SafeActive(content.GetChild(i), true);
            SetItem(item, jsonArray[i]);
        }
        // Surplus cells are hidden, not destroyed: with 5 children and 2 rewards, children 2 to 4
        // are deactivated.
        if (childCount > itemNum)
        {
            for (int i = itemNum; i < childCount; i++)
            {
                Utils.SafeActive(content.GetChild(i), false);
            }
        }
    }

    private void RefreshEnterBtn()
    {
        // Status 1 is not yet achieved and 3 is already claimed, and both disable the button. Only
        // 2 enables claiming. Any other value leaves the button as it was.
        switch (status)
        {
            default:
                return;
            case 1:
                enterBtnText.SetText("未达成");
                enterBtn.interactable = false;
                break;
            case 2:
                enterBtnText.SetText("立即领取");
                enterBtn.interactable = true;
                break;
            case 3:
                enterBtnText.SetText("已领取");
                enterBtn.interactable = false;
                break;
        }
    }

    private void SetItem(Transform item, JSONNode jsonNode)
    {
        UIText infoTxt = item.Find("InfoText").GetComponent<UIText>();
        UIImage awardImg = item.Find("Content/AwardImg").GetComponent<UIImage>();
        SvgaComponent svgaCom = item.Find("Content/SvgaCom").GetComponent<SvgaComponent>();
        AspectRatioFitter asp = awardImg.GetComponent<AspectRatioFitter>();
        infoTxt.SetText((string)jsonNode["title"]);
        string pic = jsonNode["pic"];
        // Pictures ending in ".svga" play through the SVGA component. All others load into the
        // image, which takes the loaded sprite's aspect ratio.
        if (pic.EndsWith(".svga"))
        {
            Utils.SafeActive(svgaCom, true);
            Utils.SafeActive(awardImg, false);
            svgaCom.PlaySvga(pic);
            return;
        }

        Utils.SafeActive(svgaCom, false);
        Utils.SafeActive(awardImg, true);
        HttpLoad.inst.LoadGif(pic, awardImg, () =>
        {
            float width = awardImg.sprite.rect.width;
            float height = awardImg.sprite.rect.height;
            asp.aspectRatio = width / height;
        });
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        UINameStackPop();
    }
    protected virtual void OnCloseBtnClick(int a, object b)
    {
        Close();
    }

    protected virtual void OnEnterBtnClick(int a, object b)
    {
        // A failed or empty reply shows a toast and keeps the dialog open. Only a success runs
        // onReceiveSuccess and closes it.
        HttpRequestUtil.AsyncGet(string.Format("{0}&suit_id={1}", Const.LE_API_Hall.ReceiveSuitAward, id), (string json) =>
        {
            Debugger.Log("领取套装奖励：" + json);
            if (string.IsNullOrEmpty(json))
            {
                UIHallUtils.ShowToast("网络异常！");
                return;
            }

            JSONNode jsonNode = JSONNode.Parse(json);
            if (jsonNode["error"] != 0)
            {
                UIHallUtils.ShowToast(jsonNode["error_msg"]);
                return;
            }
            else
            {
                UIHallUtils.ShowToast("恭喜您奖励领取成功");
            }

            onReceiveSuccess?.Invoke();
            Close();
        });
    }

    public override void NativeBackBtnEvent(object b)
    {
        // The back button closes only when this dialog is on top of the UI name stack.
        if (TopUIName == mz_Name)
            OnCloseBtnClick(0, null);
    }
}
