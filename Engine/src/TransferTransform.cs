/*
 * Each frame, even in edit mode, publishes world position plus m_Offset as a global shader vector.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TransferTransform : MonoBehaviour
{
    public Vector3 m_Offset = new Vector3(0f, 0f, 0f);

    void Update()
    {
        Shader.SetGlobalVector("_RootWorldPos", transform.position + m_Offset);
    }
}
