/*
 * Declares no members, so any keys inside a JSON extraTaskAddTicker object are ignored on
 * deserialization.
 */
using Newtonsoft.Json;
using UnityEngine;


namespace Selrevio.Data
{
    [System.Serializable]
    public class ExtraTaskAddTicker {
    }
}
