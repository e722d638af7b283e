#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[System.Serializable]
public class DayNightAllValue : ScriptableObject
{
    [SerializeField]
    public string[] m_arrDayNightName;

    [SerializeField]
    public DayNightOneValue[] m_arrDayNightAllValue;

    public DayNightAllValue()
    {
    }
}


[System.Serializable]
public class DayNightOneValue
{
    public BaseData[] m_arrSkyBoxNodeBaseData;
    public BaseData[] m_arrUnlitNodeBaseData;
    public BaseData[] m_arrEnvBaseNodeBaseData;
    public BaseData[] m_arrWaterNodeBaseData;
    public BaseData[] m_arrVfxCommonNodeBaseData;

    [SerializeField]
    public SkyBoxValue[] m_arrSkyBoxValue;
    [SerializeField]
    public UnlitValue[] m_arrUnlitValue;
    [SerializeField]
    public EnvBaseValue[] m_arrEnvBaseValue;
    [SerializeField]
    public WaterValue[] m_arrWaterValue;
    [SerializeField]
    public VfxCommonValue[] m_arrVfxCommonValue;

    public DayNightOneValue()
    {
        m_arrSkyBoxNodeBaseData = new BaseData[0];
        m_arrUnlitNodeBaseData = new BaseData[0];
        m_arrEnvBaseNodeBaseData = new BaseData[0];
        m_arrWaterNodeBaseData = new BaseData[0];
        m_arrVfxCommonNodeBaseData = new BaseData[0];

        m_arrSkyBoxValue = new SkyBoxValue[0];
        m_arrUnlitValue = new UnlitValue[0];
        m_arrEnvBaseValue = new EnvBaseValue[0];
        m_arrWaterValue = new WaterValue[0];
        m_arrVfxCommonValue = new VfxCommonValue[0];
    }
}
