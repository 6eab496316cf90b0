using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;

namespace Muitine.Tests.Application
{
    /// <summary>
    /// The main window's ribbon as a user clicks it.
    /// </summary>
    internal static class Ribbon
    {
        private static IEnumerable<IUiRibbonButton> Buttons(IEnumerable<IUiRibbonItem> items)
        {
            return items.OfType<IUiRibbonButton>().SelectMany(button => new[] { button }.Concat(Buttons(button.UiDropDownItems)));
        }

        /// <summary>
        /// Clicks the command of that text, among the drop-down items of the parent command when one is given.
        /// </summary>
        public static void Click(string text, string parent = null)
        {
            var panels = UiSystem.MainForm.Ribbon.UiTabs.SelectMany(tab => tab.UiPanels).Concat(UiSystem.MainForm.Ribbon.UiControls.OfType<IUiRibbonPanel>());
            var buttons = Buttons(panels.SelectMany(panel => panel.UiItems));
            if (parent != null)
                buttons = Buttons(buttons.First(button => button.Text == parent).UiDropDownItems);
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke((Control)buttons.First(button => button.Text == text).NativeControl, new object[] { EventArgs.Empty });
        }
    }
}
