/*
 * Swaps the material of every child Graphic between fromMat and toMat, skipping those in
 * ignoreGraphics. Awake caches the Graphics once and applies fromMat.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISwitchMat : MonoBehaviour
{
    public Material fromMat;
    public Material toMat;
    public List<Graphic> ignoreGraphics;

    private Graphic[] graphics;

    void Start()
    {

    }

    void Awake() 
    { 
        // Graphics added later, or inactive at this point, are not cached and are never switched.
        graphics = transform.GetComponentsInChildren<Graphic>();
        SwitchMaterial(false);
    }
    public void SwitchMaterial(bool isOn)
    {
        foreach (Graphic graphic in graphics)
        {
            if (!ignoreGraphics.Contains(graphic))
            {
                graphic.material = isOn ? toMat : fromMat;
            }
        }
    }
}
