/*
 * Carries the label editor's result callback: update flag and label count.
 */
using System;
using Selrevio;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class LabelItemEditInfo
{
    public Action<bool, int> callback;
}
