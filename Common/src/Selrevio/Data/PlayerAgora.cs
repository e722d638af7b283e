/*
 * Has no members; a JSON playerAgora object becomes an empty instance with its keys discarded.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class PlayerAgora {
    }
}
