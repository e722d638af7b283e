using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    /// <summary>
    /// One row of the achievement list: an achievement group, one page per level (WKAchievementItem),
    /// paged sideways by a banner whose drags the list's ScrollRect also receives.
    /// </summary>
    public class WKAchievementCell : MonoBehaviour
    {
        [SerializeField] private PictureBannerWidget banner;
        [SerializeField] private WKAchievementItem[] items;

        public void SetDataOne(AchievementGroup group, ScrollRect scrollRect)
        {
            if (banner != null) banner.scrollRect = scrollRect;
            var levels = group?.tableAchievements;
            int count = levels == null ? 0 : levels.Count;
            for (int i = 0; i < items.Length; i++)
            {
                items[i].gameObject.SetActive(i < count);
                if (i >= count) continue;
                // A group of one level has no arrows to the other levels.
                if (count == 1) items[i].SetDataOne(levels[i]);
                else items[i].SetData(levels[i]);
            }
        }
    }
}
