/*
 * Abstract source of number text boxes: a concrete subclass supplies an IUiBindableNumberTextBox
 * for each kind through a read-only property.
 */
namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Text boxes for numbers.
	/// </summary>
	public abstract class UiNumberBoxesFactory
	{
		public abstract IUiBindableNumberTextBox IntegerTextBox { get; }

		public abstract IUiBindableNumberTextBox QuantityTextBox { get; }

		public abstract IUiBindableNumberTextBox ViewIntegerTextBox { get; }

		public abstract IUiBindableNumberTextBox NumberWithCommaTextBox { get; }
	}
}
