using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// Stands in for the web page viewer where Windows Forms has no browser engine (Mono): the page
	/// is shown as its text, a line for each line break, paragraph, heading or table row. It prints
	/// nothing and its page never calls back.
	/// </summary>
	public class WinFormsTextWebBrowser : WinFormsControl<TextBox>, IUiWebBrowser
	{
		private string documentText = "";

		public WinFormsTextWebBrowser(TextBox control) : base(control)
		{
			control.Multiline = true;
			control.ReadOnly = true;
			control.ScrollBars = ScrollBars.Vertical;
			// A page is read, not selected: the text box would select all of it on focus.
			control.GotFocus += (sender, e) => control.BeginInvoke(new Action(() => control.Select(0, 0)));
		}

		public string DocumentText
		{
			get { return documentText; }
			set
			{
				documentText = value ?? "";
				var text = Regex.Replace(documentText, @"<(head|script|style)[^>]*>.*?</\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
				text = Regex.Replace(text, @"<(br|/p|/div|/h\d|/tr|/li|/title)[^>]*>", "\n", RegexOptions.IgnoreCase);
				text = Regex.Replace(text, @"</t[dh]>", "\t", RegexOptions.IgnoreCase);
				text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
				Control.Text = text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
			}
		}

		public bool ShortcutsEnabled { get; set; }

		/// <summary>
		/// Prints the page's text, a line for each of its lines, to the printer chosen in the print
		/// dialog (Mono's print preview has no working print button).
		/// </summary>
		public void ShowPrintPreviewDialog()
		{
			using (var document = Print.MuitineDocumentDataPdfCreator.GetLinesPrintDocument(Control.Lines, Control.Font.FontFamily, Control.Font.Size))
			using (var dialog = new PrintDialog { Document = document })
			{
				if (dialog.ShowDialog() == DialogResult.OK)
					document.Print();
			}
		}

		public event EventHandler CsharpEventRaised
		{
			add { }
			remove { }
		}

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
	}
}
