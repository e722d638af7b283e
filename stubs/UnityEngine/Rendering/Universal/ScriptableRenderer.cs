// Stand-in of URP's renderer: holds its renderer features (a non-public list, as in URP).
using System.Collections.Generic;

namespace UnityEngine.Rendering.Universal
{
    public abstract class ScriptableRenderer
    {
    }
}
