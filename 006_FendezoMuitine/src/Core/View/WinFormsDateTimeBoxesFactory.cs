/*
 * Makes the date and date-time text boxes. Each read builds a new text box whose MaxLength of 10
 * or 16 limits how many characters can be typed, with the width set to match.
 */
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsDateTimeBoxesFactory : UiDateTimeBoxesFactory
	{
		public override IUiBindableTextBox SimpleDateTextBox { get { return new WinFormsTextBox(new TextBox { Width = 80, MaxLength = 10 }); } }

		public override IUiBindableTextBox SimpleDateTimeTextBox { get { return new WinFormsTextBox(new TextBox { Width = 120, MaxLength = 16 }); } }

		public override IUiBindableTextBox DateTextBox { get { return new WinFormsTextBox(new TextBox { Width = 80, MaxLength = 10 }); } }

		private static WinFormsTextBox ViewOnly(WinFormsTextBox textBox)
		{
			textBox.IsEditMode = false;
			textBox.TabStop = false;
			return textBox;
		}
	}
}
