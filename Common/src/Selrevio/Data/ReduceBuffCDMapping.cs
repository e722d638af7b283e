/*
 * Has no members; a reduceBuffCDMapping object deserializes empty, its keys dropped.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class ReduceBuffCDMapping {
    }
}
