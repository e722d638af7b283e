using UnityEngine;
using UnityEngine.UI;

namespace SRF
{
    /// <summary>
    /// Sits on a row of UIListViewUN: the row's index, and whether its layout group has been laid
    /// out (the frame after the row was made or rebuilt), so that its height can be read.
    /// </summary>
    public class LstItemMono : MonoBehaviour
    {
        public int Index;
        public LayoutGroup mGroup;
        private bool _isBuilt;

        private void Awake()
        {
            mGroup = GetComponent<LayoutGroup>();
        }

        private void LateUpdate()
        {
            if (_isBuilt) return;
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);
            _isBuilt = true;
        }

        public bool IsOK()
        {
            return _isBuilt;
        }

        public void UpdateRebuild()
        {
            _isBuilt = false;
        }
    }
}
