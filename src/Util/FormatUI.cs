/*
 * Holds shared UI styling values: tints for default, hover, pressed and disabled states, scales
 * and duration for press feedback, and draw depths that layer backgrounds under buttons under
 * labels.
 */
using UnityEngine;

namespace Zenlavio.Util {
    [ExecuteInEditMode]
    public class FormatUI : MonoBehaviour
    {
        public static Color COLOR_DEFAULT = new Color(1, 1, 1, 1);
        public static Color COLOR_HOVER = new Color(225/255f, 200/255f, 150/255f, 1);
        public static Color COLOR_PRESSED = new Color(183 / 255f, 163 / 255f, 123 / 255f, 1);
        public static Color COLOR_DISABLE = new Color(128 / 255f, 128 / 255f, 128 / 255f, 1);

        public static Vector3 SCALE_HOVER = Vector3.one;
        /// <summary>
        /// Pressed buttons shrink to 90% of their size.
        /// </summary>
        public static Vector3 SCALE_PRESSED = new Vector3(0.9f, 0.9f, 0.9f);
        public static float SCALE_DURATION = 0.1f;

        public static int BG_SPRITE_DEPTH = 10;
        public static int BTN_SPRITE_DEPTH = 20;
        public static int LABEL_DEPTH = 30;

    }
}
