/*
 * Builds the main module's menu for the customs application. DefineMenuBars adds the top-level
 * bars and a few sub-bars, DefineMenuCommands attaches commands to them, and AfterDefineMenu
 * reorders bars once both have run. Each caption is looked up through Lang.GetString using the
 * item key. Each command is a lambda that calls a handler, which opens an MDI form, a modal dialog
 * or a data task form through UiSystem. The updater field is the only state kept between calls;
 * the What's New command resolves it lazily from the service provider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Microsoft.Extensions.DependencyInjection;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using ProgressForm = Fendezo.Klevas.Core.Controls.ProgressForm;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Application;
using Fendezo.Framework.Core.Application.DataDispatcher;
using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Core.Application.Backup;
using Fendezo.Muitine.Core.Application.External;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Core.Application.DataDispatcher;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Update;
using Fendezo.Muitine.Core.Support;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.ExternalOrder;
using Alranix.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Module
{
	/// <summary>
	/// Pagrindinio programos modulio fabrika.
	/// </summary>
	public class CoreModuleFactory : ModelCommandsFactory
	{
		/// <summary>
		/// Bar keys also serve as the resource keys for their captions. The dotted values follow
		/// the parent and child keys passed to AddBar, such as Programos with ReEksporto.
		/// </summary>
		public const string DokumentasBar       = "Dokumentas";              // Dokumentų sudarymo komandos pradinės textinės konstantos
		public const string InfoBar             = "Info";                    // Informacijos programos komandos pradinės textinės konstantos
		public const string ParametraiBar       = "Parametrai";              // Parametrų komandos pradinės textinės konstantos
		public const string ArchyvasBar         = "Archyvas";                // Darbo dokumentų archyvo komandos pradinės textinės konstantos
		public const string ProgramosBar        = "Programos";               // Programų naudojimo komandos pradinės textinės konstantos
		/// <summary>
		/// ProgramuBar holds the same value as ProgramosBar, so either constant names the same bar.
		/// </summary>
		public const string ProgramuBar         = "Programos";               // Programų naudojimo komandos pradinės textinės konstantos
		public const string ProgrApskKopijaBar  = "Programos.ReEksporto.RKopija";  // Komandos - pradinė konstanta kopijoms eksportioi
		public const string ProgrIApskKopijaBar = "Programos.ReImporto.RKopija";   // Komandos - pradinė konstanta kopijoms importui
		public const string ProgrEKitaBar       = "Programos.ReEksporto.Kita";      // Pradinė konstanta kopijoms eksportui
		public const string ProgrIKitaBar       = "Programos.ReImporto.Kita";       // Pradinė konstanta kopijoms importui
		public const string KitaBar             = "Kita";                    // Pradinė konstanta kitoms komandoms
		public const string PagalbaBar          = "Pagalba";                 // Pradinė konstanta pagalbos komandoms
		public const string InfoKlasifikatoriaiBar = "Info.Klasifikatoriai"; // Informacinės programos klasifikatorių komandos pradinės textinės konstantos
		public const string InfoVartotojaiBar    = "Info.VartotojoDB";       // Informacinės programos vartotojo duomenų bazės komandos pradinės textinės konstantos
		public const string NewBar              = "Dokumentas.Naujas";       // Dokumentų sudarymo komandos pradinės textinės konstantos
		public const string DokumentuBar        = "Dokumentas.DokumentuPavyzdziai";   // Dokumentų sudarymo komandos pradinės textinės konstantos
		public const string KitaKopijaBar       = "Kita.Kopija";             // Pradinė konstanta kopijoms eksportui
		public const string MdfPpmBar			= "MdfPpm";

		/// <summary>
		/// Stays null until the first PreviewWhatsNew call. That method also uses the null state to
		/// decide whether to attach its event handler.
		/// </summary>
		private IApplicationUpdater updater = null;

		/// <summary>
		/// Sukuria modulio fabriką
		/// </summary>
		/// <param name="modules"></param>
		public CoreModuleFactory(MuitineModulesController modules) : base(modules)
		{ }	

		/// <summary>
		/// Apibrezia modulio meniu juostas
		/// </summary>
		/// <param name="menu"></param>
		public override void DefineMenuBars(MenuDescriptorCore menu)
		{
			// Base bars are defined first, so the bars added below come after them.
			base.DefineMenuBars(menu);

			// An empty parent key places the bar at the top level, and top-level bars are added in
			// the order listed.
			menu.AddBar("", DokumentasBar,		Lang.GetString(DokumentasBar));
			menu.AddBar("", MdfPpmBar, Lang.GetString(MdfPpmBar));
			menu.AddBar("", "Pn",             Lang.GetString("Pn"));
			menu.AddBar("", ArchyvasBar,      Lang.GetString(ArchyvasBar));
			menu.AddBar("", InfoBar,          Lang.GetString(InfoBar));
			menu.AddBar("", ParametraiBar,    Lang.GetString(ParametraiBar));
			menu.AddBar("", ProgramosBar,     Lang.GetString(ProgramosBar));
			menu.AddBar("", KitaBar,          Lang.GetString(KitaBar));
			menu.AddBar("", PagalbaBar,       Lang.GetString(PagalbaBar));

			// These sub-bars name ProgramosBar as their parent, so they are added after the
			// top-level bars exist.
			menu.AddBar(ProgramosBar, "PolisasVG",     Lang.GetString("PolisasVG"));
			menu.AddBar(ProgramosBar, "ReEksporto",    Lang.GetString("ReEksporto"));
			menu.AddBar(ProgramosBar, "ReImporto",     Lang.GetString("ReImporto"));

			// Naujas is the only bar here that gets an icon (BitmapResources.NewDocument).
			menu.AddBar(DokumentasBar, "Naujas", Lang.GetString("Naujas"), BitmapResources.NewDocument);

			menu.AddSeparator(DokumentasBar, "", "");
		}

		/// <summary>
		/// Apibrezia modulio meniu komandas
		/// </summary>
		/// <param name="menu"></param>
		public override void DefineMenuCommands(MenuDescriptorCore menu)
		{
			base.DefineMenuCommands(menu);

			// A separator sets this module's commands apart from whatever the base call put into
			// the Parametrai bar.
			menu.AddSeparator(ParametraiBar, "", "");
			menu.AddCommand(ParametraiBar, "KeistiSlaptazodi", Lang.GetString("KeistiSlaptazodi"), () => ChangePassword());
			menu.AddCommand(ParametraiBar, "AtkurtiParametrus", Lang.GetString("AtkurtiParametrus"), () => RestoreParameters());
			// The check runs once, when the menu is built. For a non-administrator, the backup,
			// database administration and old-data import commands are never added to that menu.
			if (MuitineApplication.Environment.UserManager.IsAdministrator)
			{
				menu.AddSeparator(ParametraiBar, "", "");
				menu.AddCommand(ParametraiBar, "DuomSaug", Lang.GetString("DuomSaug"), () => RunBackup());
				// Database administration started from the menu always runs with SystemMaster
				// access.
				menu.AddCommand(ParametraiBar, "DuomenuBaziuTvarkymas", Lang.GetString("DuomenuBaziuTvarkymas"), () => DataAdministration(ParameterAccessType.SystemMaster));
				menu.AddCommand(ParametraiBar, "ImportasIsSenos", Lang.GetString("ImportasIsSenos"), () => ImportDataFromOldMuitine());
			}

			menu.AddCommand(KitaBar, "DuomenuVientisumas", Lang.GetString("DuomenuVientisumas"), () => RunReSave());
			menu.AddCommand(KitaBar, "SistemosTikrinimas", Lang.GetString("SistemosTikrinimas"), () => ExecuteHealthCheck());
			menu.AddCommand(KitaBar, "LenteliuZiurovas", Lang.GetString("LenteliuZiurovas"), () => BrowseTable());
			menu.AddCommand(KitaBar, "Nuorodos", Lang.GetString("Nuorodos"), () => ShortcutCreate());

			menu.AddCommand(PagalbaBar, "KasNaujo", Lang.GetString("KasNaujo"), () => PreviewWhatsNew());
			menu.AddCommand(PagalbaBar, "Kontaktai", Lang.GetString("Kontaktai"), () => ContactBox());
			menu.AddCommand(PagalbaBar, "SerNr", Lang.GetString("SerNr"), () => SerialNumberShowBox());
			menu.AddCommand(PagalbaBar, "TeamViewerQS", Lang.GetString("TeamViewerQS"), () => RunTeamViewerQS());
		}


		/// <summary>
		/// Sukviečiamas pakeisti vartotojo slaptažodžius
		/// </summary>
		public void ChangePassword()
		{
			// Opens the password change form for the current user's record, positioned at a fixed
			// point.
			UserChangePasswordForm.ShowChangePasswordForm(UiSystem.Instance.Factory, MuitineApplication.Environment.UserManager.UserRecord, new Point(500, 200), true, true);
		}


		/// <summary>
		/// Atveria atsarginių kopijų tvarkymo formą
		/// </summary>
		private void RunBackup()
		{
			// ShowMdiForm receives a factory lambda, so the backup form is created only when
			// ShowMdiForm invokes it.
			ShowMdiForm(() => new BackupsManagerUiModelForm());
		}

		/// <summary>
		/// Atveria pradinio užsakymo formą
		/// </summary>
		private void InitializeOrder()
		{
			// Initialize is called before the dialog is shown, so the ShowDialog lambda only
			// fetches a control that is already built.
			InitialOrderUiModelForm forma = new InitialOrderUiModelForm();
			forma.Initialize(UiSystem.Instance.Factory);
			UiSystem.ShowDialog(() => forma.GetControl() as IUiForm);
		}

		/// <summary>
		/// Atkuria programos parametrus
		/// </summary>
		private void RestoreParameters()
		{
			// While a form is the active window, parameters are not restored and the user gets a
			// warning instead.
			if (UiSystem.Instance.WindowsManager.ActiveWindow is IUiForm)
				UiSystem.ShowWarning(Lang.GetString("AllOpenDocumentsMustBeClosed"), Lang.GetString("Testi"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning, false);
			else
			 	MuitineParameterStorage.RestoreParameters();
		}

		/// <summary>
		/// Rodo dialogą apie serijinį numerį
		/// </summary>
		private void SerialNumberShowBox()
		{
			var env = MuitineApplication.Environment;
			// The message text is formatted from the application id, version, licence type and
			// licence expiration date.
			UiWarnBox.Show(Lang.GetString("SerialNoInfoBox", env.ApplicationId, env.Version.ToString(), env.LicenceManager.LicenceType, env.LicenceManager.ExpirationDate.ToString()),
				Lang.GetString("DDS_CMD_OK"), Lang.GetString("SerNr"), UiMessageBoxIcon.Warning, false);
		}

		/// <summary>
		/// Rodo informacinės sistemos kontaktus
		/// </summary>
		private void ContactBox()
		{
			// The UI factory goes to the constructor and again to Initialize before the control is
			// taken for the dialog.
			ContactScreenForm form = new ContactScreenForm(UiSystem.Instance.Factory);
			form.Initialize(UiSystem.Instance.Factory);
			UiSystem.ShowDialog(() => form.GetControl() as IUiForm);
		}

		/// <summary>
		/// Rodo kas naujo dialogą
		/// </summary>
		private void PreviewWhatsNew()
		{
			// Captured before the lazy resolution below. Only the call that creates the updater
			// attaches the handler; later calls reuse the updater without adding a second
			// subscription.
			bool subscribe = updater == null;
			if (updater == null)
				updater = FendezoApplication.Services.GetRequiredService<IApplicationUpdater>();

			// Runs on every invocation, before the preview request is issued.
			updater.InitializeWhatsNew(false);

			if (subscribe)
				updater.PreviewWhatsNewFormRequest += (sender, e) => {
					// The view text travels in SourceObject. If it is null, empty or not a string,
					// no form is shown.
					var whatsNewView = e.SourceObject as string;
					if (!string.IsNullOrEmpty(whatsNewView))
					{
						UiSystem.ShowForm(() => {
							UiModelForm whatsNewForm = new WhatsNewUiModelForm(whatsNewView);
							whatsNewForm.Initialize(UiSystem.Instance.Factory);
							return whatsNewForm.GetControl() as IUiForm;
						});
					}
				};

			// Issued after the handler is attached, so a preview event raised during this call is
			// already handled.
			updater.CallPreviewWhatsNewRequest();
		}

		/// <summary>
		/// Atveria lentelių žiūrovą
		/// </summary>
		public async void BrowseTable()
		{
			// The runner gets the application environment and null as its second argument. It is
			// then wrapped in data task arguments and shown in a task form.
			var runner = new DbViewerRunner(MuitineApplication.Environment, null);
			var args = new DataTaskEventArgs("Forma su logu", runner, true);

			UiSystem.RunDataTaskForm(args, true);

			// The awaited task is already complete, so the method finishes synchronously right
			// after RunDataTaskForm returns.
			await System.Threading.Tasks.Task.CompletedTask;
		}

		/// <summary>
		/// Atveria nuotolinio ryšio programą
		/// </summary>
		async void RunTeamViewerQS()
		{
			var runner = new TeamViewerRunner(MuitineApplication.Environment, null);
			var args = new DataTaskEventArgs("TeamViewerQS run", runner, true);

			UiSystem.RunDataTaskForm(args, true);

			await System.Threading.Tasks.Task.CompletedTask;
		}


		/// <summary>
		/// Atveria duomenų vientisumo tikrinimo formą
		/// </summary>
		async void RunReSave()
		{
			await System.Threading.Tasks.Task.CompletedTask;

			// The form and its properties are built inside the lambda given to ShowDialog. MakeNew
			// prepares the properties before Initialize receives them.
			UiSystem.ShowDialog(() => {
				var form = new DataIntegrityCheckerUiModelForm();
				DataIntegrityCheckerProperties properties = new DataIntegrityCheckerProperties();
				properties.MakeNew();

				form.Initialize(UiSystem.Instance.Factory, properties);
				return form.GetControl() as IUiForm;
			});
		}
		/// <summary>
		/// Runs a ShortcutManager as a data task and answers its confirmation requests with a
		/// warning dialog.
		/// </summary>
		private void ShortcutCreate()
		{
			var creator = new ShortcutManager(MuitineApplication.Environment);
			// A result of 1 from ShowWarning clears Cancel so the manager goes on. Any other
			// result sets Cancel to true.
			creator.ShowWarningRequest += (text, caption, icon, sourceArgs) => {
				if (UiSystem.ShowWarning(text, Lang.GetString("Taipne"), caption, icon, false) == 1)
					sourceArgs.Cancel = false;
				else
					sourceArgs.Cancel = true;
			};

			// The task gets an empty title and runs in non-cancelable progress mode.
			var args = new DataTaskEventArgs("", creator, true) { Mode = ProgressForm.ProgressUiModelFormMode.NonCancelable };
			UiSystem.RunDataTaskForm(args, false);
		}

		/// <summary>
		/// Paleidžia komandą tikrinti sistemos darbo rezultatus
		/// </summary>
		public void ExecuteHealthCheck()
		{
			ShowMdiForm(() => new HealthMonitorUiModelForm());
		}

		/// <summary>
		/// Paleidžia duomenų bazių administravimą
		/// </summary>
		/// <param name="type"></param>
		public void DataAdministration(ParameterAccessType type)
		{
			// The dispatcher and its arguments are built on a thread-pool task. Wait blocks the
			// calling thread until that task finishes, and only then is Result passed to
			// RunDataTaskForm.
			var task = System.Threading.Tasks.Task.Factory.StartNew(() => {
				var dispatcher = new MuitineApplicationDataDispatcher(MuitineApplication.Environment);
				dispatcher.LogWidth = 80;
				dispatcher.LogLevel = 0;
				dispatcher.AccessType = type;
				// The dispatcher runs in PackAndDispatch mode with the access type the caller
				// passed in. Its log width and level are fixed here for this command.
				dispatcher.Mode = ModuleDataDispatcherMode.PackAndDispatch;

				var args = new DataTaskEventArgs(Lang.GetString("DuomenuBaziuTvarkymas"), dispatcher, false);

				return args;
			});

			task.Wait();

			UiSystem.RunDataTaskForm(task.Result, false);
		}

		/// <summary>
		/// Paleidžia senaus duomenų importą
		/// </summary>
		public void ImportDataFromOldMuitine()
		{
			// The form is initialized before ShowDialog, so the lambda only returns a control that
			// is already built.
			var formLayout = new ImportFromOldUiModelForm();

			formLayout.Initialize(UiSystem.Instance.Factory);
			UiSystem.ShowDialog(() => formLayout.GetControl() as IUiForm);
		}

		/// <summary>
		/// Iškviečiamas meniu komandų aprašymą pasikeitus
		/// </summary>
		/// <param name="menu"></param>
		public override void AfterDefineMenu(MenuDescriptorCore menu)
		{
			// The base step runs first, after bars and commands are both defined, so the move acts
			// on the final item list.
			base.AfterDefineMenu(menu);

			// Places the Archyvas bar before the Programos bar.
			menu.MoveItemBefore(ArchyvasBar, ProgramosBar);
		}

		/// <summary>
		/// Gauna paieškų šablonų sąrašą
		/// </summary>
		/// <returns>Paieškų šablonų sąrašas</returns>
		public override List<QueryTemplateCore> GetQueryTemplatesList()
		{
			// The base list is returned unchanged; this module adds no query templates.
			var queryTemplates = base.GetQueryTemplatesList();

			return queryTemplates;
		}

		/// <summary>
		/// Adds the DuomSaug and DuomAtstatymas commands under parentKey with a separator between
		/// them. Both commands share the same action, icon and size.
		/// </summary>
		public void AddKopijaCommand(MenuDescriptorCore menu, string parentKey, string key,
			string caption, Action action, Bitmap icon = null, bool isMediumSize = false)
		{
			menu.AddCommand(parentKey, "DuomSaug",       Lang.GetString("DuomSaug"),       action, icon, isMediumSize);
			menu.AddSeparator(parentKey, "", "");
			menu.AddCommand(parentKey, "DuomAtstatymas", Lang.GetString("DuomAtstatymas"), action, icon, isMediumSize);
		}

		/// <summary>
		/// Adds the Zaliavos and KompProduktai commands under parentKey, both bound to the same
		/// action, icon and size.
		/// </summary>
		public void AddKlasifCommand(MenuDescriptorCore menu, string parentKey, string key,
			string caption, Action action, Bitmap icon = null, bool isMediumSize = false)
		{
			menu.AddCommand(parentKey, "Zaliavos",       Lang.GetString("Zaliavos"),       action, icon, isMediumSize);
			menu.AddCommand(parentKey, "KompProduktai",  Lang.GetString("KompProduktai"),  action, icon, isMediumSize);
		}
	}
}
