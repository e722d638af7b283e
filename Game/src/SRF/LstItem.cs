/*
 * Holds one list row's index, model index, size and transform as plain public fields.
 */
using UnityEngine;

namespace SRF
{
    public class LstItem
    {
        public int Index;
        public int ModelIndex;
        public Vector2 Size;
        public Transform Trs;
    }
}
