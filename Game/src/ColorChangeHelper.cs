/*
 * Tints every child sprite renderer, mesh renderer material and particle start colour by
 * multiplying it by changeColor, and undoes the tint by dividing by it. Child components are found
 * on first use and cached until ReGetComp is called.
 */
using UnityEngine;

public class ColorChangeHelper : MonoBehaviour
{
    public Color changeColor;
    private SpriteRenderer[] _srArray;
    private MeshRenderer[] _mrArray;
    private ParticleSystem[] _psArray;
    private bool _isInit;

    public void ReGetComp()
    {
        _isInit = false;
    }
    
    private bool _currFlag;
    public void ChangeColor(bool flag)
    {
        GetComps();
        // _currFlag starts false, so a first ChangeColor(false) does nothing. Repeating the same
        // flag never applies the tint twice.
        if (_currFlag == flag)
            return;
        _currFlag = flag;

        if (_srArray != null)
        {
            for (int i = 0; i < _srArray.Length; i++)
            {
                Color color = _srArray[i].color;
                // Example: colour (1, 0.5, 0.5, 1) times changeColor (0.5, 0.5, 0.5, 1) gives
                // (0.5, 0.25, 0.25, 1). Dividing by the same values restores it.
                _srArray[i].color = flag ? color * changeColor : new Color(color.r / changeColor.r, color.g / changeColor.g, color.b / changeColor.b, color.a / changeColor.a); 
            }
        }
       
        if (_mrArray != null)
        {
            for (int i = 0; i < _mrArray.Length; i++)
            {
                Color color = _mrArray[i].material.color;
                _mrArray[i].material.color =flag ? color * changeColor : new Color(color.r / changeColor.r, color.g / changeColor.g, color.b / changeColor.b, color.a / changeColor.a); ;
            }
        }
        
        if (_psArray != null)
        {
            for (int i = 0; i < _psArray.Length; i++)
            {
                var main = _psArray[i].main;
                var color = main.startColor.color;
                main.startColor = flag ? color * changeColor : new Color(color.r / changeColor.r, color.g / changeColor.g, color.b / changeColor.b, color.a / changeColor.a);
            }
        }
    }

    private void GetComps()
    {
        if(_isInit)
            return;

        _isInit = true;
        _srArray = GetComponentsInChildren<SpriteRenderer>();
        _mrArray = GetComponentsInChildren<MeshRenderer>();
        _psArray = GetComponentsInChildren<ParticleSystem>();
    }
}
