using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

[System.Serializable]
public class BaseData
{
    [SerializeField]
    public Matrix4x4 m_DayTRS;
    [SerializeField]
    public Matrix4x4 m_NightTRS;

    public string m_RendererNodeName;
    public float m_fDelay;
    public float m_fSpeed;

    public BaseData()
    {
        m_DayTRS = new Matrix4x4();
        m_NightTRS = new Matrix4x4();
        m_RendererNodeName = "";
        m_fDelay = 0f;
        m_fSpeed = 1f;
    }

    public BaseData(Renderer aRenderer)
    {
        Init(aRenderer);
    }

    public BaseData(string strRendererNodeName, float fDelay, float fSpeed, Matrix4x4 aDayTRS, Matrix4x4 aNightTRS)
    {
        m_RendererNodeName = strRendererNodeName;
        m_fDelay = fDelay;
        m_fSpeed = fSpeed;
        m_DayTRS = aDayTRS;
        m_NightTRS = aNightTRS;
    }

    public void Init(Renderer aRenderer)
    {
        if (null == aRenderer)
        {
            m_DayTRS = new Matrix4x4();
            m_NightTRS = new Matrix4x4();
            m_RendererNodeName = "";
            m_fDelay = 0f;
            m_fSpeed = 1f;
            return;
        }

        m_DayTRS = Matrix4x4.TRS(aRenderer.transform.localPosition, aRenderer.transform.localRotation, aRenderer.transform.localScale);
        m_NightTRS = Matrix4x4.TRS(aRenderer.transform.localPosition, aRenderer.transform.localRotation, aRenderer.transform.localScale);
        m_RendererNodeName = aRenderer.gameObject.name;
        m_fDelay = 0f;
        m_fSpeed = 1f;
    }
}

[System.Serializable]
public class DataToLerp : BaseData
{
    public Renderer m_Renderer;

    public DataToLerp(Renderer aRenderer)
    {
        Init(aRenderer);

        if (null == aRenderer)
        {
            m_Renderer = null;
            m_RendererNodeName = "";
            return;
        }

        m_Renderer = aRenderer;
        m_RendererNodeName = aRenderer.gameObject.name;
    }
}

[System.Serializable]
public class SkyBoxValue
{
    public Cubemap m_DayTex;
    public Cubemap m_NightTex;
    public Color m_TintColor;
    public float m_fExposure;
    public float m_Rotation;
    public float m_NightRotation;

    public SkyBoxValue()
    {
        m_DayTex = null;
        m_NightTex = null;
        m_TintColor = new Color(0f, 0f, 0f, 1f);
        m_fExposure = 0f;
        m_Rotation = 0f;
        m_NightRotation = 0f;
    }

    public SkyBoxValue Clone()
    {
        return this.MemberwiseClone() as SkyBoxValue;
    }
}

[System.Serializable]
public class SkyBoxDataToLerp : DataToLerp
{
    [SerializeField]
    public SkyBoxValue m_DayValue;
    [SerializeField]
    public SkyBoxValue m_NightValue;

    public SkyBoxDataToLerp(Renderer aRenderer) : base(aRenderer)
    {
        m_DayValue = new SkyBoxValue();
        m_NightValue = new SkyBoxValue();
    }
}

[System.Serializable]
public class UnlitValue
{
    public Texture2D m_MainTex;
    [ColorUsage(true, true)]
    public Color m_TintColor;
    public Vector4 m_MainTEX_ST;
    public int m_nFlowMode;

    public UnlitValue()
    {
        m_MainTex = null;
        m_TintColor = new Color(0f, 0f, 0f, 1f);
        m_MainTEX_ST = new Vector4();
        m_nFlowMode = 0;
    }

    public UnlitValue Clone()
    {
        return this.MemberwiseClone() as UnlitValue;
    }
}

[System.Serializable]
public class UnlitDataToLerp : DataToLerp
{
    [SerializeField]
    public UnlitValue m_DayValue;
    [SerializeField]
    public UnlitValue m_NightValue;

    public UnlitDataToLerp(Renderer aRenderer) : base(aRenderer)
    {
        m_DayValue = new UnlitValue();
        m_NightValue = new UnlitValue();
    }
}

