/*
 * Plays one of two one-shot SVGA click animations on a pooled effect object and hides the object
 * again when the animation finishes.
 */
using Selrevio;
using UnityEngine;
using UnityEngine.UI;

public class HuntClickEffect : MonoBehaviour
{
    public SvgaComponent svgaComponent;
    
    public SvgaComponent svgaComponent2;
    
    public void SetStateShow(bool state)
    {
        // Activating the root marks this effect as busy. HuntGamePanel reuses it only after the
        // finish callback has deactivated it.
        gameObject.SetActive(true);
            
        // true plays the first component and false the second; the other component is hidden so
        // only one animation shows.
        if (state)
        {
            svgaComponent.gameObject.SetActive(true);
            svgaComponent2.gameObject.SetActive(false);
            svgaComponent.PlaySvga("https://dynamics-share.example/activity/222b29c5288a4fb898084888b3fe698b.svga",null,1,() =>
            {
                gameObject.SetActive(false);
            });
                        
        }
        else
        {
            svgaComponent.gameObject.SetActive(false);
            svgaComponent2.gameObject.SetActive(true);
            svgaComponent2.PlaySvga("https://dynamics-share.example/activity/5d4d12830376c574ab34cf61111e2c98.svga",null,1,() =>
            {
                gameObject.SetActive(false);
            });
        }
    }
}
