using System;
using System.Security.Cryptography.X509Certificates;
using Fendezo.Framework.Core.Application;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// Windows and the standard dialogs.
	/// </summary>
	public abstract class UiFormsFactory
	{
		public abstract IUiWarnBox WarnBox { get; }

		public abstract IUiForm Form { get; }

		/// <summary>
		/// The main window: a ribbon, an information line and the child windows below them.
		/// </summary>
		public abstract IUiMdiForm MdiForm { get; }

		public abstract IUiForm ResizableDialogForm { get; }

		/// <summary>
		/// Lets the user choose one certificate of the collection; the chosen one (or null) is put
		/// into args.
		/// </summary>
		public abstract void ShowCertificateStore(ObjectEventArgs args, X509Certificate2Collection certificates, X509Certificate2 certificate, string caption);

		public abstract void ShowCertificate(IntPtr parentHandle, X509Certificate2 certificate);
	}
}
