/*
 * Plain data holder for a watched player's id, name, icon string and stand-up flag.
 */
using Game;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill
{
    public class WatchPlayerData
    {
        public int uid;
        public string name;
        public string iconStr = "";
        public bool isStandUp;
    }
}
