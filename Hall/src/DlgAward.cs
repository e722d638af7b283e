/*
 * Shows a reward dialog built from the JSON node passed to Open: a title, an activity id and a
 * "reward" array whose entries each have a title and a picture URL. OnShow fills the content
 * container by reusing its existing children in order, instantiating the item prefab for any extra
 * entries and hiding leftover children. Up to three rewards are centered with scrolling off, and
 * more than three are left-aligned in a horizontally scrolling row. The claim button sends a GET
 * with the activity id and shows a toast with the outcome, closing the dialog only on success. The
 * single instance is created lazily through ins.
 */
using SimpleJSON;
using System;
using UnityEngine;
using UnityEngine.UI;
using Selrevio.Const;
using Selrevio;

public class DlgAward : DlgBase {
    /// <summary>
    /// Backing field for ins; it is created on first access and then reused, so fields persist
    /// between openings.
    /// </summary>
    private static DlgAward _ins;
    public static DlgAward ins {
        get {
            if (_ins == null) {
                _ins = new DlgAward();
            }
            return _ins;
        }
    }

    /// <summary>
    /// Set in Open and read in OnShow, so OnShow only has valid data after Open has stored the
    /// payload.
    /// </summary>
    private JSONNode jsonNode;

    private GameObject itemPrefab;
    private UIText titleText;
    private RectTransform content;
    private ContentSizeFitter contentSizeFitter;
    private GridLayoutGroup contentLayout;
    private UIScrollView scrollView;


    /// <summary>
    /// Read from the payload in OnShow and sent as the id parameter of the claim request.
    /// </summary>
    private int actId = 0;

    public override void Open(Action closeF, Transform trs, object param) {
        jsonNode = param as JSONNode;
        LoadPrefab("DlgAward", closeF, trs);
        // Open pushes this dialog's name here and OnHide pops it through UINameStackPop, so the
        // two stay paired.
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }

    public override void OnInit(GameObject Go) {
        base.OnInit(Go);
        // relatedGameObject order is fixed: 0 is the item template, 1 the title, 2 the content
        // container and 3 the scroll view.
        itemPrefab = m_Dlg.relatedGameObject[0];
        titleText = m_Dlg.relatedGameObject[1].GetComponent<UIText>();
        content = m_Dlg.relatedGameObject[2].transform as RectTransform;
        contentSizeFitter = content.GetComponent<ContentSizeFitter>();
        contentLayout = content.GetComponent<GridLayoutGroup>();
        scrollView = m_Dlg.relatedGameObject[3].GetComponent<UIScrollView>();

        // Control id -1 closes the dialog and control id 100 claims the reward.
        SetEvent((int)Enum_UI.Button, -1, OnCloseBtnClick);
        SetEvent((int)Enum_UI.Button, 100, OnEnterBtnClick);
    }

    public override void OnShow() {
        base.OnShow();

        titleText.text = (string)jsonNode["title"];
        actId = jsonNode["actId"];
        Debugger.Log(string.Format("actID:{0}", actId));
        JSONArray awards = jsonNode["reward"].AsArray;
        // A missing or non-array "reward" gives awards null, which counts as zero items, so every
        // existing child is hidden.
        int datacount = awards == null ? 0 : awards.Count;
        // Taken before the loop, so children instantiated below do not change which indexes count
        // as reused.
        int itemCount = content.childCount;
        // For example, 3 rewards turn the size fitter off and zero the horizontal offsets so the
        // row is centered with no scrolling, while 5 rewards let the fitter widen the content and
        // turn scrolling on.
        if (datacount <= 3) {
            contentSizeFitter.enabled = false;
            contentLayout.childAlignment = TextAnchor.MiddleCenter;
            content.offsetMin = new Vector2(0, content.offsetMin.y);
            content.offsetMax = new Vector2(0, content.offsetMax.y);
            scrollView.horizontal = false;
        }
        else {
            contentSizeFitter.enabled = true;
            contentLayout.childAlignment = TextAnchor.MiddleLeft;
            scrollView.horizontal = true;
        }

        for (int i = 0; i < datacount; i++) {
            Transform item;
            if (i < itemCount) {
                item = content.GetChild(i);
                
            }
            else {
                item = GameObject.Instantiate(itemPrefab, content).transform;
            }
            Utils.SafeActive(content.GetChild(i), true);
            SetItem(item, awards[i]);
        }
        // For example, with 5 existing children and 2 rewards, children 2 to 4 are hidden and kept
        // for later reuse.
        if (itemCount > datacount) {
            for (int i = datacount; i < itemCount; i++) {
                Utils.SafeActive(content.GetChild(i), false);
            }
        }
    }

    private void SetItem(Transform item, JSONNode jsonNode) {
        // Each item needs children named InfoText, Content/AwardImg and Content/SvgaCom, and
        // AwardImg needs an AspectRatioFitter.
        UIText text = item.Find("InfoText").GetComponent<UIText>();
        UIImage awardImg = item.Find("Content/AwardImg").GetComponent<UIImage>();
        SvgaComponent svgaCom = item.Find("Content/SvgaCom").GetComponent<SvgaComponent>();
        AspectRatioFitter asp = awardImg.GetComponent<AspectRatioFitter>();
        text.SetText((string)jsonNode["title"]);
        string imgUrl = (string)jsonNode["pic"];

        // A case-sensitive ".svga" suffix plays an animation. Any other URL is loaded as an image,
        // and the other component is hidden.
        if (imgUrl.EndsWith(".svga")) {
            Utils.SafeActive(svgaCom, true);
            Utils.SafeActive(awardImg, false);
            svgaCom.PlaySvga(imgUrl);
        }
        else {
            Utils.SafeActive(svgaCom, false);
            Utils.SafeActive(awardImg, true);
            // Once loaded, the fitter takes the sprite's ratio; for example, a 200 by 100 sprite
            // gives 2.
            GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(imgUrl, awardImg, () =>
            {
                float width = awardImg.sprite.rect.width;
                float height = awardImg.sprite.rect.height;
                asp.aspectRatio = width / height;
            });
        }
    }

    public override void OnHide(int Code) {
        base.OnHide(Code);

        UINameStackPop();
    }

    protected virtual void OnCloseBtnClick(int a, object b) {
        this.Close();
    }

    protected virtual void OnEnterBtnClick(int a, object b) {
        // The type parameter is always 1.
        int type = 1;
        string req = string.Format("{0}&id={1}&type={2}", LE_API_Hall.ReceiveAward, actId, type);
        Selrevio.HttpRequestUtil.AsyncGet(req, (json) =>
        {
            Debugger.Log(req + "  请求结束：" + json);
            // An empty response counts as a network failure, and the dialog stays open so the user
            // can retry.
            if (string.IsNullOrEmpty(json))
            {
                UIHallUtils.ShowToast("网络异常！");
                return;
            }
            JSONNode jSONNode = JSONNode.Parse(json);
            // A nonzero error shows the server's error_msg and keeps the dialog open.
            if (jSONNode["error"] != 0)
            {
                UIHallUtils.ShowToast(jSONNode["error_msg"]);
                return;
            }
            UIHallUtils.ShowToast("恭喜您奖励领取成功");
            this.Close();
        }, null);
    }

}
