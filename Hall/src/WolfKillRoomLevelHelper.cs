/*
 * Rebuilds a row of level icons under the fifth related object. The row shows one full icon per
 * five levels of the larger of level and virtualLevel, then one half icon per leftover level.
 */
using UnityEngine;

public class WolfKillRoomLevelHelper
{
	public static void SetRoomLevel(GameObject itemObj, int level, int virtualLevel)
	{
		int step = 5;
		var relatedGameObject = itemObj.GetComponent<UIItem>().relatedGameObject;
		// relatedGameObject must hold at least five entries, used by position: the four icon
		// templates, then the parent.
		var selectedItem = relatedGameObject[0];
		var unSelectedItem = relatedGameObject[1];
		var halfSelectedItem = relatedGameObject[2];
		var halfUnselectedItem = relatedGameObject[3];
		var parentTran = relatedGameObject[4].transform;
		
		if(parentTran.childCount > 0)
		{
			// Destroys all previous icons, walking backwards from the last child.
			for (int i = parentTran.childCount - 1; i >=0; i--)
			{
				GameObject.Destroy(parentTran.GetChild(i).gameObject);
			}
		}

		var max = Mathf.Max(level, virtualLevel);
		int full = max / step;
		int half = max % step;
		//满级
		if(full > 0)
		{
			for (int i = 0; i < full; i++)
			{
				// Full icon i is selected once level reaches 5(i+1). Example: level 7 and
				// virtualLevel 12 give two full icons, selected then unselected, and two half
				// icons.
				if(level >= i * step + step)
				{
					GameObject.Instantiate(selectedItem, parentTran).SetActive(true);
				}
				else
				{
					GameObject.Instantiate(unSelectedItem, parentTran).SetActive(true);
				}
			}
		}

		//半级
		if(half > 0)
		{
			for (int i = 0; i < half; i++)
			{
				// A half icon is selected when virtualLevel minus level is less than half minus i.
				// In the example, 5 is not less than 2 or 1, so both half icons are unselected.
				if(virtualLevel - level < half - i)
				{
					GameObject.Instantiate(halfSelectedItem, parentTran).SetActive(true);
				}
				else
				{
					GameObject.Instantiate(halfUnselectedItem, parentTran).SetActive(true);
				}
			}
		}
	}
}
