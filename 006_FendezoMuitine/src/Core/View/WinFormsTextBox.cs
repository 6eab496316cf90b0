using System.Drawing;
using System.Windows.Forms;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsTextBox : WinFormsTextBoxBase<TextBox>
	{
		private bool fitWidthToText;

		public WinFormsTextBox(TextBox control, bool upperCase = false) : base(control)
		{
			IsUpperCase = upperCase;
			control.TextChanged += (sender, e) => { FitWidth(); FitHeight(); };
			control.FontChanged += (sender, e) => FitWidth();
		}

		/// <summary>
		/// The box is as wide as its text (for captions); setting Width or AutoSize = false ends it.
		/// </summary>
		public bool FitWidthToText
		{
			get { return fitWidthToText; }
			set
			{
				fitWidthToText = value;
				FitWidth();
			}
		}

		public override int Width
		{
			get { return base.Width; }
			set
			{
				fitWidthToText = false;
				base.Width = value;
			}
		}

		public override bool AutoSize
		{
			get { return fitWidthToText; }
			set { FitWidthToText = value && Control.ReadOnly && !Control.Multiline; }
		}

		private void FitWidth()
		{
			if (!fitWidthToText)
				return;
			var border = Control.BorderStyle == BorderStyle.None ? 2 : 8;
			Control.Width = TextRenderer.MeasureText(Control.Text.Length == 0 ? " " : Control.Text, Control.Font).Width + border;
		}

		/// <summary>
		/// A multiline label docked at the top or the bottom is made as high as its text when the text
		/// changes.
		/// </summary>
		private void FitHeight()
		{
			if (!Control.Multiline || !Control.ReadOnly || (Control.Dock != DockStyle.Top && Control.Dock != DockStyle.Bottom))
				return;
			Control.Height = TextRenderer.MeasureText(Control.Text.Length == 0 ? " " : Control.Text, Control.Font, new Size(Control.ClientSize.Width, 0),
				TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl).Height + 2;
		}

		public override bool IsUpperCase
		{
			get { return Control.CharacterCasing == CharacterCasing.Upper; }
			set { Control.CharacterCasing = value ? CharacterCasing.Upper : CharacterCasing.Normal; }
		}

		public override bool ShowScrollOnOverflow
		{
			get { return Control.ScrollBars != ScrollBars.None; }
			set { Control.ScrollBars = value && Control.Multiline ? ScrollBars.Vertical : ScrollBars.None; }
		}
	}
}
