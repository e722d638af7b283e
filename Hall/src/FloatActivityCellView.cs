/*
 * Displays one room activity in a scroller cell. SetData picks a layout by the activity's pid:
 * most entries get a plain image, while pid 4 gets a second image with a coloured title, a
 * description and a progress slider. Both layouts set the button URL and the red-dot visibility.
 */
using EnhancedUI.EnhancedScroller;
using GameCode.Scripts.Manager;
using TMPro;
using Selrevio.Proto;
using UnityEngine;

public class FloatActivityCellView : EnhancedScrollerCellView {
    
    public UIImage image1;
    public UIImage image2;

    public UISlider _Slider;
    public UIImage _fill;
    public UIText _title;
    public UIText _desc;

    public GameObject redDot;
    public SvgaComponent svga;

   /// <summary>
   /// Fills this cell with the given room activity
   /// </summary>
   /// <param name="data">The room activity to display</param>
    public void SetData(RoomActivityData data)
    {

        if (data.pid != 4)
        {
            image2.gameObject.SetActive(false);
            
            // With an empty appimg, neither image1 nor svga is switched here, so they keep the
            // state this reused cell had before.
            if (!string.IsNullOrEmpty(data.appimg))
            {
                image1.gameObject.SetActive(true);
                svga.gameObject.SetActive(false);
                HttpLoad.inst.LoadImage(data.appimg, image1);
            }

            gameObject.GetComponent<UIButton>().url = data.appurl;
        }
        else
        {
            image1.gameObject.SetActive(false);
            svga.gameObject.SetActive(false);
            image2.gameObject.SetActive(true);
            
            HttpLoad.inst.LoadImage(data.appimg, image2);
            
            gameObject.GetComponent<UIButton>().url = data.appurl;
            
            _title.SetText($"<color={data.text.app_name_text.color}>{data.appname}</color>");
            _desc.SetText($"<color={data.text.app_left_text.color}>{data.title}:</color><color={data.text.app_right_text.color}>{data.order_str}</color>");

            // Gives the progress ratio: score 30 of maxscore 120 gives 0.25. The cast makes the
            // division floating-point.
            _Slider.value = (float) data.score / data.maxscore;

            Color color;
            // The fill colour changes only if the cover colour string parses as an HTML colour;
            // otherwise the previous colour stays.
            if (ColorUtility.TryParseHtmlString(data.text.app_cover_color.color,out color))
            {
                _fill.color = color;
            }
        }
        
        redDot.SetActive(data.red_dot);
    }
}
