/*
 * Shows a player's season star badge. Awake caches the title image, name and count from UIItem
 * related objects 0 to 2. SetSeasonStarLevel fills them from the ConfTableRankStar row at level +
 * 1, then rebuilds the layout so sizes follow the new content.
 */
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;
using WolfKill;
using WolfKill.Config;

public class PlayerSeasonStarItem : MonoBehaviour
{
    private UIImage imgTitle;
    private UIText txtName;
    private UIText txtCount;

    private void Awake()
    {
        var item = gameObject.GetComponent<UIItem>();
        imgTitle = item.relatedGameObject[0].GetComponent<UIImage>();
        txtName = item.relatedGameObject[1].GetComponent<UIText>();
        txtCount = item.relatedGameObject[2].GetComponent<UIText>();
    }

    public void SetSeasonStarLevel(int level)
    {
        // Null when Awake has not run, for example while the object has never been active.
        if (imgTitle == null)
        {
            return;
        }
        // 大于0 才显示星
        if (level > 0)
        {
            // Level 0 or below leaves earlier content unchanged. For example, level 3 reads row 4
            // and shows "x3".
            var nowConfig = ConfTableRankStar.Get(level + 1);
            imgTitle.SetSprite(nowConfig.levelicon);
            imgTitle.SetNativeSize();
            txtName.text = Singleton<SaiJiMod>.Inst.GetSeasonLevelName(nowConfig.rating);
            txtCount.text = "x" + level.ToString();
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetComponent<RectTransform>());
        }
    }

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }
}
