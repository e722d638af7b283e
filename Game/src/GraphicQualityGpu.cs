/*
 * Holds a static lookup from GPU family name to model number to a quality value of 2 or 3.
 */
using System.Collections.Generic;
using UnityEngine;

public class GraphicQualityGpu
{
    /// <summary>
    /// Outer keys are lowercase family names and inner keys are model numbers held as strings. Both
    /// dictionaries use the default case-sensitive comparer, so a lookup must use lowercase and the
    /// exact digits. For example, adreno 642 maps to 3 while adreno 640 maps to 2. The mali-g table
    /// mixes two-digit and three-digit keys, such as 68 and 610.
    /// </summary>
    public static Dictionary<string, Dictionary<string, int>> adrenoDic = new Dictionary<string, Dictionary<string, int>>()
    {
        {
            "adreno", new Dictionary<string, int>()
            {
                { "612", 2 },
                { "615", 2 },
                { "610", 2 },
                { "616", 2 },
                { "618", 2 },
                { "613", 2 },
                { "619", 2 },
                { "620", 2 },
                { "630", 2 },
                { "640", 2 },
                { "642", 3 },
                { "644", 3 },
                { "650", 3 },
                { "660", 3 },
                { "710", 3 },
                { "720", 3 },
                { "722", 3 },
                { "725", 3 },
                { "730", 3 },
                { "732", 3 },
                { "735", 3 },
                { "740", 3 },
                { "750", 3 },
                { "810", 3 },
                { "820", 3 },
                { "825", 3 },
                { "830", 3 }
            }
        },
        {
            "mali-g", new Dictionary<string, int>()
            {
                { "610", 2 },
                { "615", 2 },
                { "68", 2 },
                { "71", 3 },
                { "77", 3 },
                { "76", 3 },
                { "72", 3 },
                { "715", 3 },
                { "78", 3 },
                { "720", 3 },
                { "710", 3 },
                { "925", 3 }
            }
        },
        {
            "mali-t", new Dictionary<string, int>()
            {
                { "880", 3 }
            }
        }
    };
}
