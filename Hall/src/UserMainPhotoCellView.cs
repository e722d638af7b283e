/*
 * Loads a photo into image1 and resizes it to cover at least minWidth by minHeight while keeping
 * its aspect ratio.
 */
using GameCode.Scripts;
using GameCode.Scripts.Manager;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
public class UserMainPhotoCellView : EnhancedScrollerCellView
{
    public UIImage image1;
     public float minWidth = 750;
    public float minHeight = 600;
    public void SetData(string data,int index)
    {
        // 加载完成后根据图片内容自动调整图片尺寸
        HttpLoad.inst.LoadGif(data, image1, () =>
        {
            var width = image1.sprite.texture.width;
            var height = image1.sprite.texture.height;
            var kw = minWidth/width;
            var kh = minHeight/height;
            // Taking the larger factor makes the image cover the box. Example: a 1000x1000 image
            // gives kw 0.75 and kh 0.6, so k is 0.75 and the size is 750x750.
            var k=Mathf.Max(kw,kh);
            image1.GetComponent<RectTransform>().sizeDelta = new Vector2(width * k, height * k);;
        });

        // The button value is set at once with the data index, without waiting for the load.
        image1.gameObject.GetComponent<UIButton>().value = index;
    } 
}
