namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A bindable text box for numbers.
	/// </summary>
	public interface IUiBindableNumberTextBox : IUiBindableTextBox
	{
		int DecimalDigits { get; set; }
	}
}
