/*
 * Base for a rank page. Awake finds the scrolling table and the toggle group, then wraps toggle
 * slots 0 and 1 under keys 0 and 1, creating slot 0 with true. It then calls the derived OnAwake,
 * which can rely on _Content and both wrappers already being set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 基础的榜单页(本月，本周，日榜可继承)。
/// </summary>
public abstract class BaseRankPageView : MonoBehaviour
{
    // Gameobjects[0] : Table
    // Gameobjects[1] : Toggle
    protected GameObject[] _Objs;
    protected UIWrapContent _Content;

    //本月，本周
    protected RankToggleBtnWrapper _MonthWrapper;
    protected RankToggleBtnWrapper _WeekWrapper;
    protected Dictionary<int,RankToggleBtnWrapper> _Index2ToggleBtn=new Dictionary<int, RankToggleBtnWrapper>();

    public abstract void OnItemUpdate(int a, object b);
    public abstract void OnAwake();
    public abstract void SetData(object datas,object ownerData);
    
    
    private void Awake()
    {
        _Objs = gameObject.GetComponent<UIItem>().relatedGameObject;
        _Content=_Objs[0].GetComponent<UIWrapContent>();

        var objs = _Objs[1].GetComponent<UIItem>().relatedGameObject;
        _Index2ToggleBtn.Add(0,new RankToggleBtnWrapper(objs[0],true));
        _Index2ToggleBtn.Add(1,new RankToggleBtnWrapper(objs[1]));
        OnAwake();
    }

    public void OnToggleSelect(int index)
    {
        // Activates only the wrapper whose key equals index; an index with no entry deactivates
        // both.
        foreach (var item in _Index2ToggleBtn)
        {
            item.Value.SetActive(item.Key==index);
        }
    }
}
