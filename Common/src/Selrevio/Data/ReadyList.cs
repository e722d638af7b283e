/*
 * Declares no members, so the contents of a JSON readyList object are ignored.
 */
using Newtonsoft.Json;
using UnityEngine;
 

namespace Selrevio.Data
{
    [System.Serializable]
    public class ReadyList {
    }
}
