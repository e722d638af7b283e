using UnityEngine;

/// <summary>
/// Fades a character in and out: while switched on (m_bTest), each frame it sets the translucency
/// (1 opaque, 0 gone) on the materials of the renderers under it, found again by ReInitChildNode
/// after its parts change; InitChildNodeLayer also puts those renderers on the character's layer.
/// </summary>
public class CharacterBlendEffect : MonoBehaviour
{
    private static readonly int TranslucencyId = Shader.PropertyToID("_Translucency");

    public bool m_bTest;
    public float m_fTranslucency = 1f;
    private Renderer[] m_Renderers = new Renderer[0];

    public void ReInitChildNode()
    {
        m_Renderers = GetComponentsInChildren<Renderer>(true);
    }

    public void InitChildNodeLayer()
    {
        ReInitChildNode();
        foreach (Renderer renderer in m_Renderers)
        {
            renderer.gameObject.layer = gameObject.layer;
        }
    }

    private void Update()
    {
        if (!m_bTest)
        {
            return;
        }

        foreach (Renderer renderer in m_Renderers)
        {
            foreach (Material material in renderer.materials)
            {
                material.SetFloat(TranslucencyId, m_fTranslucency);
            }
        }
    }
}
