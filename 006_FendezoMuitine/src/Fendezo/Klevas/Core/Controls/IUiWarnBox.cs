namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A message window with the buttons its button list names.
	/// </summary>
	public interface IUiWarnBox : IUiForm
	{
		bool PlaySound { get; set; }

		/// <summary>
		/// Longer text shown on request below the message.
		/// </summary>
		string Details { get; set; }

		/// <summary>
		/// buttons lists the buttons separated by ';' ("\?&amp;Taip;\!&amp;Ne"): a leading \? marks
		/// the default button, \! the one Escape presses, &amp; the access key. text may be rich text.
		/// </summary>
		void Initialize(string text, string buttons, string caption, UiMessageBoxIcon icon);
	}
}
