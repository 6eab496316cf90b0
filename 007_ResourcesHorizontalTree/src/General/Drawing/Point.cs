/*
 * Converts a point from one control's client coordinates to another's by mapping it to screen
 * coordinates and back.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Resources.HorizontalTree.General.Drawing
{
    public static class Point
    {
        public static System.Drawing.Point TranslatePoint(Control origin, Control target, System.Drawing.Point originLocation)
        {
            System.Drawing.Point originScreenLocation = origin.PointToScreen(originLocation);
            return target.PointToClient(originScreenLocation);
        }
    }
}
