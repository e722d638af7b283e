using UnityEngine;

/// <summary>
/// 节点视角属性移动
/// </summary>
public class NodeViewProp : MonoBehaviour {

    /// <summary>
    /// Value set in the Inspector. It defaults to 0.
    /// </summary>
    public float offDis = 0;
}
