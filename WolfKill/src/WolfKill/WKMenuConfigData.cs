/*
 * Holds the list of menu entries, each with a toggle ID, an index and a display name.
 */
using System;
using System.Collections.Generic;
using IxsaRa;
using UnityEngine;

namespace WolfKill
{
    public class WKMenuConfigData
    {
        [Serializable]
        public class MenuItemData
        {
            public int toggleId;
            public int toggleIdx;
            public string toggleName;
        }
        public List<MenuItemData> menuItems;
    }
}
