using System;
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Muitine.Core.View;

namespace Fendezo.Klevas.Core.Controls.Grid
{
	/// <summary>
	/// A row of small buttons shown in a list cell.
	/// </summary>
	public class UiGridButtonsCell : WinFormsContainer<FlowLayoutPanel>, IUiButtonContainerControl
	{
		public UiGridButtonsCell() : base(new FlowLayoutPanel { WrapContents = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = Padding.Empty, Padding = Padding.Empty })
		{
		}

		/// <summary>
		/// Adds a button showing text (or image when one is given) that runs click.
		/// </summary>
		public IUiControl AddButton(string text, EventHandler click, Image image)
		{
			Button button = new Button { Text = image == null ? text : "", Image = image, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(1), FlatStyle = FlatStyle.Flat };
			if (click != null)
				button.Click += click;
			WinFormsControl<Button> result = new WinFormsControl<Button>(button) { ToolTipText = ToolTipText };
			AddControl(result);
			return result;
		}
	}
}
