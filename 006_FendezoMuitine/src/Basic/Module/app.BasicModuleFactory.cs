/*
 * Builds the basic module's menu: it registers extra bars, then fills the Dokumentas, Parametrai
 * and Info bars and their sub-bars with commands. Most commands open a list form in an MDI window
 * through a factory lambda, so each form is built only when its command runs. Admin status and
 * licence type, read while the menu is defined, decide which administration and update commands
 * appear. The remaining methods carry out commands: opening a server login page in the browser,
 * running the classificator update task, showing the user and updater dialogs, and acting on the
 * active window or its focused control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;
using ProgressForm = Fendezo.Klevas.Core.Controls.ProgressForm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Classification.PrekiuBuvimoVietos;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Alranix.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Registration;
using Fendezo.Muitine.Core.Application.Update;
using Fendezo.Muitine.Core.Application.Updater;
using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Core.Security;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Muitine.Basic.Module
{
	public class BasicModuleFactory: ModelCommandsFactory
	{
		/// <summary>
		/// The modules controller goes straight to the base factory; this class keeps no state of
		/// its own.
		/// </summary>
		public BasicModuleFactory(MuitineModulesController modules):base(modules)
		{}

		/// <summary>
		/// Bar keys used as the first argument of AddCommand. A dotted key addresses a sub-bar:
		/// "Info.VartotojoDB" is the bar that AddBar(InfoBar, "VartotojoDB") creates, and
		/// "Info.Klasifikatoriai" likewise.
		/// </summary>
		public const string InfoBar = "Info", DokumentasBar = "Dokumentas", DokumentuBar = "Dokumentas.DokumentuPavyzdziai", RedakBar = "Redak", ParametraiBar = "Parametrai", InfoKlasifikatoriaiBar="Info.Klasifikatoriai",InfoVartotojaiBar="Info.VartotojoDB";

		public override void DefineMenuBars(MenuDescriptorCore menu)
		{
			// Base bars are defined first, so the QuickAccess separator is added after them.
			base.DefineMenuBars(menu);
			menu.AddSeparator("QuickAccess","","");
		}

		/// <summary>
		/// Full keys let other code find these commands by bar and command name without repeating
		/// the string pair.
		/// </summary>
		public static string DokumentasUzdarytiDokumenta => ModelCommandsFactoryCore.GetFullKey(DokumentasBar, "UzdarytiDokumenta");

		public static string DokumentasBaigtiDarba => ModelCommandsFactoryCore.GetFullKey(DokumentasBar, "BaigtiDarba");

		public override void DefineMenuCommands(MenuDescriptorCore menu)
		{
			base.DefineMenuCommands(menu);

			// Ctrl+W runs CloseActiveDocument. The command passes no icon, and the false flag is
			// given explicitly so that the shortcut argument can follow.
			menu.AddCommand(DokumentasBar,DokumentasUzdarytiDokumenta,Lang.GetString("UzdarytiDokumenta"),() => CloseActiveDocument(),  null, false, null, UiKeys.W | UiKeys.Control);
			// Ends work by closing the main form, which goes through the program's own close path.
			menu.AddCommand(DokumentasBar,DokumentasBaigtiDarba,Lang.GetString("BaigtiDarba"),() => UiSystem.MainForm.UiClose(),  BitmapResources.exit);

			menu.AddCommand(ParametraiBar, "PagrindiniaiParametrai", Lang.GetString("PagrindiniaiParametrai"), () => ShowMdiForm(()=>new ParametersFormUiModelListWithPreviewForm()), BitmapResources.options);

			// LAN and GLOBAL_LAN administrators get only the server administration page. Other
			// administrators get the local user dialog and, when allowed, the update check.
			// Non-administrators get the update check only with an INDIVIDUAL licence and
			// otherwise get nothing extra.
			if (MuitineApplication.Environment.UserManager.IsAdministrator)
			{
				if (Utilities.InList(MuitineApplication.Environment.LicenceManager.LicenceType, LicenceTypes.LAN, LicenceTypes.GLOBAL_LAN))
				{
					menu.AddSeparator(ParametraiBar, "", "");
					menu.AddCommand(ParametraiBar, "ServerioAdministravimas", Lang.GetString("ServerioAdministravimas") + "...", () => this.ServerAdministration(), BitmapResources.users);
				}
				else
				{
					// CanRunUpdates runs once while the menu is built, so the update command
					// reflects the licence state at that moment. For a DEMO licence it also
					// triggers a licence check.
					if (CanRunUpdates())
					{
						menu.AddSeparator(ParametraiBar, "", "");
						menu.AddCommand(ParametraiBar, "AtnaujinimuTikrinimas", Lang.GetString("AtnaujinimuTikrinimas"), () => CheckUpdates(), BitmapResources.muitpak1);
					}
					menu.AddSeparator(ParametraiBar, "", "");
					menu.AddCommand(ParametraiBar, "Vartotojai", Lang.GetString("Vartotojai") + "...", () => this.UserAdministration(), BitmapResources.users);
				}
			}
			else if (!MuitineApplication.Environment.UserManager.IsAdministrator && MuitineApplication.Environment.LicenceManager.LicenceType == LicenceTypes.INDIVIDUAL)
			{
				if (CanRunUpdates())
				{
					menu.AddSeparator(ParametraiBar, "", "");
					menu.AddCommand(ParametraiBar, "AtnaujinimuTikrinimas", Lang.GetString("AtnaujinimuTikrinimas"), () => CheckUpdates(), BitmapResources.muitpak1);
				}
			}

          menu.AddCommand(InfoBar, "KlasifikatoriuAtnaujinimas", Lang.GetString("KlasifikatoriuAtnaujinimas"), () => ClassificatorsUpdate(), BitmapResources.internet1);
          menu.AddSeparator(InfoBar, "", "");

			menu.AddCommand(InfoBar, "ValiutuKursai", Lang.GetString("ValiutuKursai"), () => ShowMdiForm(()=>new ValiutuKursaiListUiModelForm()));
			// AddBar creates the VartotojoDB sub-bar; the commands that follow target it through
			// InfoVartotojaiBar.
			menu.AddBar(InfoBar, "VartotojoDB", Lang.GetString("VartotojoDB"),BitmapResources.table);
				// The second lambda builds an edit descriptor from the list form's args, giving
				// each list its own edit view for the record type named in the generic argument.
				menu.AddCommand(InfoVartotojaiBar, "Organizacijos", Lang.GetString("Organizacijos"), () => ShowMdiForm(()=>new OrgaListUiModelForm<orgalie>(args => new OrgalieEditUiModelDescriptor(args))));
				menu.AddCommand(InfoVartotojaiBar, "OrganizacijosUzs", Lang.GetString("OrganizacijosUzs"), () => ShowMdiForm(()=>new OrgaListUiModelForm<orgauzs>(args => new OrgauzsEditUiModelDescriptor(args))));
				menu.AddCommand(InfoVartotojaiBar, "Deklarantai", Lang.GetString("Deklarantai"), () => ShowMdiForm(()=>new OrgaListUiModelForm<orgadek>(args => new OrgadekEditUiModelDescriptor(args))));
				menu.AddCommand(InfoVartotojaiBar, "Prekes", Lang.GetString("Prekes"), () => ShowMdiForm(()=>new PrekListUiModelForm<orgaprk>(args => new OrgaprekEditUiModelDescriptor(args))));
                menu.AddCommand(InfoVartotojaiBar, "IgaliotoPrekes", Lang.GetString("IgaliotoPrekes"), () => ShowMdiForm(()=>new Prek4ListUiModelForm<orgaprk4>(args => new Orgaprek4EditUiModelDescriptor(args))));
                menu.AddCommand(InfoVartotojaiBar, "PrekiuBuvimoVietos", Lang.GetString("PrekiuBuvimoVietos"), () => ShowMdiForm(()=>new BuvimoVietosListUiModelForm<prbuvvt>(args => new PrbuvvtEditUiModelDescriptor(args))));
                menu.AddCommand(InfoVartotojaiBar, "DokumentuNumeriai", Lang.GetString("DokumentuNumeriai"), () => ShowMdiForm(()=>new DokumentuNumeriaiListUiModelForm<Fendezo.Muitine.Basic.Classification.Dokumentai.doknumer>(args => new DokumentuNumeriaiUiModelDescriptor(args))));
				// The warehouse lists are added only if the warehouse module is active when the
				// menu is defined; a later activation does not add them.
				if (MuitineApplication.Environment.WarehouseModule.IsActive)
				{
					menu.AddCommand(InfoVartotojaiBar, "SandeliuotiDraudziamosPrekes", Lang.GetString("SandeliuotiDraudziamosPrekes"), () => ShowMdiForm(()=>new WarehouseForbidenItemsListUiModelForm()));
					menu.AddCommand(InfoVartotojaiBar, "PrekiuSandeliavimoTerminai", Lang.GetString("PrekiuSandeliavimoTerminai"), () => ShowMdiForm(()=>new WarehouseStoragePeriodItemsListUiModelForm()));
				}
			// The Klasifikatoriai sub-bar is created here so that the commands added to
			// InfoKlasifikatoriaiBar further down have a bar to go to.
			menu.AddBar(InfoBar, "Klasifikatoriai", Lang.GetString("Klasifikatoriai"), BitmapResources.book);
			menu.AddSeparator(InfoBar, "", "");
				// Passed with no action, unlike the other commands here.
				menu.AddCommand(InfoBar, "Pranesimai", Lang.GetString("Pranesimai"));
				menu.AddSeparator(InfoBar, "", "");
			// These instruction entries pass null as the action and are only given a text icon.
			menu.AddCommand(InfoBar, "BDPildymoInstrukcija", Lang.GetString("BDPildymoInstrukcija"), null, BitmapResources.text);
			menu.AddCommand(InfoBar, "BDTaikymas", Lang.GetString("BDTaikymas"), null, BitmapResources.text);
			menu.AddCommand(InfoBar, "VDPildymoInstrukcija", Lang.GetString("VDPildymoInstrukcija"), null, BitmapResources.text);
				menu.AddSeparator(InfoBar, "", "");
				menu.AddCommand(InfoBar, "BDKPildymoInstrukcija", Lang.GetString("BDKPildymoInstrukcija"), null, BitmapResources.text);

			// Every classificator command opens the generic classification list for its record
			// type. Only the three customs office and warehouse lists also pass an edit descriptor
			// factory.
			menu.AddCommand(InfoKlasifikatoriaiBar, "Apskritys", Lang.GetString("Apskritys"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.apskritys.apskrit>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "DeklaracijuTipai", Lang.GetString("DeklaracijuTipai"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.DeklaracijuTipai.dekltip>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "Dokumentai", Lang.GetString("Dokumentai"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.Dokumentai.tranzdok>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "Dokumentai_MD_TARIC", Lang.GetString("Dokumentai_MD_TARIC"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.Dokumentai.dokpavad>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "GarantijuTipai", Lang.GetString("GarantijuTipai"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.GarantijuTipai.mokgaran>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "MatavimoVienetai", Lang.GetString("MatavimoVienetai"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.MatavimoVienetai.matvien>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "Mokesciai", Lang.GetString("Mokesciai"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.Mokesciai.mokesti>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "MokejimoBudai", Lang.GetString("MokejimoBudai"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.MokejimoBudai.mokbudai>()));

			menu.AddCommand(InfoKlasifikatoriaiBar, "MuitinesIstaigosES", Lang.GetString("MuitinesIstaigosES"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.MuitinesIstaigos.postai>(args => new Classification.MuitinesIstaigos.PostaiEditUiModelDescriptor(args))));
			menu.AddCommand(InfoKlasifikatoriaiBar, "MuitinesIstaigosLT", Lang.GetString("MuitinesIstaigosLT"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.MuitinesIstaigos.postaio>(args => new Classification.MuitinesIstaigos.PostaioEditUiModelDescriptor(args))));
			menu.AddCommand(InfoKlasifikatoriaiBar, "MuitinesSandeliai", Lang.GetString("MuitinesSandeliai"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.MuitinesSandeliai.sandel>(args => new Classification.MuitinesSandeliai.SandelEditUiModelDescriptor(args))));

			menu.AddCommand(InfoKlasifikatoriaiBar, "Pakuotes", Lang.GetString("Pakuotes"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.Pakuotes.pakuot>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "Preferencijos", Lang.GetString("Preferencijos"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.Preferencijos.prefere>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "PristatymoSalygos", Lang.GetString("PristatymoSalygos"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.PristatymoSalygos.pristsal>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "Proceduros", Lang.GetString("Proceduros"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.Proceduros.procedu>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "ProceduruPozymiai", Lang.GetString("ProceduruPozymiai"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.ProceduruPozymiai.proced1>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "Sandoriai", Lang.GetString("Sandoriai"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.Sandoriai.sandor>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "Salys", Lang.GetString("Salys"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.Salys.salys>()));

			menu.AddCommand(InfoKlasifikatoriaiBar, "TransportoRusys", Lang.GetString("TransportoRusys"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.TransportoRusys.transpor>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "VertesPatikslintojai", Lang.GetString("VertesPatikslintojai"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.VertesPatikslintojai.mif>()));
			menu.AddCommand(InfoKlasifikatoriaiBar, "VertesNustatymoMetodai", Lang.GetString("VertesNustatymoMetodai"), () => ShowMdiForm(()=>new ClassificationListUiModelForm<Classification.VertesNustatymoMetodai.vertmet>()));
		}

		/// <summary>
		/// Returns false only for a DEMO licence whose check result comes back LIMITED. Any other
		/// licence type skips the check and returns true, so a LAN or INDIVIDUAL licence always
		/// passes.
		/// </summary>
		private bool CanRunUpdates()
		{
		    if (MuitineApplication.Environment.LicenceManager.LicenceType == LicenceTypes.DEMO)
		    {
		        // Check must run before LicenceCheckResult is read, or the result may be stale.
		        MuitineApplication.Environment.LicenceManager.Check();
		        if (MuitineApplication.Environment.LicenceManager.LicenceCheckResult==LicenceCheckResult.LIMITED)
		            return false;
		    }

		    return true;
		}

		/// <summary>
		/// Builds a login-ticket URL from the licence server address and the LAN ticket, then opens
		/// it with the system handler.
		/// </summary>
		public void ServerAdministration()
        {
            try
            {
                // Null-conditional access lets a missing environment, manager or licence info end
                // in the null checks below rather than in a NullReferenceException.
                var licenceManager = MuitineApplication.Environment?.LicenceManager;
                string serverUrl = licenceManager?.LicenceInfo?.ServerUrl;

                // The cast yields null when the licence engine does not hold a LAN ticket, which
                // is the case for non-LAN licences.
                var licence = licenceManager?.LicenceEngine as ILanLicenceTicketHolder;

                if (licence == null)
                    throw new InvalidOperationException("NepavykoSurastiLicencijosInformacijos");


                if (string.IsNullOrWhiteSpace(serverUrl))
                    throw new InvalidOperationException("NepavykoSurastiLicencijosInformacijos");


                Uri serverUri;
                // Relative or malformed addresses fail TryCreate and are reported with the
                // offending value appended.
                if (!Uri.TryCreate(serverUrl, UriKind.Absolute, out serverUri))
                    throw new InvalidOperationException("NenurodytasMuitinesServerioAdresas " + serverUrl);


                // Setting Path replaces the whole server path. A server URL with path /app thus
                // keeps its scheme, host and port, but ends up with path /loginticket and query
                // id=<ticket>.
                UriBuilder builder = new UriBuilder(serverUri);
                builder.Path = "loginticket";
                builder.Query = "id=" + licence.Ticket;

                string createdTicketUrl = builder.ToString();

                UiSystem.OpenAddress(createdTicketUrl);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // Only this error code produces a warning box; a Win32Exception with any other
                // code is caught here and ends silently without reaching the general handler.
                if (ex.ErrorCode == -2147467259)
                    UiWarnBox.Show(ex.Message, "\\?\\!&Ok");
            }
            catch (Exception ex)
            {
                // Every other failure, including the InvalidOperationExceptions thrown above, is
                // shown in the exception box.
                UiExceptionBox.Show(ex);
            }
        }


        private void ClassificatorsUpdate()
        {
			// The runner gets the whole environment and does the update work; this method only
			// wraps it in a progress form.
			var task = new ClassificationUpdatesRunner(MuitineApplication.Environment);

			// The form runs in progress mode, and CloseAfterRun false keeps it open after the task
			// ends so its result stays visible.
			DataTaskEventArgs args = new DataTaskEventArgs(
				Lang.GetString("AtnaujinamiKlasifikatoriai"),
				task,
				true)
			{
				Mode = ProgressForm.ProgressUiModelFormMode.Progress,
				CloseAfterRun = false
			};

			UiSystem.RunDataTaskForm(args);
		}

        /// <summary>
        /// Shows user administration as a modal dialog. The view is initialized with the UI factory
        /// before its control is taken and cast to IUiForm.
        /// </summary>
        private void UserAdministration()
        {
                UiSystem.ShowDialog(() =>
				{
					var view = new UsersUiModelListWithPreviewForm();
					view.Initialize(UiSystem.Instance.Factory);
					return view.GetControl() as IUiForm;
				});
		}

		/// <summary>
		/// Same dialog pattern as UserAdministration, with the view initialized for the updater
		/// using a fresh MuitineUpdateInfo.
		/// </summary>
		private void CheckUpdates()
		{
			UiSystem.ShowDialog(() =>
				{
					var view = new UpdaterUiModelForm();
					view.Initialize(UiSystem.Instance.Factory, new MuitineUpdateInfo());
					return view.GetControl() as IUiForm;
				});
		}

		/// <summary>
		/// Each of these edit helpers forwards to the focused control and does nothing when
		/// GetActiveControl returns null.
		/// </summary>
		private void SelectAll()
        {
			IUiControl ctrl = GetActiveControl();

			if (ctrl != null)
				ctrl.SelectAll();
		}

		private void ClearValue()
        {
			IUiControl ctrl = GetActiveControl();

			if (ctrl != null)
				ctrl.Clear();
		}

		private void Cut()
        {
			IUiControl ctrl = GetActiveControl();

			if (ctrl != null)
				ctrl.Cut();
		}

		private void Copy()
        {
			IUiControl ctrl = GetActiveControl();

			if (ctrl != null)
				ctrl.Copy();
		}

		private void Paste()
        {
			IUiControl ctrl = GetActiveControl();

			if (ctrl != null)
				ctrl.Paste();
		}

		private void Undo()
        {
			IUiControl ctrl = GetActiveControl();

			if (ctrl != null)
				ctrl.Undo();
		}

		/// <summary>
		/// Returns null when the active window is not an IUiForm. It can also return null through
		/// FocusedControl, which is why every caller checks.
		/// </summary>
		private static IUiControl GetActiveControl()
        {
			IUiForm activeMdiChild = UiSystem.Instance.WindowsManager.ActiveWindow as IUiForm;

			if (activeMdiChild == null)
				return null;

			return activeMdiChild.FocusedControl;
		}

		private void PrintDocument()
		{
			// Printing is handed to UiSystem.StartNew, and it stops quietly when there is no main
			// form or no active child form.
			UiSystem.StartNew(() =>
			{
				if (UiSystem.MainForm == null)
					return;

				var activeForm = UiSystem.MainForm.GetActiveChildForm();
				if (activeForm == null)
					return;

				activeForm.Print();
			});
		}
		
		private void CloseActiveDocument()
		{
			// Only an active window that is an IUiForm with a WinForms Form as its native control
			// is closed; in any other case the command does nothing.
			IUiForm activeMdiChild = UiSystem.Instance.WindowsManager.ActiveWindow as IUiForm;

			if (activeMdiChild != null)
			{
				// Ctrl+W is the user's close, as the window's close box is (a document closed with
				// it goes to its archive); UiClose is the program's.
				(activeMdiChild.NativeControl as Form)?.Close();
			}
		}

		/// <summary>
		/// Only delegates to the base; menu adjustments that need the complete menu would go after
		/// this call.
		/// </summary>
		public override void AfterDefineMenu(MenuDescriptorCore menu)
		{
			base.AfterDefineMenu(menu);
		}

		public override List<QueryTemplateCore> GetQueryTemplatesList()
		{
			// Returns the base template list unchanged; module-specific query templates would be
			// added to defs before the return.
			var defs=base.GetQueryTemplatesList();
			return defs;
		}
	}
}
