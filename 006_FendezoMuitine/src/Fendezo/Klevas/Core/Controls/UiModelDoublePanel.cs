using System;
using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Two panels side by side: the left one LeftPanelWidth wide, the right one taking the rest.
    /// The getters make the panels when the double panel is built.
    /// </summary>
    public class UiModelDoublePanel : IUiModelMember
    {
        public UiModelDoublePanel(Factory factory)
        {
            Factory = factory;
        }

        public Factory Factory { get; private set; }

        public Func<IUiControl> LeftPanelGetter { get; set; }

        public Func<IUiControl> RightPanelGetter { get; set; }

        public int LeftPanelWidth { get; set; }

        public IUiControl GetControl()
        {
            IUiContainer container = Factory.UserInterface.Containers.Panel;
            IUiControl left = LeftPanelGetter?.Invoke();
            IUiControl right = RightPanelGetter?.Invoke();

            int height = Math.Max(left?.Height ?? 0, right?.Height ?? 0);
            int leftWidth = LeftPanelWidth > 0 ? LeftPanelWidth : left?.Width ?? 0;
            // Sized before the panels come in: the anchored panels would follow a later change of
            // the container's size (shrunk from its default height, they were cut).
            container.Size = new Size(leftWidth + (right?.Width ?? 0), height);
            if (left != null)
            {
                left.Location = new Point(0, 0);
                left.Width = leftWidth;
                left.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left | UiAnchorStyle.Bottom;
                container.AddControl(left);
            }
            if (right != null)
            {
                right.Location = new Point(leftWidth, 0);
                right.UiAnchorStyle = UiAnchorStyle.All;
                container.AddControl(right);
            }
            return container;
        }
    }
}
