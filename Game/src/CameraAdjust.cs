/*
 * Keeps the camera's view sized so the design width fits the screen. Awake records the starting
 * design size and camera size. Calculate, which runs every frame and also in the editor, rescales
 * the orthographic size or the field of view from the screen-to-design ratios. The Set and Reset
 * methods switch between design resolutions and push them to AppConst and to the UI CanvasScaler.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class CameraAdjust : IxsaRa.SingletonMono<CameraAdjust>
{
    /// 设置的分辨率宽
    public int designWidth = 1080;
    /// 设置的分辨率高
    public int designHeight = 1920;
    /// 主相机默认焦距
    public float size = 0;

    private Camera _camera;
    /// 默认的设计分辨率【不能修改】
    private int orgWidth;
    private int orgHight;

    public void SetWolfKillSize()
    {
        designWidth = 1080;
        designHeight = 2340;
        AppConst.designWidth = designWidth;
        AppConst.designHeight = designHeight;
        Calculate();
        
        CanvasScaler cs = UIRoot.instance.gameObject.GetComponent<CanvasScaler>();
        cs.referenceResolution = new Vector2(1080f, 2340f);
    }
    
    public void SetHallSize()
    {
        designWidth = 750;
        designHeight = 1334;
        AppConst.designWidth = designWidth;
        AppConst.designHeight = designHeight;
        Calculate();
        
        CanvasScaler cs = UIRoot.instance.gameObject.GetComponent<CanvasScaler>();
        cs.referenceResolution = new Vector2(designWidth, designHeight);
    }

    /// <summary>
    /// 重置为大厅的尺寸
    /// </summary>
    public void ResetSize()
    {
        designWidth = orgWidth;
        designHeight = orgHight;
        AppConst.designWidth = designWidth;
        AppConst.designHeight = designHeight;
        Calculate();

        if (UIRoot.instance != null)
        {
            CanvasScaler cs = UIRoot.instance.gameObject.GetComponent<CanvasScaler>();
            cs.referenceResolution = new Vector2(designWidth, designHeight);
        }
    }

    /// <summary>
    /// 计算
    /// </summary>
    void Calculate()
    {
        // The width is narrowed by AdvCamRect's viewport fraction, so the ratios use the visible
        // area.
        int screenWidth = (int) (Screen.width * AdvCamRect.m_ScreenWP);
        int screenHeight = Screen.height;
		float rate1 = (screenWidth * 1f / designWidth);
		float rate2 = (screenHeight * 1f / designHeight);
        if (_camera.orthographic)
        {
								// For example, a 1080x1920 design on a 1080x2340 screen gives
								// rate1 1 and rate2 1.21875, so the size grows by 1.21875 and the
								// width still fits.
								_camera.orthographicSize = size * rate2 / rate1;
        }
        else
        {
				float dist = 10;
				float wSize = size * rate2 / rate1;
								// wSize is the half-height at distance 10, matching how Awake
								// derived size, so the field of view is twice its arctangent.
								_camera.fieldOfView = Mathf.Atan(wSize / dist) * Mathf.Rad2Deg * 2;
        }
    }

    void Awake()
    {
        orgWidth = designWidth;
        orgHight = designHeight;
		
        // AdvCamRect has to be present before Calculate runs, since its Awake sets m_ScreenWP.
        if (GetComponent<AdvCamRect>() == null)
        {
            gameObject.AddComponent<AdvCamRect>();
        }
        _camera = GetComponent<Camera>();
        if (size <= 0)
        {
            if (_camera.orthographic)
            {
                size = _camera.orthographicSize;
            }
            else
            {
                float dist = 10;
                size = dist * Mathf.Tan(Mathf.PI / 180 * _camera.fieldOfView / 2);
            }
        }

        Calculate();
    }

    void Update()
    {
        Calculate();
    }
}
