/*
 * Letterboxes the attached camera to a fixed 720:1280 aspect in Awake. On a narrower screen it
 * shrinks the viewport height and centres it vertically. On a wider screen it shrinks the width
 * and stores that fraction in the static m_ScreenWP, which CameraAdjust reads.
 */
using UnityEngine;

public class AdvCamRect : MonoBehaviour {

    public static float m_ScreenWP = 1f;

    void Awake()
    {
        float screenWP = (float)Screen.width / (float)Screen.height;
        float fix_screenWP = 720f / 1280f;  // 该值是程序规定的屏幕比
        if(screenWP != fix_screenWP) {
            Camera camera = GetComponent<Camera>();
            Rect rect = camera.rect;
            float scaleheight = screenWP / fix_screenWP; // 高度缩放比
            float scalewidth = 1f / scaleheight; //宽度缩放比
            // For example, on a 1080x2340 screen 0.4615 / 0.5625 gives 0.8205, so the height
            // becomes 0.8205 and y becomes 0.0897.
            if (scaleheight < 1) { //高度压缩（y方向压缩）
                rect.height = scaleheight;
                rect.y = (1f - scaleheight) / 2f;
            }
            else {  //上下加宽，宽度压缩（x方向压缩）
                m_ScreenWP = scalewidth;
                rect.width = scalewidth;
            }
            camera.rect = rect;
        }
    }
}
