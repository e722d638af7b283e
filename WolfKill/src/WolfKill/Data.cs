/*
 * Serializable payload holding a room id and a game type; RootObject nests it.
 */
using Newtonsoft.Json;
using System;

namespace WolfKill
{
    [Serializable]
    public class Data
    {
        public int roomId;
        public int gameType;
    }
}
