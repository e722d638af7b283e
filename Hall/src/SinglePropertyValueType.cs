/*
 * Value kinds String 0, Number 1 and NoChineseCharacters 2, numbered implicitly.
 */
using System;


public enum SinglePropertyValueType
{
    String,
    Number,
    ///纯英文或空
    NoChineseCharacters,
    
}
