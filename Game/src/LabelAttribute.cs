/*
 * Field attribute holding a display label plus a min and a max. The label-only constructor stores
 * -10000 for both bounds.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class LabelAttribute : PropertyAttribute
{
    public string label;
    public float min;
    public float max;
    
    public LabelAttribute(string label, float min, float max)
    {
        this.label = label;
        this.min = min;
        this.max = max;
    }

    public LabelAttribute(string label)
    {
        this.label = label;
        min = -10000;
        max = -10000;
    }
}
