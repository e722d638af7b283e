/*
 * Forwards visibility, animation and star-group calls to a Spine SkeletonGraphic and a
 * DlgWkSeasonStarController. InitStarGroup must run before RefreshStarGroup so the star group has
 * a starting level to compare against.
 */
using Spine.Unity;
using UnityEngine;

public class DlgWkDuanweiSpine : MonoBehaviour
{
    public GameObject spineGo;
    public SkeletonGraphic spine;
    public DlgWkSeasonStarController starGroup;

    public void SetActiveSpine(bool isActive)
    {
        spineGo.SetActive(isActive);
    }

    public void PlaySpine(string anim, bool isLoop = false, int trackIndex = 0)
    {
        spine.AnimationState.SetAnimation(trackIndex, anim, isLoop);
    }

    public void SetActiveStar(bool isActive)
    {
        starGroup.SetActive(isActive);
    }

    public void InitStarGroup(int level)
    {
        starGroup.InitData(level);
    }

    /// <summary>
    /// True only when more than one star slot changed.
    /// </summary>
    public bool RefreshStarGroup(int level)
    {
        return starGroup.RefreshData(level);
    }

    public void PlayStar(string anim)
    {
        starGroup.PlayAnim(anim);
    }
}
