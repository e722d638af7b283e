/*
 * Drives a row of five star slots for the season rank. In Awake the controller wraps the first
 * five children in SeasonStarItem objects. Each shows one of three star objects plus a Spine
 * effect. Star values per level come from ConfTableRankStar, always keyed by level + 1. InitData
 * stores the starting level and sets stars without animation. RefreshData compares the stored
 * level's row with the new level's row. It animates a single changed slot or snaps every slot when
 * several change, then stores the new level for the next comparison.
 */
using System.Collections.Generic;
using UnityEngine;
using static WolfKill.SaiJiMod;
using WolfKill;
using WolfKill.Config;

public class SeasonStarItem
{
    private Spine.Unity.SkeletonGraphic _skeletonStar;
    private int starCount = 3;
    private List<GameObject> starList = new List<GameObject>();
    
    /// <summary>
    /// The UIItem must have at least four related objects: indices 0 to 2 are the star states and
    /// index 3 holds the Spine effect.
    /// </summary>
    public SeasonStarItem(Transform trans)
    {
        var item = trans.GetComponent<UIItem>();
        for (int i = 0; i < starCount; ++i)
        {
            starList.Add(item.relatedGameObject[i]);
        }
        _skeletonStar = item.relatedGameObject[3].GetComponent<Spine.Unity.SkeletonGraphic>();
        _skeletonStar.gameObject.SetActive(false);
    }

    public void InitStar(int star)
    {
        _skeletonStar.gameObject.SetActive(false);
        SetStar(star);
    }

    public void SetStar(int star)
    {
        for (int i = 0; i < starCount; i++)
        {
            // Exactly one of the three objects stays visible, the one whose index equals star; a
            // value outside 0 to 2 hides all three.
            starList[i].SetActive(i == star);
        }
    }

    public void PlayStar(int star, bool isUp)
    {
        _skeletonStar.gameObject.SetActive(true);
        if (isUp)
        {
            _skeletonStar.AnimationState.SetAnimation(0, $"win{star}", false);
        }
        else
        {
            // A win plays the clip for the new value, a loss the clip for the value just lost, so
            // dropping to 1 plays "lose2".
            _skeletonStar.AnimationState.SetAnimation(0, $"lose{star + 1}", false);
        }
        SetStar(star);
    }
}

public class DlgWkSeasonStarController : MonoBehaviour
{
    int itemCount = 5;
    int _beforeLevel = 0;
    List<SeasonStarItem> starItemList = new List<SeasonStarItem>(5);

    private Animator animator;
    public void Awake()
    {
        for (int i = 0; i < itemCount; ++i)
        {
            starItemList.Add(new SeasonStarItem(transform.GetChild(i)));
        }

        animator = gameObject.GetComponent<Animator>();

    }

    public void InitData(int level)
    {
        _beforeLevel = level;

        ConfTableRankStar configData = ConfTableRankStar.Get(_beforeLevel + 1);
        for(int i = 0; i < itemCount; ++i)
        {
            starItemList[i].InitStar(configData.star[i]);
        }
    }

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }

    public void PlayAnim(string animName)
    {
        animator.Play(animName, 0, 0);
    }

    public bool RefreshData(int afterLevel)
    {
        // 播放提示升级的动画
        bool isUpgrade = false;
        int index = 0;
        int changeCount = 0;
        // Both lookups use level + 1, matching InitData; a level change that alters no slot leaves
        // every slot untouched.
        ConfTableRankStar beforeData = ConfTableRankStar.Get(_beforeLevel + 1);
        ConfTableRankStar afterData = ConfTableRankStar.Get(afterLevel + 1);
        for (int i = 0;i < itemCount; ++i)
        {
            if(beforeData.star[i] != afterData.star[i])
            {
                ++changeCount;
                // Only the last changed slot is remembered, which is enough because it is used
                // only when exactly one slot changed.
                index = i;
            }
        }

        // 为大于1 时重置全部星星
        if(changeCount > 1)
        {
            for(int i = 0; i < itemCount; ++i)
            {
                starItemList[i].SetStar(afterData.star[i]);
            }
            isUpgrade = true;
        }
        else if(changeCount == 1)
        {
            // 播放星星升级或降级表现
            starItemList[index].PlayStar(afterData.star[index], afterData.star[index] > beforeData.star[index]);
        }
       
        _beforeLevel = afterLevel;
        return isUpgrade;
    }
}
