namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A bindable text box that takes its input through a mask ("9999.99.99": digits and the
	/// literal dots).
	/// </summary>
	public interface IUiBindableFormattedTextBox : IUiBindableTextBox
	{
		string Mask { get; set; }
		/// <summary>
		/// The bound value keeps the mask's literal characters; otherwise only what was typed.
		/// </summary>
		bool IncludeLiteralCharacters { get; set; }
		/// <summary>
		/// The box holds a goods (commodity) code: only digits are typed, the dots come from the
		/// mask.
		/// </summary>
		bool IsGoodCodeMask { get; set; }
	}
}
