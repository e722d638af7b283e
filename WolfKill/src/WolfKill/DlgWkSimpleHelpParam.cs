/*
 * Holds the title, body text, width and height for a simple help dialog.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace WolfKill {
    public class DlgWkSimpleHelpParam {
        public string titleText;
        public string infoText;
        public float width;
        public float height;
    }
}
