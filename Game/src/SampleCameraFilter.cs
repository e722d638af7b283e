/*
 * Passes every camera frame through unchanged and, at most every 0.1 s by GTime, also copies it
 * into rt. rt is allocated at the first copy and released on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class SampleCameraFilter : MonoBehaviour
{
    GTime aT = new GTime();
    public RenderTexture rt;
    void Awake()
    {
        aT.Start();
    }

    void OnRenderImage(RenderTexture src, RenderTexture des)
    {
        if (aT.Pass(0.1f))
        {
            if (rt == null)
            {
                rt = RenderTexture.GetTemporary(src.width, src.height);
            }
            rt.MarkRestoreExpected();
            Graphics.Blit(src, rt);
        }
        Graphics.Blit(src, des);
    }

    void OnDestroy()
    {
        if (rt != null)
        {
            RenderTexture.ReleaseTemporary(rt);
        }
    }
}
