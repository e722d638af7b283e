/*
 * Shows the award on the chorus end-rank screen: SetData shows both cached objects and loads the
 * award picture, or hides both objects when the award is null.
 */
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;

public class ChorusEndRankAwardView : MonoBehaviour
{
    private UIImage _Icon;
    private GameObject _Obj1;
    private GameObject _Obj2;

    private void Awake()
    {
        var objs = gameObject.GetComponent<UIItem>().relatedGameObject;
        _Icon= objs[0].GetComponent<UIImage>();
        _Obj1 = objs[1];
        _Obj2 = objs[2];
    }

    public void SetData(ChorusAwardData data)
    {
        if (data == null)
        {
            _Obj1.SetActive(false);
            _Obj2.SetActive(false);
            return;
        }
        _Obj1.SetActive(true);
        _Obj2.SetActive(true);
        HttpLoad.inst.LoadGifForAvatar(data.pic, _Icon);
    }
}
