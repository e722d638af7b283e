/*
 * Adds a glow post effect to the attached camera. A hidden child camera copies the main camera
 * each frame and renders only the glowOnly replacement output into a quarter-size texture. That
 * texture is downsampled, blurred and merged back up a chain of smaller textures, then blended
 * onto the camera image. Textures come from the temporary pool, are allocated on the first
 * OnRenderImage and are released in OnDestroy.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Camera))]
public class Glow : MonoBehaviour
{
    public Material blurMaterial;
    public Material composeMaterial;
    public Material downsampleMaterial;
    public Material composeMaxMaterial;
    public Shader glowOnly;

    /// <summary>
    /// How much smaller than the camera the glow is rendered: the value divides its size.
    /// </summary>
    public enum Resolution
    {
        Quarter = 4,
    }

    [SerializeField] private Resolution _rerenderResolution = Resolution.Quarter;

    /// <summary>
    /// Number of downsample levels. InitTexture gives each level a pair of textures, and OnDestroy
    /// and BlurAndBlitBuffer index the array by this count.
    /// </summary>
    [Range(1, 3)] public int downsampleSteps = 2;

    public float innerStrength = 1;
    public float outerStrength = 1;
    public float boostStrength = 1;

    public BlendMode2 blendMode = BlendMode2.Additive;

    [SerializeField]
    public Camera _mainCam;
    [SerializeField]
    public Camera _glowCam;

    private RenderTexture targetTex;
    private RenderTexture temporary1;
    private RenderTexture temporary2;
    private RenderTexture[] _downSamArray;

    void Awake()
    {
        _mainCam = GetComponent<Camera>();
        GameObject go = new GameObject();
        go.name = "GlowCamera";
        go.transform.SetParent(transform, false);
        go.transform.localPosition = Vector3.zero;
        _glowCam = go.AddComponent<Camera>();

        // Kept disabled so that it renders only when OnRenderImage calls Render.
        _glowCam.enabled = false;
    }

    private void OnDestroy()
    {
        RenderTexture.ReleaseTemporary(targetTex);
        RenderTexture.ReleaseTemporary(temporary1);
        RenderTexture.ReleaseTemporary(temporary2);
        if (_downSamArray == null) return;
        for (int i = 0; i < downsampleSteps; i++)
        {
            RenderTexture.ReleaseTemporary(_downSamArray[i * 2]);
            RenderTexture.ReleaseTemporary(_downSamArray[i * 2 + 1]);
        }
    }

    private void InitTexture()
    {
        // For example, a 1080x1920 camera gives a 270x480 glow texture with a 16-bit depth buffer.
        targetTex = RenderTexture.GetTemporary(_mainCam.pixelWidth / (int) _rerenderResolution, _mainCam.pixelHeight / (int) _rerenderResolution, 16);
        _downSamArray = new RenderTexture[downsampleSteps * 2];
        temporary1 = RenderTexture.GetTemporary(targetTex.width, targetTex.height, 0, RenderTextureFormat.Default);
        temporary2 = RenderTexture.GetTemporary(temporary1.width, temporary1.height, 0 , RenderTextureFormat.Default);
        for ( int i = 0 ; i < downsampleSteps; i++)
        {
            // Every level is a quarter of the previous level; a 270x480
            // targetTex gives 67x120, then 16x30.
            int width = targetTex.width >> (2 * (i + 1));
            int height = targetTex.height >> (2 * (i + 1));
            // If a level would have no pixels, allocation stops, leaving that slot and later ones
            // null.
            if (width == 0 || height == 0)
            {
                return;
            }
            _downSamArray[i * 2] = RenderTexture.GetTemporary(width, height, 0, RenderTextureFormat.Default);
            _downSamArray[i * 2 + 1] = RenderTexture.GetTemporary(width, height, 0 , RenderTextureFormat.Default);
        }
    }

    private void OnPreCull()
    {
        var cache = _glowCam.targetTexture;
        // Runs every frame before culling, so the glow camera tracks the main camera's transform
        // and settings.
        _glowCam.CopyFrom(_mainCam);
        _glowCam.backgroundColor = Color.black;
        _glowCam.clearFlags = CameraClearFlags.SolidColor;
        
        //这里换一下Shader，效率血槽
        _glowCam.SetReplacementShader(glowOnly, "RenderType");
        // 刚把targetTexture清空了，还有用，设置回去
        _glowCam.targetTexture = cache;
    }

    private void OnPreRender()
    { 
        _glowCam.projectionMatrix =  _mainCam.projectionMatrix;
    }

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // Textures are created on first use, sized from the camera at that moment.
        if (!targetTex)
        {
            InitTexture();
        }
        _glowCam.targetTexture = targetTex;
        _glowCam.Render();
        
        // MarkRestoreExpected tells Unity these textures are drawn onto without a clear, which
        // avoids restore warnings.
        source.MarkRestoreExpected();
        targetTex.MarkRestoreExpected();
        
        // The glow is composed straight onto source, which is then copied to the destination.
        BlurAndBlitBuffer(targetTex, source);
        Graphics.Blit(source, destination);
    }

    protected void BlurBuffer(RenderTexture buffer, RenderTexture buffer2)
    {
        blurMaterial.SetFloat("_offset1", 1 + 5.0f / 13.0f);
        blurMaterial.SetFloat("_offset2", 3 + 3.0f / 13.0f);
        // Pass 0 writes buffer into buffer2 and pass 1 writes it back, so the blurred result ends
        // up in the first buffer.
        Graphics.Blit(buffer, buffer2, blurMaterial, 0);

        Graphics.Blit(buffer2, buffer, blurMaterial, 1);
    }

    public void BlurAndBlitBuffer(Texture rbuffer, RenderTexture destination)
    {
        int inner = 4;
        int outter = 4;
        downsampleMaterial.SetFloat("_Strength", innerStrength / inner);
        // First step from the glow texture into temporary1. The chain below uses the same
        // strength, since both divisors are 4.
        Graphics.Blit(rbuffer, temporary1, downsampleMaterial, 0);
        
        downsampleMaterial.SetFloat("_Strength", innerStrength / outter);
        
        //降采样
        RenderTexture source = temporary1;
        for (int i = 0; i < downsampleSteps; i++)
        {
            Graphics.Blit(source, _downSamArray[i * 2], downsampleMaterial, 0);
            source = _downSamArray[i * 2];
        }
        
        //上采样，两张合一起采样
        for (int i = downsampleSteps - 1; i >= 0; i--)
        {
            // Null slots left by a stopped allocation are skipped.
            if (_downSamArray[i * 2] != null)
            {
                BlurBuffer(_downSamArray[i * 2], _downSamArray[i * 2 + 1]);
                RenderTexture target = i <= 0 ? temporary1 : _downSamArray[(i - 1) * 2];
                target.MarkRestoreExpected();
                composeMaxMaterial.SetTexture("_DestTex", target);
                // Strength falls with depth: with two levels, i 1 uses outerStrength / 1.5 and i 0
                // uses outerStrength / 1.
                composeMaxMaterial.SetFloat("_Strength", outerStrength / (i / 2f + 1f));
                Graphics.Blit(_downSamArray[i * 2], target, composeMaxMaterial);
            }
        }
        
        //鲁棒性，模糊一下
        BlurBuffer(temporary1, temporary2);
        
        //最后一张图合成
        composeMaterial.SetFloat("_Strength", boostStrength);
        // The pass index is the integer value of blendMode.
        Graphics.Blit(temporary1, destination, composeMaterial, (int) blendMode);
    }
}
