/*
 * Runs once before the splash screen. It builds and searches a List of the TextCore OTL_FeatureTag
 * enum at startup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.TextCore;

internal static class IL2CPPEnumPrewarm
{
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSplashScreen)]
    private static void PrewarmEnumGenerics()
    {
        new List<OTL_FeatureTag>
        {
            OTL_FeatureTag.liga
        }.Contains(OTL_FeatureTag.liga);
    }
}
