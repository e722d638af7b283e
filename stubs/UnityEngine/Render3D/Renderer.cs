// Stand-in of the engine's Renderer: it draws nothing, but holds its materials and property block.
// The first read of materials/material makes this renderer's own copies of the shared materials.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool mEnabled = true;
        private Material[] mSharedMaterials = new Material[0];
        private Material[] mInstances;
        private MaterialPropertyBlock mBlock;

        public bool enabled
        {
            get => mEnabled;
            set => mEnabled = value;
        }

        public int sortingOrder { get; set; }

        public Material[] sharedMaterials
        {
            get => (Material[])mSharedMaterials.Clone();
            set
            {
                mSharedMaterials = value ?? new Material[0];
                mInstances = null;
            }
        }

        public Material sharedMaterial
        {
            get => mSharedMaterials.Length > 0 ? mSharedMaterials[0] : null;
            set => sharedMaterials = new[] { value };
        }

        public Material[] materials
        {
            get
            {
                if (mInstances == null)
                {
                    mInstances = new Material[mSharedMaterials.Length];
                    for (int i = 0; i < mSharedMaterials.Length; i++)
                    {
                        if (mSharedMaterials[i] == null)
                            continue;
                        mInstances[i] = new Material(mSharedMaterials[i]) { name = mSharedMaterials[i].name + " (Instance)" };
                    }
                    mSharedMaterials = (Material[])mInstances.Clone();
                }
                return (Material[])mInstances.Clone();
            }
        }

        public Material material
        {
            get
            {
                var mats = materials;
                return mats.Length > 0 ? mats[0] : null;
            }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            mBlock = properties == null ? null : new MaterialPropertyBlock(properties);
        }
    }
}
