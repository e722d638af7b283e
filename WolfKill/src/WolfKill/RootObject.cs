/*
 * Serializable envelope pairing a type string with a Data payload.
 */
using Newtonsoft.Json;
using System;

namespace WolfKill
{
    [Serializable]
    public class RootObject
    {
        public string type;
        public Data data;
    }
}
