namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A bindable text box.
	/// </summary>
	public interface IUiBindableTextBox : IUiBindableControl
	{
		int SelectionStart { get; set; }
		/// <summary>
		/// A multi-line box shows a scroll bar when its text does not fit.
		/// </summary>
		bool ShowScrollOnOverflow { get; set; }
		/// <summary>
		/// The text as the user typed it, before any case change or trimming.
		/// </summary>
		string OriginalText { get; set; }
		/// <summary>
		/// Position of the first character the user may change; -1 when all may be changed.
		/// </summary>
		int EditableIntervalStart { get; set; }
		void SelectAll();
	}
}
