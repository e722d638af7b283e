/*
 * Plain data for the first-win gift dialog: texture URLs, an item background color, and a list of
 * items, each with count, icon URL and font color.
 */
using System.Collections.Generic;
using UnityEngine;
namespace WolfKill
{
    public class FirstWinGiftDataItem
    {
        public int num;
        public string icon_Url;
        public string color;
    }
    
    public class FirstWinGiftData
    {
        public string bg_Texture_url;
        public string buy_Texture_url;
        public string closeBtn_Texture_url;
        public string itemBgColor;
        public List<FirstWinGiftDataItem> itemList;
    }
}