[System.Serializable]
public class EnvBaseValue
{
    [ColorUsage(true, true)]
    public Color m_TintColor;
    [ColorUsage(true, true)]
    public Color m_EmissiveColor;
    public float m_fReflectBlur;
    public float m_fReflectRoughness;
    public float m_fReflectLerp;

    public EnvBaseValue()
    {
        m_TintColor = new Color(0f, 0f, 0f, 1f);
        m_EmissiveColor = new Color(0f, 0f, 0f, 1f);
        m_fReflectBlur = 0f;
        m_fReflectRoughness = 0f;
        m_fReflectLerp = 0f;
    }

    public EnvBaseValue Clone()
    {
        return this.MemberwiseClone() as EnvBaseValue;
    }
}

[System.Serializable]
public class EnvBaseDataToLerp : DataToLerp
{
    [SerializeField]
    public EnvBaseValue m_DayValue;
    [SerializeField]
    public EnvBaseValue m_NightValue;

    public EnvBaseDataToLerp(Renderer aRenderer) : base(aRenderer)
    {
        m_DayValue = new EnvBaseValue();
        m_NightValue = new EnvBaseValue();
    }
}

[System.Serializable]
public class WaterValue
{
    [ColorUsage(true, true)]
    public Color m_BaseColor;
    [ColorUsage(true, true)]
    public Color m_ShallowColor;
    [ColorUsage(true, true)]
    public Color m_HorizonColor;

    public Color m_FoamColor;

    public float m_fDepthVertical;
    public float m_fFoamBaseAmount;
    public float m_fNormalSpeed;
    public float m_fFoamDistortion;
    public float m_fReflectionBlur;
    public float m_fReflectionDistortion;
    public float m_fReflectionLighting;
    public float m_fReflectionStrength;
    public float m_fSunReflectionDistortion;
    public float m_fSunReflectionSize;

    public Vector4 m_NormalTiling;

    public WaterValue()
    {
        m_BaseColor = new Color(0f, 0f, 0f, 1f);
        m_ShallowColor = new Color(0f, 0f, 0f, 1f);
        m_HorizonColor = new Color(0f, 0f, 0f, 1f);
        m_FoamColor = new Color(0f, 0f, 0f, 1f);
        m_fDepthVertical = 0f;
        m_fFoamBaseAmount = 0f;
        m_fNormalSpeed = 0f;
        m_fFoamDistortion = 0f;
        m_fReflectionBlur = 0f;
        m_fReflectionDistortion = 0f;
        m_fReflectionLighting = 0f;
        m_fReflectionStrength = 0f;
        m_fSunReflectionDistortion = 0f;
        m_fSunReflectionSize = 0f;

        m_NormalTiling = new Vector4();
    }

    public WaterValue Clone()
    {
        return this.MemberwiseClone() as WaterValue;
    }
}

[System.Serializable]
public class WaterDataToLerp : DataToLerp
{
    [SerializeField]
    public WaterValue m_DayValue;
    [SerializeField]
    public WaterValue m_NightValue;

    public WaterDataToLerp(Renderer aRenderer) : base(aRenderer)
    {
        m_DayValue = new WaterValue();
        m_NightValue = new WaterValue();
    }
}

[System.Serializable]
public class VfxCommonValue
{
    [ColorUsage(true, true)]
    public Color m_TintColor;
    public float m_fAlpha;

    public VfxCommonValue()
    {
        m_TintColor = new Color(0f, 0f, 0f, 1f);
        m_fAlpha = 0f;
    }

    public VfxCommonValue Clone()
    {
        return this.MemberwiseClone() as VfxCommonValue;
    }
}

[System.Serializable]
public class VfxCommonDataToLerp : DataToLerp
{
    [SerializeField]
    public VfxCommonValue m_DayValue;
    [SerializeField]
    public VfxCommonValue m_NightValue;

    public VfxCommonDataToLerp(Renderer aRenderer) : base(aRenderer)
    {
        m_DayValue = new VfxCommonValue();
        m_NightValue = new VfxCommonValue();
    }
}

public class DayNightSwitch : MonoBehaviour
{
    private static readonly int NightLerp = Shader.PropertyToID("_DayNightLerp");

    private static readonly int SkyboxDayTex = Shader.PropertyToID("_TexDay");
    private static readonly int SkyboxNightTex = Shader.PropertyToID("_TexNight");

