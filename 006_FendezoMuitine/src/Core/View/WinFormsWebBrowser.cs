/*
 * Wraps a WebBrowser whose bound value is the document HTML: showing a value writes DocumentText,
 * and reading returns it. Script errors are suppressed, and the ScriptingObject set as
 * ObjectForScripting lets page script call back in.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// Shows HTML. Bound, it shows the bound member's text as the page. A page calls
	/// window.external.RaiseCsharpEvent(text) to raise CsharpEventRaised.
	/// </summary>
	public class WinFormsWebBrowser : WinFormsControl<WebBrowser>, IUiWebBrowser
	{
		public WinFormsWebBrowser(WebBrowser control) : base(control)
		{
			control.ScriptErrorsSuppressed = true;
			control.ObjectForScripting = new ScriptingObject(this);
		}

		public string DocumentText
		{
			get { return Control.DocumentText; }
			// Null is stored as an empty document.
			set { Control.DocumentText = value ?? ""; }
		}

		public bool ShortcutsEnabled
		{
			get { return Control.WebBrowserShortcutsEnabled; }
			set { Control.WebBrowserShortcutsEnabled = value; }
		}

		public void ShowPrintPreviewDialog()
		{
			Control.ShowPrintPreviewDialog();
		}

		public event EventHandler CsharpEventRaised;

		public override void Clear()
		{
			DocumentText = "";
		}

		protected override object ReadValue()
		{
			return DocumentText;
		}

		protected override void ShowValue(object value)
		{
			DocumentText = value == null ? "" : Convert.ToString(value);
		}

		private void OnCsharpEventRaised(string message)
		{
			// An exception from a handler is shown in UiExceptionBox instead of going back to the
			// calling script.
			try
			{
				CsharpEventRaised?.Invoke(this, new StringEventArgs(message));
			}
			catch (Exception ex)
			{
				UiExceptionBox.Show(ex);
			}
		}

		/// <summary>
		/// WebBrowser accepts only a COM-visible class as ObjectForScripting.
		/// </summary>
		[ComVisible(true)]
		public class ScriptingObject
		{
			private readonly WinFormsWebBrowser owner;

			public ScriptingObject(WinFormsWebBrowser owner)
			{
				this.owner = owner;
			}

			public void RaiseCsharpEvent(string message)
			{
				owner.OnCsharpEventRaised(message);
			}
		}
	}
}
