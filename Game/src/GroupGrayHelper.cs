/*
 * Greys out a UI group: child UIImages switch their isGray flag, and child UITexts take a fixed
 * dark grey. On false the texts get back the colours captured when the children were first
 * collected.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroupGrayHelper : MonoBehaviour
{
    private UIImage[] _images;
    private UIText[] _txts;
    private Color[] _initColors;
    private bool _isInit;

    /// <summary>
    /// On the next SetGray the children are collected again, and text colours are captured as they
    /// are at that moment.
    /// </summary>
    public void ReGetComp()
    {
        _isInit = false;
    }
    
    private bool lastFlag;
    public void SetGray(bool flag)
    {
        // The first call always applies, even SetGray(false), because _isInit is still false.
        if (_isInit && flag == lastFlag)
            return;
        
        lastFlag = flag;
        GetComps();
        
        if (_images != null)
        {
            for (int i = 0; i < _images.Length; i++)
            {
                _images[i].isGray = flag;
            }
        }
        
        if (_txts != null)
        {
            for (int i = 0; i < _txts.Length; i++)
            {
                _txts[i].color = flag ? new Color(0.2075f, 0.2075f, 0.2075f, 1) : _initColors[i];
            }
        }
    }

    private void GetComps()
    {
        if(_isInit)
            return;

        _isInit = true;
        _images = GetComponentsInChildren<UIImage>();
        _txts = GetComponentsInChildren<UIText>();

        if (_txts != null)
        {
            _initColors = new Color[_txts.Length];
            for (int i = 0; i < _txts.Length; i++)
            {
                _initColors[i] = _txts[i].color;
            }
        }
    }
}
