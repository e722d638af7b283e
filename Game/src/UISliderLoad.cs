/*
 * Whenever the UIImage's fillAmount changes, sizes rt1 to this rect's height and to its width
 * times the fill, truncated to an int, then rebuilds this rect's layout. For example, width 300
 * and fill 0.5 give 150.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISliderLoad : MonoBehaviour
{
    public RectTransform rt1;
    private float perf = 0;
    private UIImage img;
    private RectTransform trs;
    private void Awake()
    {
        img = this.GetComponent<UIImage>();
        trs = this.GetComponent<RectTransform>();

    }
    // Update is called once per frame
    void Update()
    {
        if (perf != img.fillAmount)
        {
            perf = img.fillAmount;
            int width = (int)(trs.rect.width * perf);
            rt1.sizeDelta =new Vector2(width,trs.rect.height);
            LayoutRebuilder.ForceRebuildLayoutImmediate(trs);
        }
    }
}
