/*
 * Gathers per-renderer material instances under a root object and shifts each one's render queue
 * by m_QueueAdd, skipping particle renderers and renderers with no shared materials. Init must run
 * before GetInstanceMats, which hands back the live list held by this component.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelveVia
{
    public class InstMaterialsController : MonoBehaviour, ISKController
    {
        private readonly List<Material> _instanceMaterials = new List<Material>();
        public int m_QueueAdd = 0;
        public void Init(GameObject rootGo)
        {
            // Clearing first stops a repeated Init from keeping materials gathered from an earlier
            // root.
            _instanceMaterials.Clear();
            var renders = rootGo.GetComponentsInChildren<Renderer>();
            foreach (Renderer rd in renders)
            {
                if (rd is ParticleSystemRenderer|| rd.sharedMaterials.Length==0)
                {
                    continue;
                }

                // Reading Renderer.materials yields material instances for this renderer, so the
                // queue shift below does not touch the shared asset.
                for (int i = 0; i < rd.materials.Length; i++)
                {
                    Material sharedMat = rd.materials[i];
                    // Example: a queue of 2000 with m_QueueAdd 5 becomes 2005.
                    sharedMat.renderQueue += m_QueueAdd;
                    _instanceMaterials.Add(sharedMat);
                }
            }
        }
        
        public List<Material> GetInstanceMats()
        {
            return _instanceMaterials;
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                Release();
            }
        }
        
        public void Release()
        {
        }
    }
}
