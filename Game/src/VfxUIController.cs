/*
 * Copies the dissolve vector and amount onto m_ParticleMat every frame, in edit mode too, so
 * Inspector changes show at once; with no material it does nothing.
 */
using UnityEngine;

/// <summary>
/// Material特效参数控制
/// </summary>
[ExecuteInEditMode]
public class VfxUIController : MonoBehaviour {

	public Material m_ParticleMat;
	public Vector4 m_DissolveVec;
	[Range(0,1)]public float m_fDissolve;

    private void Update()
    {
		if (null == m_ParticleMat) return;

		m_ParticleMat.SetVector("_DissolveUV", m_DissolveVec);
		m_ParticleMat.SetFloat("_Dissolve", m_fDissolve);
    }
}
