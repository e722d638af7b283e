/*
 * Shows a camera's view inside a UIRawImage through a temporary render texture, and lets the user
 * spin a model by dragging. Start hands back any texture already held, takes the screen size if
 * asked, gets a new temporary texture, sets it as m_Cam's target and shows it on this object's
 * UIRawImage. OnDestroy releases the texture. A pointer-up with no drag in between counts as a
 * click and invokes clickEvent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI3DShow : MonoBehaviour, IDragHandler, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler
{
    public int w;
    public int h;
    public UIRawImage m_Img;
    public RenderTexture m_Rt;
    public Camera m_Cam;
    public Transform roleTrs;
    public bool Rotate;
    
    public bool useRt = true;
    public bool useScreenSize = false;

    public RTFormat m_RTFormat = RTFormat.DefaultHDR;
    /// <summary>
    /// Start casts these values straight to RenderTextureFormat, so each must equal the number of
    /// the matching Unity format.
    /// </summary>
    public enum RTFormat
    {
        DefaultHDR = 9,
        ARGB32 = 0,
    }
    
    /// <summary>
    /// Set by any drag and cleared on every pointer-up. This is what separates a click from a drag.
    /// </summary>
    private bool isOnDrag = false;//是否执行拖拽

    public float rotateSpeed = 16;//旋转速度
    public float interval = 0.13f;
    public System.Action clickEvent;

    public void ResetRotate()
    {
        roleTrs.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
    }

    public void OnPointerDown(PointerEventData eventData)
    { }

    public void OnDrag(PointerEventData eventData)
    {
        isOnDrag = true;
        // The spin angle is the horizontal pointer delta × frame time × rotateSpeed. For example,
        // 10 px at 0.016 s with speed 16 turns the model about 2.56 degrees around the down axis.
        roleTrs.Rotate(Vector3.down, eventData.delta.x * Time.deltaTime * rotateSpeed);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!isOnDrag)
        {
            clickEvent?.Invoke();
        }
        
        isOnDrag = false;
    }

    void Start()
    {
        if (m_Rt != null)
        {
            // Start releases a texture that is already assigned with ReleaseTemporary, so m_Rt
            // must hold only textures taken from GetTemporary.
            RenderTexture.ReleaseTemporary(m_Rt);
            m_Rt = null;
        }

        if (useScreenSize)
        {
            this.w = Screen.width;
            this.h = Screen.height;
        }

        if (useRt)
        {
            RenderTextureDescriptor desc = new RenderTextureDescriptor(w, h);
            desc.colorFormat = (RenderTextureFormat)m_RTFormat;
            desc.depthBufferBits = 0;
            desc.useMipMap = false;
            desc.autoGenerateMips = false;
            m_Rt = RenderTexture.GetTemporary(desc);
            m_Cam.targetTexture = m_Rt;
            // Reads the UIRawImage on this same GameObject, not m_Img.
            gameObject.GetComponent<UIRawImage>().texture = m_Rt;
        }
        
    }

    void OnDestroy()
    {
        if (m_Rt != null)
        {
            RenderTexture.ReleaseTemporary(m_Rt);
            m_Rt = null;
        }
    }
}
