/*
 * Declares no members, so whatever the JSON items object contains is dropped when it is read.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class Items {
    }
}
