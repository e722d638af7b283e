/*
 * Integer constants for Unity layer indices and animator layer indices. The layer values are
 * indices rather than bit masks, so a mask needs 1 << index.
 */
namespace SelveVia
{
    public class SKLayerDef
    {
        public const int Default = 0;
        public const int TransparentFX = 1;
        public const int IgnoreRaycast = 2;
        public const int Water = 4;
        public const int UI = 5;
        public const int Navigation = 11;
        public const int Terrain = 12;
        public const int Collider = 13;
        public const int Hero = 20;
        public const int Player = 21;
        public const int Obj = 22;
        public const int Creature = 23;
    }
    
    public class ESKAnimatorLayerDef
    {
        public const int BASE = 0;
        /// <summary>
        /// This is index 1, the layer after the base layer at index 0.
        /// </summary>
        public const int MIX_UPPER = 1;
    }
}
