namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Text boxes for amounts of money and rates.
	/// </summary>
	public abstract class UiMoneyBoxesFactory
	{
		public abstract IUiBindableNumberTextBox MoneyValueTextBox { get; }

		public abstract IUiBindableNumberTextBox CurrencyRateTextBox { get; }
	}
}
