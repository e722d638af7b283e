/*
 * Fills one search-result row from an ItemData: the player's icon and name, a check mark when
 * selected, and the ID stored as the toggle's value.
 */
using UnityEngine;
using DG.Tweening;

namespace WolfKill
{
    public class WKCommonSearchPlayerItem : MonoBehaviour
    {
        [SerializeField] private GifTextureContent imgIcon;
        [SerializeField] private UIText txtName;
        [SerializeField] private GameObject objCheck;
        [SerializeField] private UIToggle toggleItem;

        public void SetData(ItemData _data)
        {
             imgIcon.LoadGif(_data.IconPath);
             txtName.text = _data.Desc;
             objCheck.SetActive(_data.bSelected);
             toggleItem.value = _data.ID;     
        }
    }
}
