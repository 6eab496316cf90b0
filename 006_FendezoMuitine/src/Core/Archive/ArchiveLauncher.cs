using System.Linq;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Core.Archive
{
	/// <summary>
	/// Opens the archive list forms. A request to make a new document from an archived one (Clone,
	/// CloneCurrentPackage) stays here until the archive form takes it over and calls Reset.
	/// </summary>
	public static class ArchiveLauncher
	{
		public static ArchiveMode ArchiveMode { get; private set; } = ArchiveMode.All;

		public static MuitineDocumentEditArgs CloneRequestArgs { get; private set; }

		public static MuitineDocumentCollectionUiModelForm CurrentPackage { get; private set; }

		public static void Reset()
		{
			ArchiveMode = ArchiveMode.All;
			CloneRequestArgs = null;
			CurrentPackage = null;
		}

		/// <summary>
		/// ShowForm opens the kind's archive; Startup opens the BD archive when the core module's
		/// OnStartupOpenArch is on; Shutdown drops a pending request.
		/// </summary>
		public static void Run(ArchiveLauncherMode mode, ArchiveKind kind)
		{
			switch (mode)
			{
				case ArchiveLauncherMode.ShowForm:
					ShowMdiForm(kind);
					break;
				case ArchiveLauncherMode.Startup:
					if (MuitineApplication.Environment.CoreModule?.OnStartupOpenArch.Value == true)
						ShowMdiForm(ArchiveKind.Bd);
					break;
				case ArchiveLauncherMode.Shutdown:
					Reset();
					break;
			}
		}

		/// <summary>
		/// Opens the archive list of the kind, or activates it when it is open already. In the
		/// clone modes the request is a new document of documentType; CloneCurrentPackage also keeps
		/// the active document window, which receives the new document.
		/// </summary>
		public static void ShowMdiForm(ArchiveKind kind, ArchiveMode mode = ArchiveMode.All, MuitineDocumentType documentType = MuitineDocumentType.Undefined)
		{
			ArchiveMode = mode;
			if (mode == ArchiveMode.All)
			{
				CloneRequestArgs = null;
				CurrentPackage = null;
			}
			else
			{
				CloneRequestArgs = new MuitineDocumentEditArgs { DocumentKind = documentType, Mode = DocumentEngineMode.New };
				CurrentPackage = mode == ArchiveMode.CloneCurrentPackage
					? (UiSystem.Instance.WindowsManager.ActiveWindow as IUiForm)?.Model as MuitineDocumentCollectionUiModelForm
					: null;
			}

			var openForm = UiSystem.Instance.WindowsManager
				.OfType<IUiForm>()
				.FirstOrDefault(form => (form.Model as IArchiveForm)?.Kind == kind);
			if (openForm != null)
			{
				openForm.Activate();
				return;
			}

			var getter = kind.GetFormGetter();
			if (getter == null) return;
			UiSystem.ShowForm(() =>
			{
				var form = getter();
				form.Initialize(UiSystem.Instance.Factory);
				return form.GetControl();
			});
		}
	}
}
