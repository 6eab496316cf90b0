/*
 * Builds a new right-aligned, 100-pixel-wide number text box on each property read: money values
 * get 2 decimal digits and currency rates get 4.
 */
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsMoneyBoxesFactory : UiMoneyBoxesFactory
	{
		public override IUiBindableNumberTextBox MoneyValueTextBox { get { return Number(2); } }

		public override IUiBindableNumberTextBox CurrencyRateTextBox { get { return Number(4); } }

		private static WinFormsTextBox ViewOnly(WinFormsTextBox textBox)
		{
			textBox.IsEditMode = false;
			textBox.TabStop = false;
			return textBox;
		}

		/// <summary>
		/// DecimalDigits sets how many digits after the point a bound number is shown with.
		/// </summary>
		private static WinFormsTextBox Number(int decimalDigits)
		{
			return new WinFormsTextBox(new TextBox { Width = 100, TextAlign = HorizontalAlignment.Right }) { DecimalDigits = decimalDigits };
		}
	}
}
