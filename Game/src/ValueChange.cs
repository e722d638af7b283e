using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 数据配置unity引用工具-value发生变化；
/// </summary>
public class ValueChange : MonoBehaviour
{
    private float vl = 0 ;
    private UISlider sld;
    // Use this for initialization
    void Start()
    {
        sld = gameObject.GetComponent<UISlider>();
        // vl holds the last seen slider value. A UISlider must be on this object when Start runs.
        vl = sld.value;
    }

    // Update is called once per frame
    void Update()
    {
        if (sld != null)
        {
            if (vl != sld.value)
                vl = sld.value;
        }
    }
}
