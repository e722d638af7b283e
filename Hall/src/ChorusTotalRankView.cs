/*
 * Shows the overall chorus ranking: the viewer's own entry, the first three entries on a podium
 * and the rest in a recycled list. SetData must run before SetItem, which reads the stored data.
 */
using IxsaRa;
using UnityEngine;

public class ChorusTotalRankView : MonoBehaviour
{
    private UIWrapContent _UIWrapperContent;
    private GameObject _SelfObj;
    private GameObject _TopThreeObj;
    private ChorusRankSelfView _ChorusRanSelfView;
    private ChorusTopThreeView _ChorusTopThreeView;
    private ChorusTotalData _Data;

    private void Awake()
    {
        var objs = this.gameObject.GetComponent<UIItem>().relatedGameObject;
        _UIWrapperContent = objs[0].GetComponent<UIWrapContent>();
        _SelfObj = objs[1];
        _TopThreeObj = objs[2];
        _ChorusRanSelfView = _SelfObj.AddComponent<ChorusRankSelfView>();
        _ChorusTopThreeView = _TopThreeObj.AddComponent<ChorusTopThreeView>();
    }

    public void SetData(ChorusTotalData data)
    {
        _Data = data;
        _ChorusRanSelfView.SetData(data.self_data);
        _ChorusTopThreeView.SetData(data.list ?? new());
        // Entries after the first three go to the list; for example, 10 entries give 7 rows, and a
        // null or shorter list gives 0.
        var count = data.list is { Count: > 3 } ? data.list.Count - 3 : 0;
        _UIWrapperContent.SetDataNum(count);
    }

    public void SetItem(Transform tr, int index)
    {
        // Row 0 shows entry 3, because the first three entries are on the podium.
        index += 3;
        tr.gameObject.GetOrAddComponent<ChorusEndRankItemView>().SetData(_Data.list[index]);
    }
}
