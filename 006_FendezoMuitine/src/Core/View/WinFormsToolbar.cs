/*
 * Wraps a FlowLayoutPanel as a toolbar whose IsVisible reads and writes the base Visible property.
 */
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsToolbar : WinFormsControl<FlowLayoutPanel>, IUiToolbar
	{
		public WinFormsToolbar(FlowLayoutPanel control) : base(control)
		{
		}

		public bool IsVisible
		{
			get { return Visible; }
			set { Visible = value; }
		}
	}
}
