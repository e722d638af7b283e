using IxsaRa;
using UnityEngine;

/// <summary>
/// One cell of the saved outfits: cell 0 adds a new save (it shows how many are kept), the others
/// show a saved outfit's picture and whether it is the one worn. The cell's button carries the
/// outfit's index.
/// </summary>
public class AvatarSaveItem : MonoBehaviour
{
	public UIButton btn;
	public UnityEngine.UI.Image icon;
	public GameObject addObj;
	public UIText countText;
	public GameObject choose;
	public UIButton delBtn;

	private int index = -1;

	/// <summary>The add cell, with the count of saved outfits.</summary>
	public void SetInfo(int count)
	{
		index = -1;
		addObj.SetActive(true);
		icon.gameObject.SetActive(false);
		choose.SetActive(false);
		delBtn.gameObject.SetActive(false);
		countText.SetText($"{count}/{ParamUtils.GetInt(5, 0)}");
	}

	public void SetInfo(SaveAvatarData data, int index, bool isCur)
	{
		this.index = index;
		btn.value = index;
		delBtn.value = index;
		addObj.SetActive(false);
		icon.gameObject.SetActive(true);
		delBtn.gameObject.SetActive(true);
		choose.SetActive(isCur);
	}

	/// <summary>Marks the cell when its outfit is the one picked last (DlgAvatar's saveIndex).</summary>
	public void SetSelected()
	{
		choose.SetActive(index >= 0 && index == DlgAvatar._ins.saveIndex);
	}
}
