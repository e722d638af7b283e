/*
 * Has no members; an extraTaskTipTicker object arrives as an empty instance and its contents are
 * lost.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class ExtraTaskTipTicker {
    }
}
