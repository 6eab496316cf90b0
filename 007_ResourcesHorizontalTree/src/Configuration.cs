/*
 * Holds shared drawing settings for the tree: a margin used when sizing the selector list, and one
 * hot-image color offered at two alpha levels that the HotSelect gradient blends between.
 */
using System.Drawing;

namespace Resources.HorizontalTree {
    internal static class Configuration {
        internal static int Margin = 3;
        internal static Color HotImageColor = Color.LightGray;
        internal static Color HotImageColorToUse {
            get { return Color.FromArgb(Configuration.MaximumOpacity, Configuration.HotImageColor); }
        }
        internal static Color HotImageColorTransparent {
            get { return Color.FromArgb(Configuration.MinimumOpacity, Configuration.HotImageColor); }
        }
        /// <summary>
        /// These are alpha values passed to Color.FromArgb, so they must stay within 0 to 255.
        /// </summary>
        internal static int MinimumOpacity = 50;
        internal static int MaximumOpacity = 200;
    }
}
