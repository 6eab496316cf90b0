/*
 * Hands out a new right-aligned number text box on every property read, differing only in the
 * decimal digits shown: 0 for integers, 3 for quantities and 2 for numbers with a comma. The view
 * integer box is also made read-only.
 */
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsNumberBoxesFactory : UiNumberBoxesFactory
	{
		public override IUiBindableNumberTextBox IntegerTextBox { get { return Number(0); } }

		public override IUiBindableNumberTextBox QuantityTextBox { get { return Number(3); } }

		public override IUiBindableNumberTextBox ViewIntegerTextBox { get { return ViewOnly(Number(0)); } }

		public override IUiBindableNumberTextBox NumberWithCommaTextBox { get { return Number(2); } }

		/// <summary>
		/// Turns off editing and the tab stop, so Tab skips the box.
		/// </summary>
		private static WinFormsTextBox ViewOnly(WinFormsTextBox textBox)
		{
			textBox.IsEditMode = false;
			textBox.TabStop = false;
			return textBox;
		}

		private static WinFormsTextBox Number(int decimalDigits)
		{
			return new WinFormsTextBox(new TextBox { Width = 100, TextAlign = HorizontalAlignment.Right }) { DecimalDigits = decimalDigits };
		}
	}
}
