/*
 * Has no members; a JSON deadList object deserializes to an empty instance with its contents
 * discarded.
 */
using Newtonsoft.Json;
using UnityEngine;


namespace Selrevio.Data
{
    [System.Serializable]
    public class DeadList {
    }
}
