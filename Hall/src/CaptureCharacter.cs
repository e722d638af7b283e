/*
 * Captures only the objects on one layer into a texture split into two halves. The left half holds
 * the character's color rendered over black, and the right half holds a per-channel coverage value
 * from comparing renders over black and over white. The camera's clear flags, target, background,
 * culling mask, URP volume mask and the active render texture are saved first and restored at the
 * end, and the temporary textures are freed.
 */
using UnityEngine;
using System.IO;
using UnityEngine.Rendering.Universal;

public class CaptureCharacter : MonoBehaviour
{
    public string LayerName = "Hero";

    /// <summary>
    /// Per-pixel conversion after ReadPixels: in a gamma project each pixel becomes linear, in a
    /// linear project each becomes gamma, and any other color space is left as is.
    /// </summary>
    static void ChangeToLinearColor(Texture2D texture)
    {
        if (QualitySettings.activeColorSpace == ColorSpace.Gamma)
        {
            for (int w = 0; w < texture.width; w++)
            {
                for (int h = 0; h < texture.height; h++)
                {
                    Color color = texture.GetPixel(w, h);
                    texture.SetPixel(w, h, color.linear);
                }
            }
        }
        else if (QualitySettings.activeColorSpace == ColorSpace.Linear)
        {
            for (int w = 0; w < texture.width; w++)
            {
                for (int h = 0; h < texture.height; h++)
                {
                    Color color = texture.GetPixel(w, h);
                    texture.SetPixel(w, h, color.gamma);
                }
            }
        }
    }

    static float GetAlpha(float blackColor, float whiteColor)
    {
        // A pixel that renders the same over black and white counts as opaque: 0.4 - 0.4 + 1 = 1;
        // a pixel showing pure background gives 0 - 1 + 1 = 0.
        return (blackColor - whiteColor) + 1;
    }
    public static void Capture(Camera captureCamera, ref Texture2D captureTexure, string LayerName = "Hero", bool saveFile = false)
    {
        // Each half is half the output width: a 426-wide texture gives two 213-column halves, and
        // an odd width leaves the last column unwritten.
        int w = Mathf.FloorToInt(captureTexure.width * 0.5f);
        int h = captureTexure.height;
        RenderTexture tempRT = RenderTexture.GetTemporary(w, h, 0, RenderTextureFormat.ARGBFloat);
        Texture2D blackTexture = new Texture2D(w, h, TextureFormat.RGB24, false);
        Texture2D whiteTexture = new Texture2D(w, h, TextureFormat.RGB24, false);

        var renderCamera_urp = captureCamera.GetUniversalAdditionalCameraData();

        var clearFlags = captureCamera.clearFlags;
        var targetTexture = captureCamera.targetTexture;
        var activeTexture = RenderTexture.active;
        var layer = (renderCamera_urp != null ? renderCamera_urp.volumeLayerMask : (LayerMask)0);
        var ColorBackground = captureCamera.backgroundColor;
        var culling = captureCamera.cullingMask;

        captureCamera.clearFlags = CameraClearFlags.SolidColor;
        captureCamera.targetTexture = tempRT;
        RenderTexture.active = tempRT;
        // Only the named layer is drawn, so everything else leaves the solid background color.
        captureCamera.cullingMask = 1 << LayerMask.NameToLayer(LayerName);
        captureCamera.backgroundColor = Color.black;
        captureCamera.Render();
        blackTexture.ReadPixels(new Rect(0, 0, w, h), 0, 0, false);
        ChangeToLinearColor(blackTexture);
        blackTexture.Apply();
        // The first black render, with volumes still active, becomes the color half.
        for (int x = 0; x < w; x++)
        {
            for (int y = 0; y < h; y++)
            {
                Color color = blackTexture.GetPixel(x, y);
                captureTexure.SetPixel(x, y, color);
            }
        }
        if (saveFile)
            SaveTexture(blackTexture, "CaptureBase.png");
        captureCamera.backgroundColor = Color.black;
        // Volumes are turned off for the two mask renders so that only the background differs
        // between them.
        renderCamera_urp.volumeLayerMask = 0;
        captureCamera.Render();
        blackTexture.ReadPixels(new Rect(0, 0, w, h), 0, 0, false);
        ChangeToLinearColor(blackTexture);
        blackTexture.Apply();
        captureCamera.backgroundColor = Color.white;
        renderCamera_urp.volumeLayerMask = 0;
        captureCamera.Render();
        whiteTexture.ReadPixels(new Rect(0, 0, w, h), 0, 0, false);
        ChangeToLinearColor(whiteTexture);
        whiteTexture.Apply();
        for (int x = 0; x < w; x++)
        {
            for (int y = 0; y < h; y++)
            {
                Color backColor = blackTexture.GetPixel(x, y);
                Color frontColor = whiteTexture.GetPixel(x, y);
                float valueR = GetAlpha(backColor.r, frontColor.r);
                float valueG = GetAlpha(backColor.g, frontColor.g);
                float valueB = GetAlpha(backColor.b, frontColor.b);
                Color color = new Color(valueR, valueG, valueB);
                // Mask pixels go into the right half, offset by w.
                captureTexure.SetPixel(x + w, y, color);
            }
        }

        if (saveFile)
        {
            SaveTexture(blackTexture, "captureBlack.png");
            SaveTexture(whiteTexture, "CaptureWhite.png");
        }
        captureTexure.Apply();
        if (saveFile)
            SaveTexture(captureTexure, "Capture.png");
        // Restoring happens after captureTexure.Apply, so the caller gets the finished texture
        // with the camera back in its earlier state.
        RenderTexture.active = activeTexture;
        captureCamera.targetTexture = targetTexture;
        captureCamera.clearFlags = clearFlags;
        captureCamera.backgroundColor = ColorBackground;
        // volumeLayerMask is restored only when URP camera data was found.
        if (renderCamera_urp)
            renderCamera_urp.volumeLayerMask = layer;
        captureCamera.cullingMask = culling;
        DestroyImmediate(whiteTexture);
        DestroyImmediate(blackTexture);
        RenderTexture.ReleaseTemporary(tempRT);
    }

    public static byte[] Encode(Texture2D texture)
    {
        return texture.EncodeToPNG();
    }

    /// <summary>
    /// Writes PNG bytes to the given path, replacing any existing file; used only for the debug
    /// copies when saveFile is true.
    /// </summary>
    private static void SaveTexture(Texture2D texture, string path)
    {
        var bytes = Encode(texture);
        if (bytes != null)
        {
            using (var stream = new FileStream(path, FileMode.Create))
            {
                var writer = new BinaryWriter(stream);
                writer.Write(bytes);
            }
            Debug.Log("Screenshot saved to " + path);
        }
    }
}
