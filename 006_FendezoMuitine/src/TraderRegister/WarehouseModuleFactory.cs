/*
 * Builds the customs warehouse part of the application menu and runs the commands it offers.
 * DefineMenuBars creates the warehouse bar under "Programos", and DefineMenuCommands fills that
 * bar with archive, report, import, copy, classifier and "Kita" entries, then adds two
 * new-document bars under "Dokumentas.Naujas". The selected warehouse is held in
 * MuitineApplication.Environment.WarehouseModule.CurrentWarehouse. RunChangeWarehouse writes it,
 * and the new-document commands read it to decide whether they are enabled. A new document goes
 * through OpenOrAttachDocument, which either opens it on its own or attaches it to the current
 * package. CanAttachToCurrentPackage refuses a second document of a type the package already
 * holds.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Module;
using Fendezo.Muitine.Core.Reports.QueryReport;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Module;
using Fendezo.Muitine.Warehouse.Print.Circulation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Reports;
using Fendezo.Klevas.Core.Reports.QueryReport;
using Fendezo.Muitine.Core.Reports;
using Fendezo.Muitine.Mdas;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.Ncts.IELB20LT;
using Fendezo.Muitine.Warehouse;
using Fendezo.Muitine.Warehouse.Print;
using Fendezo.Muitine.Core.Application;
using Alranix.Muitine.Core.Application;
using Fendezo.Muitine.Customs;

namespace Fendezo.Muitine.TraderRegister
{
    public class WarehouseModuleFactory : ModelCommandsFactory
    {
        public WarehouseModuleFactory(MuitineModulesController modules)
            : base(modules)
        {
        }

        /// <summary>
        /// A full dotted key. AddNewDocumentCommands uses only its last segment,
        /// "NaujasIvezimoVaztarastis", as the bar name under "Dokumentas.Naujas", but passes the
        /// whole key on as the bar the commands go into.
        /// </summary>
        public const string NEW_STORAGE_DOCUMENT_BAR = "Dokumentas.Naujas.NaujasIvezimoVaztarastis";
        public const string NEW_RELEASE_DOCUMENT_BAR = "Dokumentas.Naujas.NaujasIsvezimoVaztarastis";

        /// <summary>
        /// Key of the warehouse bar, built from the "Programos" parent and "MuitSandTerm". The
        /// three instance keys below are built from it in the same way, so their sub-bars nest
        /// under it.
        /// </summary>
        public static string MuitinesSandelisBar => GetFullKey("Programos", "MuitSandTerm");
        public string MuitinesSandelisKopijaBar => GetFullKey(MuitinesSandelisBar, "RKopija");
        public string MuitinesSandelisKlasifBar => GetFullKey(MuitinesSandelisBar, "Klasifikatoriai");
        public string MuitineSandelisKitaBar => GetFullKey(MuitinesSandelisBar, "Kita");

        public override void DefineMenuBars(MenuDescriptorCore menu)
        {
            base.DefineMenuBars(menu);
            
            // The bar caption comes from the same "MuitSandTerm" language key that is used in the
            // bar's key.
            menu.AddBar("Programos", MuitinesSandelisBar, Lang.GetString("MuitSandTerm"));
        }

        /// <summary>
        /// Shows a warehouse picker that starts at the current warehouse and is placed by the
        /// sender's screen rectangle, or Rectangle.Empty when the sender is not an IUiControl. The
        /// chosen record is read back from eventArgs.DataSource once the dialog closes.
        /// </summary>
        internal void RunChangeWarehouse(object sender)
        {
            DataSourceEventArgs eventArgs = new DataSourceEventArgs(
                MuitineApplication.Environment.WarehouseModule.CurrentWarehouse,
                (sender as IUiControl)?.ScreenRectangle ?? Rectangle.Empty);
            var accepted = UiSystem.ShowDialog(() =>
            {
                WarehousesPickerListUiModelForm form = new WarehousesPickerListUiModelForm();
                form.Initialize(UiSystem.Instance.Factory, eventArgs);
                return form?.GetControl() as IUiForm;
            });

            // On Cancel the current warehouse stays as it is.
            if (accepted == (int)UiDialogResult.Cancel)
                return;

            MsWarehouses record = eventArgs.DataSource as MsWarehouses;
            if (record == null) return;
            // An inactive warehouse only triggers an information box. It is still made current,
            // and the new-document commands then stay disabled because their enable checks test
            // IsActive.
            if (!record.IsActive)
                UiWarnBox.Show(Lang.GetString("WarehouseNotActivated", record.WarehouseCode), "\\?\\!&Ok",
                    Lang.GetString("Attention"), UiMessageBoxIcon.Information, false);

            MuitineApplication.Environment.WarehouseModule.CurrentWarehouse = record;
        }

        /// <summary>
        /// Read from the environment on every access, so the enable predicates in
        /// AddNewDocumentCommands always see the latest selection.
        /// </summary>
        MsWarehouses CurrentWarehouse => MuitineApplication.Environment.WarehouseModule.CurrentWarehouse;

        /// <summary>
        /// Entries appear in the order they are added, and separators split them into groups. The
        /// archive entries open ArchiveLauncher MDI forms in ArchiveMode.All, and the report
        /// entries call the private helpers below. The copy, classifier and "Kita" sub-bars come
        /// next, then the "Parametrai" entries, and finally the new-document bars.
        /// </summary>
        public override void DefineMenuCommands(MenuDescriptorCore menu)
        {
            base.DefineMenuCommands(menu);

            menu.AddCommand(MuitinesSandelisBar, "IvezimoVazt", Lang.GetString("IvezimoVazt"),
                () => ArchiveLauncher.ShowMdiForm(ArchiveKind.StorageHead, ArchiveMode.All));
            menu.AddCommand(MuitinesSandelisBar, "IsvezimoVazt", Lang.GetString("IsvezimoVazt"),
                () => ArchiveLauncher.ShowMdiForm(ArchiveKind.ReleaseHead, ArchiveMode.All));
            menu.AddCommand(MuitinesSandelisBar, "PrekiuPirkimai", Lang.GetString("PrekiuPirkimai"), null);
            menu.AddSeparator(MuitinesSandelisBar, "", "");
            menu.AddCommand(MuitinesSandelisBar, "VaztTikrin", Lang.GetString("VaztTikrin"), null);
            menu.AddSeparator(MuitinesSandelisBar, "", "");
            menu.AddCommand(MuitinesSandelisBar, "ApskLapai", Lang.GetString("ApskLapai"),
                () => ArchiveLauncher.ShowMdiForm(ArchiveKind.StorageDetail, ArchiveMode.All));
            menu.AddCommand(MuitinesSandelisBar, "IsvPrekes", Lang.GetString("IsvPrekes"),
                () => ArchiveLauncher.ShowMdiForm(ArchiveKind.ReleaseDetail, ArchiveMode.All));
            menu.AddCommand(MuitinesSandelisBar, "PrekIsvDok", Lang.GetString("PrekiuIvezimoDokumentai"),
                () => ArchiveLauncher.ShowMdiForm(ArchiveKind.StorageDocuments, ArchiveMode.All));
            menu.AddCommand(MuitinesSandelisBar, "PrekesSav", Lang.GetString("PrekesSav"), null);
            menu.AddSeparator(MuitinesSandelisBar, "", "");
           
            menu.AddCommand(MuitinesSandelisBar, "PrekiuApyvarta", Lang.GetString("PrekiuApyvarta"),
                () => TurnoverReportTemplate());
            menu.AddCommand(MuitinesSandelisBar, "ApyvartAtask", Lang.GetString("ApyvartAtask"),
                () => RunCirculationReport());
            menu.AddCommand(MuitinesSandelisBar, "ReportOfWarehouseDetails", Lang.GetString("ReportOfWarehouseDetails"),
                () => ShowWarehouseDetailsReport());
            menu.AddSeparator(MuitinesSandelisBar, "", "");
            menu.AddCommand(MuitinesSandelisBar, "EinDokLapai", Lang.GetString("EinDokLapai"), null);
            menu.AddSeparator(MuitinesSandelisBar, "", "");

            // Placed here so the copy sub-bar sits after the report group's trailing separator and
            // before VaztArchyv.
            DefineKopijaCommand(menu);

            menu.AddCommand(MuitinesSandelisBar, "VaztArchyv", Lang.GetString("VaztArchyv"), null);
            menu.AddCommand(MuitinesSandelisBar, "OldWarehouseDataImport", Lang.GetString("OldWarehouseDataImport"),
                () => ShowOldWarehouseDataImport());
            menu.AddSeparator(MuitinesSandelisBar, "", "");
            menu.AddBar(MuitinesSandelisBar, MuitinesSandelisKlasifBar, Lang.GetString("Klasifikatoriai"));

            // Goes into the classifier sub-bar created just above, not into the warehouse bar
            // itself.
            menu.AddCommand(MuitinesSandelisKlasifBar, "AtaskPadal", Lang.GetString("AtaskPadal"), null);

            menu.AddSeparator(MuitinesSandelisBar, "", "");
            
            menu.AddBar(MuitinesSandelisBar, MuitineSandelisKitaBar, Lang.GetString("Kita"));
            menu.AddCommand(MuitineSandelisKitaBar, "MaksPersk", Lang.GetString("MaksPersk"), null);
            menu.AddCommand(MuitineSandelisKitaBar, "PrKoduKeitimas", Lang.GetString("PrKoduKeitimas"), null);
            menu.AddCommand(MuitineSandelisKitaBar, "DuomImportas", Lang.GetString("DuomImportas"), null);


            menu.AddCommand(MuitinesSandelisBar, "Parametrai", Lang.GetString("Parametrai"), null);
            menu.AddCommand(MuitinesSandelisBar, "Pagalba", Lang.GetString("Pagalba"), null);

            // These calls target the bar keyed simply "Parametrai", not a key built with
            // GetFullKey. They add a separator and then the SandelioParam entry there.
            menu.AddSeparator("Parametrai", "", "");
            menu.AddCommand("Parametrai", "SandelioParam", Lang.GetString("SandelioParam"),
                 null);

            DefineNewDocumentCommands(menu);
        }

        /// <summary>
        /// Initializes the import form with the UI factory first and then shows its control as a
        /// modal dialog. ShowWarehouseDetailsReport follows the same pattern.
        /// </summary>
        void ShowOldWarehouseDataImport()
        {
            var formLayout = new WarehouseDataImportUiModelForm();
            formLayout.Initialize(UiSystem.Instance.Factory);
            UiSystem.ShowDialog(() => (IUiForm) formLayout.GetControl());
        }

        void ShowWarehouseDetailsReport()
        {
            var formLayout = new CirculationWarehouseDetailsReportUiModelForm();
            formLayout.Initialize(UiSystem.Instance.Factory);
            UiSystem.ShowDialog(() => (IUiForm) formLayout.GetControl());
        }

        /// <summary>
        /// Hands the access type on to the core module's factory, after casting it to
        /// CoreModuleFactory.
        /// </summary>
        void DataAdministration(ParameterAccessType accessType)
        {
            CoreModuleFactory factory = MuitineApplication.Environment.CoreModule.Factory as CoreModuleFactory;

            factory.DataAdministration(accessType);
        }

        /// <summary>
        /// Adds the "RKopija" sub-bar under the warehouse bar, with DuomSaug and DuomAtstatymas
        /// split by a separator. Because it is called from DefineMenuCommands, its position in the
        /// menu depends on where that call sits.
        /// </summary>
        public void DefineKopijaCommand(MenuDescriptorCore menu)
        {
            menu.AddBar(MuitinesSandelisBar, MuitinesSandelisKopijaBar, Lang.GetString("RKopija"));

            menu.AddCommand(MuitinesSandelisKopijaBar, "DuomSaug", Lang.GetString("DuomSaug"), null);
            menu.AddSeparator(MuitinesSandelisKopijaBar, "", "");
            menu.AddCommand(MuitinesSandelisKopijaBar, "DuomAtstatymas",
                Lang.GetString("DuomAtstatymas"), null);
        }

        /// <summary>
        /// Creates a new IELB20LT message batch, marks it as new, fills it from the given release
        /// head, and shows it in an LB20 form as a modal dialog.
        /// </summary>
        public void MakeLb20ByWarehouseRelease(MsReleaseHead record)
        {
            var batch = new NewMdas(typeof(Ncts.IELB20LT.IELB20LT));

            batch.IsNew = true;
            batch.FillLb20ByWarehouseRelease(record);

            var form = new LB20UiModelForm(batch);
            form.Initialize(UiSystem.Instance.Factory);
            var uiForm = (IUiForm) form.GetControl();

            uiForm.UiShowDialog();
        }

        void DefineNewDocumentCommands(MenuDescriptorCore menu)
        {
            // Null-conditional access yields null when the environment or customs module is
            // absent, and that null is then passed into AddNewDocumentCommands.
            var customsFactory = MuitineApplication.Environment?.CustomsModule?.Factory as CustomsModuleFactory;

            // Both bars go under "Dokumentas.Naujas" with an empty bdkType and differ only in key,
            // caption and document type.
            AddNewDocumentCommands(customsFactory,
                menu,
                "Dokumentas.Naujas",
                NEW_STORAGE_DOCUMENT_BAR,
                Lang.GetString("NewStorageConsignment"),
                MuitineDocumentType.StorageDocument,
                "",
                ArchiveKind.StorageHead
            );

            AddNewDocumentCommands(customsFactory,
                menu,
                "Dokumentas.Naujas",
                NEW_RELEASE_DOCUMENT_BAR,
                Lang.GetString("NewReleaseConsignment"),
                MuitineDocumentType.ReleaseDocument,
                "",
                ArchiveKind.ReleaseHead
            );

        }

        /// <summary>
        /// Creates the bar named after the last dot segment of newBar. For
        /// "Dokumentas.Naujas.NaujasIsvezimoVaztarastis" that is "NaujasIsvezimoVaztarastis". It
        /// then adds two commands, each with a standalone action and a package action.
        /// </summary>
        public void AddNewDocumentCommands(CustomsModuleFactory customsFactory,
                                           MenuDescriptorCore menu,
                                           string parentBar,
                                           string newBar,
                                           string caption,
                                           MuitineDocumentType documentType,
                                           string bdkType,
                                           ArchiveKind archiveKind)
        {
            string lastBarName = newBar.Split('.').LastOrDefault();
            menu.AddBar(parentBar, lastBarName, caption);

            // Empty new document. It is enabled only while a current warehouse exists and is
            // active, and it is disabled when there is no current warehouse.
            AddCommand(customsFactory, menu, "Tuscias", "Tuscias", newBar,
                () => OpenOrAttachDocument(documentType, bdkType, DocumentEngineMode.New),
                () => OpenOrAttachDocument(documentType, bdkType, DocumentEngineMode.New, true),
                () => CurrentWarehouse?.IsActive ?? false);

            // Clone of the active document. It also requires the customs factory to support
            // cloning this document type.
            AddCommand(customsFactory, menu, "PagalEinamaji", "PagalEinamaji", newBar,
                () => OpenOrAttachDocument(documentType, bdkType, DocumentEngineMode.CloneRecord),
                () => OpenOrAttachDocument(documentType, bdkType, DocumentEngineMode.CloneRecord, true),
                () => customsFactory.IsCloneSupported(documentType) && (CurrentWarehouse?.IsActive ?? false));
        }

        /// <summary>
        /// Any mode other than CloneRecord ends up as Mode New with no location set. CloneRecord
        /// switches the args to a Local location with Mode CloneRecord.
        /// </summary>
        void OpenOrAttachDocument(MuitineDocumentType documentType, string bdkType, DocumentEngineMode mode,
                                  bool isPackageMode = false)
        {
            MuitineDocumentEditArgs arg = new MuitineDocumentEditArgs()
            {
                DocumentKind = documentType,
                BdkType = bdkType,
                Mode = DocumentEngineMode.New
            };
            
            if (mode == DocumentEngineMode.CloneRecord)
                arg = new MuitineDocumentEditArgs()
                {
                    DocumentKind = documentType,
                    BdkType = bdkType,
                    DocumentLocation = MuitineDocumentLocation.Local,
                    Mode = DocumentEngineMode.CloneRecord
                };

            // The args are adjusted from the active document before branching, so the standalone
            // path and the package path receive the same prepared args.
            PrepareEditArgsByActiveDocument(arg);
            // In package mode the document is attached to the current package. Otherwise it is
            // opened as a standalone document.
            if (isPackageMode)
                AttachToCurrentPackage(arg);
            else
                MuitineDocumentCollectionUiModelForm.OpenOrActivate(arg);
        }

        /// <summary>
        /// Attaching needs a dispatcher and no document already in it whose ManagerItem type
        /// matches. A package that already holds a StorageDocument refuses a second one, while
        /// items with a null ManagerItem never block.
        /// </summary>
        protected override bool CanAttachToCurrentPackage(PackageManagerUiDispatcher dispatcher, MuitineDocumentType documentType)
        {
            return dispatcher != null && !dispatcher.Documents.Any(it => it.ManagerItem?.Type == documentType);
        }

        /// <summary>
        /// Wraps both actions in new lambdas and registers them through the customs factory's
        /// package-aware command. isEnabledGetter is optional and defaults to null.
        /// </summary>
        void AddCommand(CustomsModuleFactory customsFactory, MenuDescriptorCore menu, string key, string caption, string newBar,
                        Action defaultAction, Action packagesAction, Func<bool> isEnabledGetter = null)
        {
            customsFactory.AddDocumentWithPackagesCommand(menu, newBar, key, caption,
                () => defaultAction(), () => packagesAction(), null, false, isEnabledGetter);
        }

        /// <summary>
        /// Shows a modal list of release references for a storage detail. If the user picks a row,
        /// the release document with that row's HeadId is opened from the Warehouse location in
        /// Search mode. Closing the list without a pick does nothing more.
        /// </summary>
        public void ShowReleaseConsignmentByStorageDetailIdForm(DataSourceEventArgs eventArgs)
        {
            MsStorageDetailReferencesToReleaseUiModelForm form = new MsStorageDetailReferencesToReleaseUiModelForm();
            form.Initialize(UiSystem.Instance.Factory, eventArgs);
            IUiForm uiForm = form.GetControl() as IUiForm;
            uiForm.UiShowDialog();
            if (form.PickedRecord != null)
            {
                MuitineDocumentEditArgs arg = new MuitineDocumentEditArgs()
                {
                    DocumentKind = MuitineDocumentType.ReleaseDocument,
                    DocumentLocation = MuitineDocumentLocation.Warehouse,
                    Identity = form.PickedRecord.HeadId,
                    Mode = DocumentEngineMode.Search
                };

                MuitineDocumentCollectionUiModelForm.OpenOrActivate(arg);
            }
        }

        /// <summary>
        /// Takes the base template list, appends the warehouse StorageDetailQuery to that same list
        /// and returns it.
        /// </summary>
        public override List<QueryTemplateCore> GetQueryTemplatesList()
        {
            List<QueryTemplateCore> rc = base.GetQueryTemplatesList();

            rc.Add(new Warehouse.Print.StorageDetailQuery());
            return rc;
        }
        /// <summary>
        /// Loads a stored query report through the report system manager by its fixed identifier.
        /// The run form is shown as a 500 by 600 dialog.
        /// </summary>
        void TurnoverReportTemplate()
        {
            MuitineReportSystemManager manager = MuitineApplication.Environment.ReportSystemManager as MuitineReportSystemManager;
            QueryReportEngine reportEngine = manager.LoadReport("7430a766b4c44b26af6bd813712aaacc");
            QueryReportRunUiModelForm uiForm = new QueryReportRunUiModelForm();
            uiForm.Initialize(UiSystem.Instance.Factory, reportEngine);
            IUiForm uiControl = uiForm.GetControl() as IUiForm;

            uiControl.UiFormStyle = UiFormStyle.DialogForm;
            uiControl.Size = new Size(500, 600);
            uiControl.UiShowDialog();
        }

        void RunCirculationReport()
        {
            // Passes a factory lambda to the base ShowMdiForm, which creates the circulation
            // report list form from it.
            ShowMdiForm(() => new CirculationReportsListUiModelForm());
        }

        /// <summary>
        /// Report properties are built for the given warehouse, and MakeNew is called on them
        /// before the form is initialized. All of this happens inside the dialog lambda, so each
        /// call gets a fresh form.
        /// </summary>
        internal void RunGuaranteeInfo(MsWarehouses warehouse)
        {
            UiSystem.ShowDialog(() =>
            {
                GuaranteeReportUiModelForm form = new GuaranteeReportUiModelForm();
                GuaranteeReportProperties rc = new GuaranteeReportProperties(warehouse);
                rc.MakeNew();
                form.Initialize(UiSystem.Instance.Factory, rc);

                return form.GetControl() as IUiForm;
            });
        }
    }
}
