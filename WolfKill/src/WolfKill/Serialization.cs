using System;
using System.Collections.Generic;
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// A list wrapped as an object, the form the engine's JsonUtility reads and writes (it takes
    /// no bare list): the player marks RoomMod keeps in PlayerPrefs.
    /// </summary>
    [Serializable]
    public class Serialization<T>
    {
        [SerializeField] public List<T> target;

        public Serialization()
        {
        }

        public Serialization(List<T> target)
        {
            this.target = target;
        }

        public List<T> ToList() => target;
    }
}
