/*
 * RushOption replaces all dropdown options with one text-only option per string, in array order.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIDropdown : Dropdown
{
    public void RushOption(string[] textList)
    {
        options.Clear();
        for (int i = 0; i < textList.Length; i++)
        {
            Dropdown.OptionData op = new Dropdown.OptionData(textList[i]);
            options.Add(op);
        }
    }
}
