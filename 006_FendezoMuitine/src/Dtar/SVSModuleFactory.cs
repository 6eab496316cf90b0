/*
 * Adds an SVS menu bar and related commands to the customs application. Send and update commands
 * act on the active document and are enabled only while that document is a BDDocument.
 * DefineNewDocumentCommands registers "new document" entries through the customs module factory,
 * choosing which ones by whether the warehouse and CLE modules are active, and each entry opens a
 * new edit form or attaches to the current package. PickSvsHeaders and PickSvsDetails show pick
 * dialogs and write the chosen rows back into the event args, or set Cancel. CurrentWarehouse is
 * read from the environment on every access.
 */
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Module;
using Fendezo.Muitine.SVS;
using Fendezo.Muitine.SVS.Data;
using Fendezo.Muitine.Warehouse;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Menu;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace Fendezo.Muitine.Dtar
{
    public class SVSModuleFactory : ModelCommandsFactory
    {
        /// <summary>
        /// Serves both as the bar key and as the language key for the bar caption.
        /// </summary>
        public const string SvsBar = "SVS";

        public const string NEW_STORAGE_DOCUMENT_BAR = "Dokumentas.Naujas.NaujasIvezimoVaztarastis";
        public const string NEW_RELEASE_DOCUMENT_BAR = "Dokumentas.Naujas.NaujasIsvezimoVaztarastis";
        public const string NEW_BD_DOCUMENT_BAR = "Dokumentas.Naujas.NaujasBendrasisDokumentas";
        public const string NewBarNaujasCleDokumentasBar = "Dokumentas.Naujas.NewCleDocument";


        /// <summary>
        /// Evaluated on each access, so the enable checks see the warehouse that is current at that
        /// moment.
        /// </summary>
        private MsWarehouses CurrentWarehouse => MuitineApplication.Environment.WarehouseModule.CurrentWarehouse;

        public SVSModuleFactory(ModulesControllerCore modules) : base(modules) { }

        public override void DefineMenuBars(MenuDescriptorCore menu)
        {
            base.DefineMenuBars(menu);

            // Added after the base bars, with an empty parent key.
            menu.AddBar(string.Empty, SvsBar, Lang.GetString(SvsBar));
        }

        public override void DefineMenuCommands(MenuDescriptorCore menu)
        {
            base.DefineMenuCommands(menu);
            // Both SVS commands use IsBDdocumentActive as their enable check.
            menu.AddCommand(SvsBar, "SiustiSVS", Lang.GetString("SiustiSVS"), () => SendCurrentToSvs(), isEnabled: IsBDdocumentActive);
            menu.AddSeparator(SvsBar);
            menu.AddCommand(SvsBar, "AtnaujintiSVS", Lang.GetString("AtnaujintiSVS"), () => UpdateCurrentFromSvs(), isEnabled: IsBDdocumentActive);

            DefineNewDocumentCommands(menu);
        }

        /// <summary>
        /// An async void method: every exception is caught and shown here, since no caller can
        /// observe it.
        /// </summary>
        private async void SendCurrentToSvs()
        {
            try
            {
                var bd = GetActiveMuitineDocument() as BDDocument;
                if (bd == null)
                    throw new SvsOperationException(Lang.GetString("MustBeBdToSendToSvs"));

                // The checks run in order: the document must be a BDDocument, not already made by
                // SVS software, and tied to an SVS warehouse; the first failure stops the export
                // with its message.
                if (bd.IsMadeSVSSoftware)
                    throw new SvsOperationException(Lang.GetString("BdAlreadySentToToSvs"));

                // Comparing with true treats a missing warehouse the same as a non-SVS one.
                if (bd?.Warehouse?.IsSVSWarehouse != true)
                    throw new SvsOperationException(Lang.GetString("BdWarehouseNotSpecified"));

                // The declaration is archived before the export runner is built.
                bd.ToArchive();

                // Resolved from the application services; the as cast gives null if the service is
                // missing or of another type.
                var factory = FendezoApplication.Services.GetService(typeof(ISvsClientFactory)) as ISvsClientFactory;
                var runner = new SvsOperationsRunner(factory)
                {
                    Operation = SvsOperation.Export,
                    Document = bd,
                    SvsDocumentKind = bd.SvsDocumentKind,
                };

                var args = new DataTaskEventArgs(LangSys.GetString("CBO_EKSPORTAS"), runner, true);
                UiSystem.RunDataTaskForm(args, true);

                await Task.CompletedTask;

                // Runs after RunDataTaskForm returns and refreshes the active document.
                UpdateActiveDocument(true);
            }
            catch (Exception e)
            {
                UiSystem.ShowException(e);
            }
        }

        /// <summary>
        /// The active declaration takes the SVS documents and lines picked again, from the service of
        /// its warehouse (box 49) or else of the current one.
        /// </summary>
        private void UpdateCurrentFromSvs()
        {
            try
            {
                var bd = GetActiveMuitineDocument() as BDDocument;
                // When the active document is not a BDDocument, bd is null and both calls are
                // skipped.
                bd?.TakeFromSvs(bd.Warehouse ?? CurrentWarehouse);
                bd?.ReloadForm();
            }
            catch (Exception e)
            {
                UiSystem.ShowException(e);
            }
        }

        private bool IsBDdocumentActive()
        {
            var document = GetActiveMuitineDocument();
            // The is test is already false for null, so this returns true only for a BDDocument.
            if (document != null && document is BDDocument)
                return true;
            return false;
        }

        private void DefineNewDocumentCommands(MenuDescriptorCore menu)
        {
            // The null-conditional chain makes customsFactory null if the environment, module or
            // factory is missing, or if the factory is of another type.
            var customsFactory = MuitineApplication.Environment?.CustomsModule?.Factory as CustomsModuleFactory;

            // The storage and release entries exist only while the warehouse module is active, and
            // the CLE entry only while the CLE module is active.
            if (MuitineApplication.Environment.WarehouseModule.IsActive)
            {
                // Ivežimo dokumentas
                AddNewDocumentCommands(
                    customsFactory,
                    menu,
                    "Dokumentas.Naujas",
                    NEW_STORAGE_DOCUMENT_BAR, // newBar
                    "PagalSVS", // caption
                    MuitineDocumentType.StorageControlBD, // documentType
                    "", // svsType
                    ArchiveKind.StorageHead,
                    "PagalSVS");

                // Išvežimo dokumentas
                AddNewDocumentCommands(
                    customsFactory,
                    menu,
                    "Dokumentas.Naujas",
                    NEW_RELEASE_DOCUMENT_BAR, // newBar
                    "PagalSVS", // caption
                    MuitineDocumentType.ReleaseControlBD, // documentType
                    "", // svsType
                    ArchiveKind.ReleaseHead,
                    "PagalSVS");
            }

            if (MuitineApplication.Environment.CleModule.IsActive)
            {
                AddNewDocumentCommands(
                    customsFactory,
                    menu,
                    "Dokumentas.Naujas",
                    NewBarNaujasCleDokumentasBar,
                    "PagalSVS",
                    MuitineDocumentType.ConsolidatedLoadBD,
                    "",
                    ArchiveKind.Cle,
                    "PagalSVS");
            }

            // These two BD entries are always added. They share NEW_BD_DOCUMENT_BAR and differ in
            // caption, key and svsType ("Storage" or "Release").
            AddNewDocumentCommands(
                customsFactory,
                menu,
                "Dokumentas.Naujas",
                NEW_BD_DOCUMENT_BAR,
                "PagalSVSIv",
                MuitineDocumentType.BD,
                "Storage",
                ArchiveKind.Bd,
                "PagalSVSIve");

            AddNewDocumentCommands(
                customsFactory,
                menu,
                "Dokumentas.Naujas",
                NEW_BD_DOCUMENT_BAR,
                "PagalSVSIsv",
                MuitineDocumentType.BD,
                "Release",
                ArchiveKind.Bd,
                "PagalSVSIsv");
        }

        /// <summary>
        /// The default action opens a new document in Insert mode, and the packages action uses
        /// Update mode with package mode on. Both are enabled only when a current warehouse exists
        /// and is active, since a null warehouse compares unequal to true.
        /// </summary>
        public void AddNewDocumentCommands(CustomsModuleFactory customsFactory, MenuDescriptorCore menu, string parentBar, string newBar, string caption, MuitineDocumentType documentType, string svsType, ArchiveKind archiveKind, string key = "PagalSVS")
        {
            AddCommand(
                customsFactory,
                menu,
                key,
                caption,
                newBar,
                () => OpenOrAttachDocument(documentType, svsType, DocumentEngineMode.Insert),
                () => OpenOrAttachDocument(documentType, svsType, DocumentEngineMode.Update, true),
                isEnabledGetter: () => CurrentWarehouse?.IsActive == true);
        }

        /// <summary>
        /// Insert gives an Undelivered, Insert-mode args; Update rebuilds it as Outbox with Update
        /// mode. The active document then adjusts the args, and only package mode together with
        /// Update attaches to the package; every other case opens or activates the collection form.
        /// </summary>
        private void OpenOrAttachDocument(MuitineDocumentType documentType, string svsType, DocumentEngineMode mode, bool isPackageMode = false)
        {
            var args = new MuitineDocumentEditArgs
            {
                DocumentKind = documentType,
                SvsType = svsType,
                DocumentLocation = MuitineDocumentLocation.Undelivered,
                Mode = DocumentEngineMode.Insert
            };

            if (mode == DocumentEngineMode.Update)
                args = new MuitineDocumentEditArgs
                {
                    DocumentKind = documentType,
                    SvsType = svsType,
                    DocumentLocation = MuitineDocumentLocation.Outbox,
                    Mode = DocumentEngineMode.Update
                };

            PrepareEditArgsByActiveDocument(args);

            if (isPackageMode && mode == DocumentEngineMode.Update)
                AttachToCurrentPackage(args);
            else
                MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
        }

        protected override bool CanAttachToCurrentPackage(PackageManagerUiDispatcher dispatcher, MuitineDocumentType documentType)
        {
            // Allows attaching only when a dispatcher exists and none of its documents has a
            // manager item of the same type, so a package that already holds a BD refuses a second
            // BD.
            return dispatcher != null && !dispatcher.Documents.Any(it => it.ManagerItem?.Type == documentType);
        }


        private void AddCommand(CustomsModuleFactory customsFactory, MenuDescriptorCore menu, string key, string caption, string newBar, Action defaultAction, Action packagesAction, Func<bool> isEnabledGetter = null)
        {
            // Passes null and false for two arguments of AddDocumentWithPackagesCommand, with the
            // actions wrapped in new lambdas.
            customsFactory.AddDocumentWithPackagesCommand(menu, newBar, key, caption, () => defaultAction(), () => packagesAction(), null, false, isEnabledGetter);
        }


        #region SVS magic code

        /// <summary>
        /// A dialog result of 1 replaces SvsHead with the Source of each picked row. If
        /// PickedHeaders is null, SvsHead becomes null. Any other result sets Cancel, and an
        /// exception is shown while Cancel keeps its earlier value.
        /// </summary>
        internal void PickSvsHeaders(SvsHeadersDataEventArgs svsHeaderArgs)
        {
            try
            {
                var dataView = new SvsDataView(svsHeaderArgs.SvsHead);

                var result = UiSystem.ShowDialog(() =>
                {
                    var document = new SVSHeadListUiModelForm(dataView);

                    document.Initialize(UiSystem.Instance.Factory);

                    var form = document.GetControl() as IUiForm;
                    // The header list opens at least 800 by 500; the detail list uses 1000 by 500.
                    form.MinimumSize = new Size(800, 500);
                    return form;
                });

                if (result == 1)
                {
                    svsHeaderArgs.Cancel = false;
                    svsHeaderArgs.SvsHead = dataView?.PickedHeaders?.Select(item => item.Source).ToList();
                }
                else
                {
                    svsHeaderArgs.Cancel = true;
                }
            }
            catch (Exception e)
            {
                UiSystem.ShowException(e);
            }
        }

        /// <summary>
        /// Follows the same pattern as PickSvsHeaders, but reads and writes SvsDetail from the
        /// picked details.
        /// </summary>
        internal void PickSvsDetails(SvsDetailDataEventArgs svsDetailArgs)
        {
            try
            {
                var dataView = new SvsDataView(svsDetailArgs.SvsDetail);

                var result = UiSystem.ShowDialog(() =>
                {
                    var document = new SVSDetailListUiModelForm(dataView);

                    document.Initialize(UiSystem.Instance.Factory);

                    var form = document.GetControl() as IUiForm;
                    form.MinimumSize = new Size(1000, 500);
                    return form;
                });

                if (result == 1)
                {
                    svsDetailArgs.Cancel = false;
                    svsDetailArgs.SvsDetail = dataView?.PickedDetails?.Select(item => item.Source).ToList();
                }
                else
                {
                    svsDetailArgs.Cancel = true;
                }
            }
            catch (Exception e)
            {
                UiSystem.ShowException(e);
            }
        }

        #endregion
    }
}