    private static readonly int UnlitMainTex = Shader.PropertyToID("_MainTex");

    public enum DayNight
    {
        Default,
        Day,
        Night
    }

    [SerializeField]
    public List<SkyBoxDataToLerp> m_arrSkyBoxData;
    [SerializeField]
    public List<UnlitDataToLerp> m_arrUnlitData;
    [SerializeField]
    public List<EnvBaseDataToLerp> m_arrEnvBaseData;
    [SerializeField]
    public List<WaterDataToLerp> m_arrWaterData;
    [SerializeField]
    public List<VfxCommonDataToLerp> m_arrVfxCommonData;

    [Range(0f, 1f)]
    public float m_fLerp;
    private DayNight m_DayNight;
    private float m_fElapseTime;
    private float m_fTotalTime = 1f;
    public bool m_bEnableLerp;

    public void DayNightLerp(float fLerp, bool bReplaceValue = false)
    {
        if (null != m_arrSkyBoxData)
        {
            for (int nIter1 = m_arrSkyBoxData.Count, nIter2 = 0; nIter2 != nIter1; ++nIter2)
            {
                if (false == m_arrSkyBoxData[nIter2].m_Renderer)
                    continue;

                float fModify = Mathf.Clamp01((fLerp - m_arrSkyBoxData[nIter2].m_fDelay) /
                                                (1f - m_arrSkyBoxData[nIter2].m_fDelay));

                if (true == bReplaceValue)
                {
                    m_arrSkyBoxData[nIter2].m_Renderer.transform.localPosition = Vector3.Lerp(m_arrSkyBoxData[nIter2].m_DayTRS.GetPosition(),
                       m_arrSkyBoxData[nIter2].m_NightTRS.GetPosition(), fModify);
                    m_arrSkyBoxData[nIter2].m_Renderer.transform.localRotation = Quaternion.Lerp(m_arrSkyBoxData[nIter2].m_DayTRS.rotation,
                        m_arrSkyBoxData[nIter2].m_NightTRS.rotation, fModify);
                    m_arrSkyBoxData[nIter2].m_Renderer.transform.localScale = Vector3.Lerp(m_arrSkyBoxData[nIter2].m_DayTRS.lossyScale,
                        m_arrSkyBoxData[nIter2].m_NightTRS.lossyScale, fModify);
                }

                var block = new MaterialPropertyBlock();

                if (true == bReplaceValue)
                {
                    block.SetTexture(SkyboxDayTex, m_arrSkyBoxData[nIter2].m_DayValue.m_DayTex);
                    block.SetTexture(SkyboxNightTex, m_arrSkyBoxData[nIter2].m_NightValue.m_NightTex);
                }

                Color aTint = Color.Lerp(m_arrSkyBoxData[nIter2].m_DayValue.m_TintColor,
                    m_arrSkyBoxData[nIter2].m_NightValue.m_TintColor, fModify);
                block.SetColor("_Tint", aTint);

                var fExposure = Mathf.Lerp(m_arrSkyBoxData[nIter2].m_DayValue.m_fExposure,
                    m_arrSkyBoxData[nIter2].m_NightValue.m_fExposure, fModify);
                block.SetFloat("_Exposure", fExposure);

                var fRotation = Mathf.Lerp(m_arrSkyBoxData[nIter2].m_DayValue.m_Rotation,
                    m_arrSkyBoxData[nIter2].m_NightValue.m_Rotation, fModify);
                block.SetFloat("_Rotation", fRotation);

                var nNightRotation = Mathf.Lerp(m_arrSkyBoxData[nIter2].m_DayValue.m_NightRotation,
                    m_arrSkyBoxData[nIter2].m_NightValue.m_NightRotation, fModify);
                block.SetFloat("_NightRotation", nNightRotation);

                if (true == m_arrSkyBoxData[nIter2].m_Renderer.sharedMaterial.HasProperty("_DayNightLerp"))
                {
                    block.SetFloat(NightLerp, fModify);
                }

                m_arrSkyBoxData[nIter2].m_Renderer.SetPropertyBlock(block);
            }
        }

        if (null != m_arrUnlitData)
        {
            for (int nIter1 = m_arrUnlitData.Count, nIter2 = 0; nIter2 != nIter1; ++nIter2)
            {
                if (false == m_arrUnlitData[nIter2].m_Renderer)
                    continue;

                float fModify = Mathf.Clamp01((fLerp - m_arrUnlitData[nIter2].m_fDelay) /
                                                (1f - m_arrUnlitData[nIter2].m_fDelay));

                if (true == bReplaceValue)
                {
                    m_arrUnlitData[nIter2].m_Renderer.transform.localPosition = Vector3.Lerp(m_arrUnlitData[nIter2].m_DayTRS.GetPosition(),
                       m_arrUnlitData[nIter2].m_NightTRS.GetPosition(), fModify);
                    m_arrUnlitData[nIter2].m_Renderer.transform.localRotation = Quaternion.Lerp(m_arrUnlitData[nIter2].m_DayTRS.rotation,
                        m_arrUnlitData[nIter2].m_NightTRS.rotation, fModify);
                    m_arrUnlitData[nIter2].m_Renderer.transform.localScale = Vector3.Lerp(m_arrUnlitData[nIter2].m_DayTRS.lossyScale,
                        m_arrUnlitData[nIter2].m_NightTRS.lossyScale, fModify);
                }

                var block = new MaterialPropertyBlock();

                if (true == bReplaceValue)
                {
                    block.SetTexture(UnlitMainTex, m_arrUnlitData[nIter2].m_DayValue.m_MainTex);
                }

                Color aTint = Color.Lerp(m_arrUnlitData[nIter2].m_DayValue.m_TintColor,
                    m_arrUnlitData[nIter2].m_NightValue.m_TintColor, fModify);
                block.SetVector("_Tint", (Vector4)aTint);

                Vector4 aMainTex_ST = Vector4.Lerp(m_arrUnlitData[nIter2].m_DayValue.m_MainTEX_ST,
                    m_arrUnlitData[nIter2].m_NightValue.m_MainTEX_ST, fModify);
                block.SetVector("_MainTex_ST", aMainTex_ST);

                int nFlowMode = Mathf.Lerp(m_arrUnlitData[nIter2].m_DayValue.m_nFlowMode,
                    m_arrUnlitData[nIter2].m_NightValue.m_nFlowMode, fModify) > 0.5f ? 1 : 0;
                block.SetInteger("_Flow", nFlowMode);

                if (true == m_arrUnlitData[nIter2].m_Renderer.sharedMaterial.HasProperty("_DayNightLerp"))
                {
                    block.SetFloat(NightLerp, fModify);
                }

                m_arrUnlitData[nIter2].m_Renderer.SetPropertyBlock(block);
            }
        }

        if (null != m_arrEnvBaseData)
        {
            for (int nIter1 = m_arrEnvBaseData.Count, nIter2 = 0; nIter2 != nIter1; ++nIter2)
            {
                if (false == m_arrEnvBaseData[nIter2].m_Renderer)
                    continue;

                var block = new MaterialPropertyBlock();

                float fModify = Mathf.Clamp01((fLerp - m_arrEnvBaseData[nIter2].m_fDelay) /
                                                (1f - m_arrEnvBaseData[nIter2].m_fDelay));

                Color aTint = Color.Lerp(m_arrEnvBaseData[nIter2].m_DayValue.m_TintColor,
                    m_arrEnvBaseData[nIter2].m_NightValue.m_TintColor, fModify);
                block.SetVector("_Tint", (Vector4)aTint);

                Color aEmissiveColor = Color.Lerp(m_arrEnvBaseData[nIter2].m_DayValue.m_EmissiveColor,
                    m_arrEnvBaseData[nIter2].m_NightValue.m_EmissiveColor, fModify);
                block.SetVector("_EmissiveTint", (Vector4)aEmissiveColor);

                float fReflectBlur = Mathf.Lerp(m_arrEnvBaseData[nIter2].m_DayValue.m_fReflectBlur,
                    m_arrEnvBaseData[nIter2].m_NightValue.m_fReflectBlur, fModify);
                block.SetFloat("_ReflectionLOD", fReflectBlur);

                float fReflectRoughness = Mathf.Lerp(m_arrEnvBaseData[nIter2].m_DayValue.m_fReflectRoughness,
                    m_arrEnvBaseData[nIter2].m_NightValue.m_fReflectRoughness, fModify);
                block.SetFloat("_ReflectionRoughnessScale", fReflectRoughness);

                float fReflectLerp = Mathf.Lerp(m_arrEnvBaseData[nIter2].m_DayValue.m_fReflectLerp,
                    m_arrEnvBaseData[nIter2].m_NightValue.m_fReflectLerp, fModify);
                block.SetFloat("_ReflectionScale", fReflectLerp);

                m_arrEnvBaseData[nIter2].m_Renderer.SetPropertyBlock(block);
            }
        }

        if (null != m_arrWaterData)
        {
            for (int nIter1 = m_arrWaterData.Count, nIter2 = 0; nIter2 != nIter1; ++nIter2)
            {
                if (false == m_arrWaterData[nIter2].m_Renderer)
                    continue;

                var block = new MaterialPropertyBlock();

                float fModify = Mathf.Clamp01((fLerp - m_arrWaterData[nIter2].m_fDelay) /
                                                (1f - m_arrWaterData[nIter2].m_fDelay));

                Color aBaseColor = Color.Lerp(m_arrWaterData[nIter2].m_DayValue.m_BaseColor,
                    m_arrWaterData[nIter2].m_NightValue.m_BaseColor, fModify);
                block.SetVector("_BaseColor", (Vector4)aBaseColor);

                Color aFoamColor = Color.Lerp(m_arrWaterData[nIter2].m_DayValue.m_FoamColor,
                    m_arrWaterData[nIter2].m_NightValue.m_FoamColor, fModify);
                block.SetColor("_FoamColor", aFoamColor);

                float fNormalSpeed = Mathf.Lerp(m_arrWaterData[nIter2].m_DayValue.m_fNormalSpeed,
                    m_arrWaterData[nIter2].m_NightValue.m_fNormalSpeed, fModify);
                block.SetFloat("_NormalSpeed", fNormalSpeed);

                Color aShallowColor = Color.Lerp(m_arrWaterData[nIter2].m_DayValue.m_ShallowColor,
                    m_arrWaterData[nIter2].m_NightValue.m_ShallowColor, fModify);
                block.SetVector("_ShallowColor", (Vector4)aShallowColor);

                Color aHorizonColor = Color.Lerp(m_arrWaterData[nIter2].m_DayValue.m_HorizonColor,
                    m_arrWaterData[nIter2].m_NightValue.m_HorizonColor, fModify);
                block.SetVector("_HorizonColor", (Vector4)aHorizonColor);

                float fDepthVertical = Mathf.Lerp(m_arrWaterData[nIter2].m_DayValue.m_fDepthVertical,
                    m_arrWaterData[nIter2].m_NightValue.m_fDepthVertical, fModify);
                block.SetFloat("_DepthVertical", fDepthVertical);

                float fFoamBaseAmount = Mathf.Lerp(m_arrWaterData[nIter2].m_DayValue.m_fFoamBaseAmount,
                    m_arrWaterData[nIter2].m_NightValue.m_fFoamBaseAmount, fModify);
                block.SetFloat("_FoamBaseAmount", fFoamBaseAmount);

                float fFoamDistortion = Mathf.Lerp(m_arrWaterData[nIter2].m_DayValue.m_fFoamDistortion,
                    m_arrWaterData[nIter2].m_NightValue.m_fFoamDistortion, fModify);
                block.SetFloat("_FoamDistortion", fFoamDistortion);

                float fReflectionBlur = Mathf.Lerp(m_arrWaterData[nIter2].m_DayValue.m_fReflectionBlur,
                    m_arrWaterData[nIter2].m_NightValue.m_fReflectionBlur, fModify);
                block.SetFloat("_ReflectionBlur", fReflectionBlur);

                float fReflectionDistortion = Mathf.Lerp(m_arrWaterData[nIter2].m_DayValue.m_fReflectionDistortion,
                    m_arrWaterData[nIter2].m_NightValue.m_fReflectionDistortion, fModify);
                block.SetFloat("_ReflectionDistortion", fReflectionDistortion);

                float fReflectionLighting = Mathf.Lerp(m_arrWaterData[nIter2].m_DayValue.m_fReflectionLighting,
                    m_arrWaterData[nIter2].m_NightValue.m_fReflectionLighting, fModify);
                block.SetFloat("_ReflectionLighting", fReflectionLighting);

                float fReflectionStrength = Mathf.Lerp(m_arrWaterData[nIter2].m_DayValue.m_fReflectionStrength,
                    m_arrWaterData[nIter2].m_NightValue.m_fReflectionStrength, fModify);
                block.SetFloat("_ReflectionStrength", fReflectionStrength);

                float fSunReflectionDistortion = Mathf.Lerp(m_arrWaterData[nIter2].m_DayValue.m_fSunReflectionDistortion,
                    m_arrWaterData[nIter2].m_NightValue.m_fSunReflectionDistortion, fModify);
                block.SetFloat("_SunReflectionDistortion", fSunReflectionDistortion);

                float fSunReflectionSize = Mathf.Lerp(m_arrWaterData[nIter2].m_DayValue.m_fSunReflectionSize,
                    m_arrWaterData[nIter2].m_NightValue.m_fSunReflectionSize, fModify);
                block.SetFloat("_SunReflectionSize", fSunReflectionSize);

                Vector4 aNormalTiling = Vector4.Lerp(m_arrWaterData[nIter2].m_DayValue.m_NormalTiling,
                    m_arrWaterData[nIter2].m_NightValue.m_NormalTiling, fModify);
                block.SetVector("_NormalTiling", aNormalTiling);

                m_arrWaterData[nIter2].m_Renderer.SetPropertyBlock(block);
            }
        }

        if(null != m_arrVfxCommonData)
        {
            for (int nIter1 = m_arrVfxCommonData.Count, nIter2 = 0; nIter2 != nIter1; ++nIter2)
            {
                if (false == m_arrVfxCommonData[nIter2].m_Renderer)
                    continue;

                var block = new MaterialPropertyBlock();

                float fModify = Mathf.Clamp01((fLerp - m_arrVfxCommonData[nIter2].m_fDelay) /
                                                (1f - m_arrVfxCommonData[nIter2].m_fDelay));

                Color aTint = Color.Lerp(m_arrVfxCommonData[nIter2].m_DayValue.m_TintColor,
                    m_arrVfxCommonData[nIter2].m_NightValue.m_TintColor, fModify);
                block.SetVector("_TintColor", (Vector4)aTint);

                float fAlpha = Mathf.Lerp(m_arrVfxCommonData[nIter2].m_DayValue.m_fAlpha,
                    m_arrVfxCommonData[nIter2].m_NightValue.m_fAlpha, fModify);
                block.SetFloat("_Alpha", fAlpha);

                m_arrVfxCommonData[nIter2].m_Renderer.SetPropertyBlock(block);
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (false == m_bEnableLerp)
            return;

        m_fElapseTime += Time.deltaTime;

        if (m_DayNight == DayNight.Day)
        {
            m_fLerp = Mathf.Clamp01(1f - m_fElapseTime / m_fTotalTime);
        }
        else if (m_DayNight == DayNight.Night)
        {
            m_fLerp = Mathf.Clamp01(m_fElapseTime / m_fTotalTime);
        }

        DayNightLerp(Mathf.Clamp01(m_fLerp));

        if (m_fLerp >= 1f || m_fLerp <= 0f)
        {
            m_bEnableLerp = false;
            m_fElapseTime = 0f;
            m_fTotalTime = 1f;
            m_fLerp = Mathf.Clamp01(m_fLerp);
        }
    }

    public void Alternate(DayNight dayNight, float fTotalTime)
    {
        if (m_DayNight == dayNight)
        {
            return;
        }

        m_DayNight = dayNight;
        m_bEnableLerp = true;
        m_fElapseTime = 0f;
        m_fTotalTime = Mathf.Max(fTotalTime, 0.0001f);
    }

    public void Alternate(DayNight dayNight)
    {
        switch (dayNight)
        {
            case DayNight.Day:
                m_DayNight = dayNight;
                m_bEnableLerp = false;
                m_fLerp = 0f;
                DayNightLerp(0);
                break;
            case DayNight.Night:
                m_DayNight = dayNight;
                m_bEnableLerp = false;
                m_fLerp = 1f;
                DayNightLerp(1);
                break;
            default:
                break;
        }
    }
}
