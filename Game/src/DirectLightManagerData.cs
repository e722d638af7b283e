/*
 * Holds light name strings and an enabled flag, false by default.
 */
using System.Collections.Generic;
using Selrevio;
using UnityEngine;

public class DirectLightManagerData
{
  public List<string> lightList;
  public bool isEnable = false;
}
