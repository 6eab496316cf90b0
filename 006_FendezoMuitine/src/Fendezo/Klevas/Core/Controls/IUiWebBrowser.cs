using System;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// A web page viewer.
	/// </summary>
	public interface IUiWebBrowser : IUiBindableControl
	{
		string DocumentText { get; set; }
		bool ShortcutsEnabled { get; set; }
		/// <summary>
		/// Opens the print preview of the shown page.
		/// </summary>
		void ShowPrintPreviewDialog();
		/// <summary>
		/// Raised when the page calls window.external; the arguments carry what it passed.
		/// </summary>
		event EventHandler CsharpEventRaised;
	}
}
