/*
 * Builds a fresh WinFormsTextBox over a new native box on every property read. The kinds differ
 * only in native settings such as width, border, multiline, password masking and font. The
 * view-style kinds pass through ViewOnly, and the caption and title boxes fit their width to their
 * text.
 */
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsTextBoxesFactory : UiTextBoxesFactory
	{
		public override IUiBindableTextBox TextBox { get { return new WinFormsTextBox(new TextBox { Width = 150 }); } }

		public override IUiBindableTextBox CaptionTextBox { get { return ViewOnly(new WinFormsTextBox(new TextBox { BorderStyle = BorderStyle.None }) { FitWidthToText = true }); } }

		public override IUiBindableTextBox ViewTextBox { get { return ViewOnly(new WinFormsTextBox(new TextBox { Width = 150 })); } }

		/// <summary>
		/// Differs from TextBox only by the true passed to the WinFormsTextBox constructor.
		/// </summary>
		public override IUiBindableTextBox UpperCaseTextBox { get { return new WinFormsTextBox(new TextBox { Width = 150 }, true); } }

		public override IUiBindableTextBox MultilineLabel { get { return ViewOnly(new WinFormsTextBox(new TextBox { Width = 150, Multiline = true, WordWrap = true, BorderStyle = BorderStyle.None })); } }

		/// <summary>
		/// The title font is the default control font, two points larger and bold.
		/// </summary>
		public override IUiBindableTextBox TitleTextBox { get { return ViewOnly(new WinFormsTextBox(new TextBox { BorderStyle = BorderStyle.None, Font = new Font(Control.DefaultFont.FontFamily, Control.DefaultFont.Size + 2, FontStyle.Bold) }) { FitWidthToText = true }); } }

		public override IUiBindableTextBox PasswordTextBox { get { return new WinFormsTextBox(new TextBox { Width = 150, UseSystemPasswordChar = true }); } }

		/// <summary>
		/// Multiline, accepts Enter, has a vertical scroll bar and is 80 pixels high.
		/// </summary>
		public override IUiBindableTextBox EditBox { get { return new WinFormsTextBox(new TextBox { Width = 150, Height = 80, Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true }); } }

		public override IUiBindableFormattedTextBox MaskedTextBox { get { return new WinFormsMaskedTextBox(new MaskedTextBox { Width = 150 }); } }

		public override IUiBindableTextBox DigitTextBox { get { return new WinFormsTextBox(new TextBox { Width = 150 }); } }

		private static WinFormsTextBox ViewOnly(WinFormsTextBox textBox)
		{
			textBox.IsEditMode = false;
			textBox.TabStop = false;
			return textBox;
		}
	}
}
