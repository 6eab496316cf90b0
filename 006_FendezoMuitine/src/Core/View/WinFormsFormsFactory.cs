/*
 * Makes the toolkit's window kinds and two certificate dialogs built in code. The MDI window gets
 * its ribbon from the toolbars factory passed to the constructor, while plain and resizable dialog
 * windows are new WinFormsForm objects on every read. ShowCertificateStore lists certificates and
 * hands back the one picked, and ShowCertificate shows the main fields of one certificate as
 * read-only text.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsFormsFactory : UiFormsFactory
	{
		private readonly UiToolbarsFactory toolbars;

		public WinFormsFormsFactory(UiToolbarsFactory toolbars)
		{
			this.toolbars = toolbars;
		}

		public override IUiWarnBox WarnBox { get { return new WinFormsWarnBox(); } }

		public override IUiForm Form { get { return new WinFormsForm(); } }

		public override IUiMdiForm MdiForm { get { return new WinFormsMdiForm(toolbars.Ribbon); } }

		public override IUiForm ResizableDialogForm
		{
			// A resizable dialog that cannot be maximized.
			get { return new WinFormsForm { UiFormStyle = UiFormStyle.Resizeable | UiFormStyle.NoMaximizeBox, Resizable = true }; }
		}

		/// <summary>
		/// Lists the certificates by subject, issuer and validity; the chosen one is put into
		/// args.SourceObject, null when none was chosen.
		/// </summary>
		public override void ShowCertificateStore(ObjectEventArgs args, X509Certificate2Collection certificates, X509Certificate2 certificate, string caption)
		{
			// The form is disposed when the using block ends, and that also disposes the controls
			// added to it.
			using (var form = new Form { Text = caption ?? "", Width = 700, Height = 350, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false })
			{
				var list = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
				list.Columns.Add("Subject", 300);
				list.Columns.Add("Issuer", 220);
				list.Columns.Add("Valid to", 120);
				foreach (var item in certificates.Cast<X509Certificate2>())
				{
					// GetNameInfo with false gives the subject's simple name, and with true the
					// issuer's. The certificate object is kept in Tag, so the chosen row gives it
					// back.
					var row = new ListViewItem(new[] { item.GetNameInfo(X509NameType.SimpleName, false), item.GetNameInfo(X509NameType.SimpleName, true), item.NotAfter.ToString("yyyy-MM-dd") }) { Tag = item };
					list.Items.Add(row);
					// The certificate passed in, matched by thumbprint, starts out selected.
					if (certificate != null && item.Thumbprint == certificate.Thumbprint)
						row.Selected = true;
				}
				var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
				var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
				var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
				// In a right-to-left flow, Cancel is added first and sits at the right, with OK to
				// its left.
				buttons.Controls.Add(cancel);
				buttons.Controls.Add(ok);
				// Enter presses OK and Escape presses Cancel.
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				// Setting DialogResult on a modal form closes it, so a double-click acts like OK
				// for the selected row.
				list.DoubleClick += (sender, e) => form.DialogResult = DialogResult.OK;
				form.Controls.Add(list);
				// The button panel, added after the list, is docked first and takes the bottom
				// edge, leaving the list to fill the rest.
				form.Controls.Add(buttons);
				// Null is returned when the dialog is cancelled, or when OK is pressed with no row
				// selected.
				args.SourceObject = form.ShowDialog() == DialogResult.OK && list.SelectedItems.Count > 0 ? list.SelectedItems[0].Tag : null;
			}
		}

		/// <summary>
		/// Shows the certificate's fields; Close (or Escape) closes it.
		/// </summary>
		public override void ShowCertificate(IntPtr parentHandle, X509Certificate2 certificate)
		{
			var text = string.Join(Environment.NewLine, new[]
			{
				"Subject: " + certificate.Subject,
				"Issuer: " + certificate.Issuer,
				"Serial number: " + certificate.SerialNumber,
				"Valid from: " + certificate.NotBefore.ToString("yyyy-MM-dd HH:mm"),
				"Valid to: " + certificate.NotAfter.ToString("yyyy-MM-dd HH:mm"),
				"Thumbprint: " + certificate.Thumbprint
			});
			using (var form = new Form { Text = certificate.GetNameInfo(X509NameType.SimpleName, false), Width = 600, Height = 260, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false })
			{
				form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, Text = text, ScrollBars = ScrollBars.Vertical });
				var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
				var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
				buttons.Controls.Add(close);
				form.Controls.Add(buttons);
				form.CancelButton = close;
				// The owner comes from the window handle when one is given; with a zero handle, or
				// a handle with no Windows Forms control behind it, the dialog is shown without an
				// owner.
				var owner = parentHandle != IntPtr.Zero ? System.Windows.Forms.Control.FromHandle(parentHandle) : null;
				if (owner != null)
					form.ShowDialog(owner);
				else
					form.ShowDialog();
			}
		}
	}
}
