/*
 * Insets a UI RectTransform away from the screen edges on tall screens. Awake derives a vertical
 * margin once from the screen aspect. Start and RefreshSafeArea apply it to the rect's offsets,
 * and Update reapplies it every frame while Debug is set. The bottom edge keeps the margin only
 * when isBorth is set.
 */
using System;
using UnityEngine;
using DalnoRa.Core;

namespace DalnoRa.Core
{
    public class SafeArea : MonoBehaviour
    {
        private RectTransform RT;

        public bool Debug = false;

        public bool isBorth = false;

        private Rect _lastSafeArea = new Rect(0.0f, 0.0f, 0.0f, 0.0f);

        private float y;  

        private static float bottomStateBarHeight;
        /// <summary>
        /// 底部状态栏高度
        /// </summary>
        public static float BottomStateBarHeight
        {
            get { return bottomStateBarHeight; }
            set { bottomStateBarHeight = value; }
        }
        void Awake()
        {
            RT = GetComponent<RectTransform>();

            // Height divided by width. Only ratios above 2 get a margin, such as 1080x2400, which
            // gives about 2.22. Otherwise y stays 0 and the offsets below pin the rect to its
            // anchors.
            float screenAspect = (float)Screen.height / (float)Screen.width;

            if (screenAspect > 2)
            {
                // For a 2400-pixel-high screen this is 72 pixels.
                y = 0.03f * Screen.height;
            }
        }

        void Start()
        {
            var safeArea = Screen.safeArea;
            var isHasSafeArea = this.isHasSafeArea(safeArea);

            AutoSetSafeArea(isHasSafeArea, safeArea);
        }

        private void AutoSetSafeArea(bool isHasSafeArea, Rect safeArea)
        {
            // A negative offsetMax pulls the top edge down by y, and a positive offsetMin lifts
            // the bottom edge by y.
            RT.offsetMax = new Vector2(0, -y);
            RT.offsetMin = new Vector2(0, y);

            // Without isBorth only the top is inset, and the bottom is reset flush with its
            // anchor.
            if (isBorth == false)
            {
                RT.offsetMin = new Vector2(0, 0);
            }

            _lastSafeArea = safeArea;
        }


        public void RefreshSafeArea()
        {
            var safeArea = Screen.safeArea;
            var isHasSafeArea = this.isHasSafeArea(safeArea);

            AutoSetSafeArea(isHasSafeArea, safeArea);
        }

        private void Update()
        {
            // Reapplying every frame lets changes to Screen.safeArea take effect while Debug is
            // on.
            if (Debug)
            {
                var safeArea = Screen.safeArea;
                var isHasSafeArea = this.isHasSafeArea(safeArea);

                AutoSetSafeArea(isHasSafeArea, safeArea);
            }
        }

        private bool isHasSafeArea(Rect safeArea)
        {
            // True when the safe area is non-empty and its width or height differs from the full
            // screen by at least 0.01.
            return safeArea.height != 0 && 
                   safeArea.width != 0 && 
                   (System.Math.Abs(safeArea.height - Screen.height) >= 0.01 || 
                    System.Math.Abs(safeArea.width - Screen.width) >= 0.01);
        }
    }
}
