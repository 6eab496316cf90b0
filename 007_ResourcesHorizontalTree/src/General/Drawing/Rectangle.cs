using System.Drawing;
using System.Drawing.Drawing2D;

namespace Resources.HorizontalTree.General.Drawing
{
    public static class Rectangle
    {
        /// <summary>
        /// The rectangle of the given size centred in the target; the size is kept even when it does not fit.
        /// </summary>
        public static System.Drawing.Rectangle CenterRectangles(System.Drawing.Rectangle source, System.Drawing.Rectangle target)
        {
            int x = target.X + (target.Width - source.Width) / 2;
            int y = target.Y + (target.Height - source.Height) / 2;
            return new System.Drawing.Rectangle(x, y, source.Width, source.Height);
        }

        public static GraphicsPath GetBorderPath(System.Drawing.Rectangle rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rectangle);
            return path;
        }

        /// <summary>
        /// Only the left and top edges, from the bottom left corner up and across to the top right.
        /// </summary>
        public static GraphicsPath CreateFromRectangleLeftTop(System.Drawing.Rectangle rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddLine(rectangle.Left, rectangle.Bottom, rectangle.Left, rectangle.Top);
            path.AddLine(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Top);
            return path;
        }
    }
}
