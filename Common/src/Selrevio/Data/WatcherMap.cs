/*
 * Declares no members, so the contents of a JSON watcherMap object are dropped.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class WatcherMap {
    }
}
