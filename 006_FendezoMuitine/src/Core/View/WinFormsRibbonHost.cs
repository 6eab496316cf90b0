/*
 * Holds one control on an auto-sizing ribbon panel; setting UiControl swaps the hosted native
 * control.
 */
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// Puts an ordinary control on a ribbon panel.
	/// </summary>
	public class WinFormsRibbonHost : WinFormsRibbonItem<Panel>, IUiRibbonHost
	{
		private IUiControl uiControl;

		public WinFormsRibbonHost(Panel control) : base(control)
		{
			control.AutoSize = true;
			control.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		}

		public IUiControl UiControl
		{
			get { return uiControl; }
			set
			{
				// The previous control is only removed from the panel, not disposed, and null
				// leaves the panel empty.
				Control.Controls.Clear();
				uiControl = value;
				if (value != null)
					Control.Controls.Add((Control)value.NativeControl);
			}
		}
	}
}
