/*
 * Pairs a display name with a CheckNamingV1 value; the class has no behavior of its own.
 */
using System;
using TMPro;
using Selrevio;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class TitleTitleWindowData
{
    public String ShowName;
    public CheckNamingV1 CheckNamingV1;

}
