/*
 * Declares no members, so Json.NET drops every key inside an incoming ddAuth object.
 */
using Newtonsoft.Json;
using UnityEngine;


namespace Selrevio.Data
{
    [System.Serializable]
    public class DdAuth {
    }
}
