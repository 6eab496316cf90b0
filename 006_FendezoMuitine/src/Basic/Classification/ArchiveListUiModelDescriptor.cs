/*
 * Builds the archive list screen for archived document rows of type T and turns grid actions into
 * document edit requests. The grid header gets create, clone, exchange, PDF and administrator
 * delete commands. Those commands record the wanted document kind and subtype in shared fields,
 * then hand control to the header control or open other forms. EditData turns a grid operation
 * into MuitineDocumentEditArgs and opens the document collection form, or adds the document to a
 * package. A separate clone request state is copied from ArchiveLauncher by CheckCloneRequest and
 * shown in a status panel whose buttons create from the selection or cancel. GetStatusControl must
 * run before UpdateCloneRequestContainer, because it stores the panel that method shows or hides.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Module;
using Fendezo.Muitine.Customs.PPMExchange;
using Fendezo.Muitine.Resources;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Core.Archive;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Utilities;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// T selects the query template, the database table whose identity or key fields give row
    /// identities, and the entry looked up in ArchiveTypeClrTypeMap when building the create menu.
    /// </summary>
    public class ArchiveListUiModelDescriptor<T> : MuitineUiModelListDescriptor where T: OrmEntityRow
    {
        /// <summary>
        /// This is only tested for null: EditData does nothing when it is null, so lists built with
        /// the parameterless constructor cannot open documents.
        /// </summary>
        private Func<MuitineDocumentEditArgs, UiModelForm> formGetter;
        private Func<PPMExporter> ppmExporterGetter;

        /// <summary>
        /// A non-null value means a clone request is pending. It decides whether the status panel
        /// is visible and which kind the Sukurti button creates.
        /// </summary>
        public MuitineDocumentEditArgs CloneRequestArgs { get; private set; } = null;
        /// <summary>
        /// ArchiveMode.All means no pending request. CheckCloneRequest adopts the launcher's mode
        /// only from this state or on form load.
        /// </summary>
        public ArchiveMode CloneRequestMode { get; private set; } = ArchiveMode.All;
        /// <summary>
        /// Holds the target kind for the next new or clone. PerformNew, PerformNewByOld and
        /// PerformNewRinkinys set it, and EditData reads it only in the Clone branch.
        /// </summary>
        protected MuitineDocumentType requestedCloneDocument { get; set; } = MuitineDocumentType.dokumentas;
        /// <summary>
        /// Passed as BdkType by EditData. Only PerformNew assigns it, so a value set there stays in
        /// place for later clone or edit operations.
        /// </summary>
        private string requestedSubtype = "";

        /// <summary>
        /// Builds the template from QueryArchiveTemplate&lt;T&gt; and leaves formGetter null.
        /// </summary>
        public ArchiveListUiModelDescriptor() : base(
            QueryViewTemplateCreator.Create(typeof(QueryArchiveTemplate<>), typeof(T)))
        {
        }

        /// <summary>
        /// This is the only constructor that turns on multi-row selection, and RunSaveToPdf needs
        /// that to do anything.
        /// </summary>
        public ArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter, 
            QueryTemplateCore template, Func<PPMExporter> exporterGetter) : base(template)
        {
            this.formGetter = formGetter;
            this.ppmExporterGetter = exporterGetter;
            EnableMultipleRowsSelection = true;
        }
        public ArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter) : base(
            QueryViewTemplateCreator.Create(typeof(QueryArchiveTemplate<>), typeof(T)))
        {
            this.formGetter = formGetter;
        }

        /// <summary>
        /// It has no setter and no initializer, so it is null unless a subclass overrides it.
        /// </summary>
        public virtual ModuleEngine Module { get; }


        public override void Initialize(Factory factory)
        {
            base.Initialize(factory);
        }
        /// <summary>
        /// Builds the main grid header. RunRibbonInitialization is set as the
        /// AdditionalRibbonInitialize callback before model.Initialize runs, and HeaderModel gets
        /// assigned through that callback rather than from this local variable.
        /// </summary>
        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            var model = new QueryListHeaderUserControl(QueryEngineCore, GridContents);
            model.ToolbarControls = QueryToolbarControls.ReportButton | QueryToolbarControls.ExchangeButton |
                QueryToolbarControls.AdditionalButton;

            // The delete button is added to the toolbar only when
            // CanDeleteByAdministratorParameter is true. When that flag is true, OnDeleteRecord
            // lets the delete through.
            if (CanDeleteByAdministratorParameter) model.ToolbarControls = model.ToolbarControls | QueryToolbarControls.DeleteButton;

            model.AdditionalRibbonInitialize = RunRibbonInitialization;
            model.Initialize(Factory);
            var result = (IUiGridHeaderControl)model.GetControl();
            return result;
        }

        public QueryListHeaderUserControl HeaderModel { get; private set; }
        protected IUiRibbonButton EmptyCreateButton { get; set; }
        protected IUiRibbonButton RinkinysCreateButton { get; set; }

        /// <summary>
        /// Returns true only when the row implements IArchInfoHolder and its DocumentKind equals
        /// this list's DocumentType. Any other row gives a null comparison and so false.
        /// </summary>
        public override bool MustExecuteDataChangeByRowData(OrmEntityRowCore row)
        {
            return (row as IArchInfoHolder)?.DocumentKind == DocumentType;
        }

        /// <summary>
        /// Uses the same administrator flag that decides whether the toolbar shows the delete
        /// button, so a delete that arrives another way is refused with a warning.
        /// </summary>
        protected override void OnDeleteRecord(object sender, UiGridEditEventArgs e)
        {
            if (CanDeleteByAdministratorParameter) 
                base.OnDeleteRecord(sender, e);
            else
                UiWarnBox.Show(Lang.GetString("OnlyAdminCanRemove"), Lang.GetString("DDS_CMD_OK"), Lang.GetString("Ispejimas"), UiMessageBoxIcon.Warning);
        }

        /// <summary>
        /// Buttons whose Enabled state follows the grid selection. The list is created in
        /// AdditionalRibbonInitialize and filled further by AddCreateItems, so AddCreateItems must
        /// run after it exists.
        /// </summary>
        List<IUiRibbonButton> cloneButtons;
        /// <summary>
        /// HeaderModel is assigned first because both hooks read it. If the model is not a
        /// QueryListHeaderUserControl, HeaderModel becomes null.
        /// </summary>
        private void RunRibbonInitialization(ListHeaderUserControl model)
        {
            HeaderModel = model as QueryListHeaderUserControl;
            AdditionalRibbonInitialize(model);
            FinalRibbonInitialize(model);
        }

        /// <summary>
        /// Hook that runs after AdditionalRibbonInitialize. It is empty by default.
        /// </summary>
        protected virtual void FinalRibbonInitialize(ListHeaderUserControl model)
        {
        }

        protected virtual void AdditionalRibbonInitialize(ListHeaderUserControl model)
        {

            // Replaces the header's built-in clone action and template export with this class's
            // own create dropdown. CreateButton becomes a dropdown so the items added below can
            // hang from it.
            HeaderModel.ActionsButton.UiDropDownItems.Remove(HeaderModel.CloneButton);
            HeaderModel.CreateButton.UiStyle = UiRibbonButtonStyle.Dropdown;
            HeaderModel.ReportsButton.UiDropDownItems.Remove(HeaderModel.ExportRibbonController.TemplateButton);

            cloneButtons = new List<IUiRibbonButton>();
            // This button goes into cloneButtons even when CanCloneRecord is false, so its Enabled
            // state is always managed. It is only shown in the menu when cloning is allowed.
            var buttonPagalPazymetus = HeaderModel.GetDropDownItemButton(null, (sender, e) => 
                PerformNewByOld(DocumentType), Lang.GetString("PagalPazymetus"), isEnabled: true);
            cloneButtons.Add(buttonPagalPazymetus);

            if(CanCloneRecord)
                HeaderModel.CreateButton.UiDropDownItems.Add(buttonPagalPazymetus);
            EmptyCreateButton = HeaderModel.GetDropDownItemButton(null,(sender, e) => PerformNew(DocumentType), Lang.GetString("Tuscias"), isEnabled: true);
            HeaderModel.CreateButton.UiDropDownItems.Add(EmptyCreateButton);
            // The Rinkinys entry is built in every case but added to the menu only in package
            // mode.
            RinkinysCreateButton = HeaderModel.GetDropDownItemButton(null, (sender, e) =>
                PerformNewRinkinys(DocumentType), Lang.GetString("RinkinysEinamaji"), isEnabled: true);
            if (MuitineApplication.Environment.CoreModule.IsPackageMode)
                HeaderModel.CreateButton.UiDropDownItems.Add(RinkinysCreateButton);
            // Called after cloneButtons exists, because AddCreateItems adds its per-type clone
            // buttons to that list.
            AddCreateItems(HeaderModel);
            
            // All exchange items depend on the licence. The two PMF items also need
            // IsPmfExportEnabled, while the PDF item needs only the licence.
            if (MuitineApplication.Environment.LicenceManager.IsExportAllowed) 
            {
                if (IsPmfExportEnabled)
                {
                    var kopijuoti = model.GetEditButton(BitmapResources.ppm,
                        (sender, e) =>  ExportToFolder(),
                    Lang.GetString("CopyToPMFFolder"), LangSys.GetString("CopyToPMFFolder"));
                    var kopijuotiSarasai = model.GetEditButton(BitmapResources.mdf_sar,
                        (sender, e) =>  ShowCopyListRun(),
                    Lang.GetString("SarasaIPPM"), LangSys.GetString("KopijavimasMdf"));
                    HeaderModel.ExchangeButton.UiDropDownItems.Add(kopijuoti);
                    HeaderModel.ExchangeButton.UiDropDownItems.Add(kopijuotiSarasai);
                }

                var savetopdf = model.GetEditButton(Fendezo.Framework.Resources.BitmapResources.empty,
                    (sender, e) => RunSaveToPdf(),
                    Lang.GetString("IssaugotiPazymetusDokumentusIPdfFaila"), Lang.GetString("IssaugotiPazymetusDokumentusIPdfFaila"));
                
                
                HeaderModel.ExchangeButton.UiDropDownItems.Add(Factory.UserInterface.Toolbars.RibbonSeparator);
                HeaderModel.ExchangeButton.UiDropDownItems.Add(savetopdf);


            }

            // Runs on every selection change and when ResetLauncher raises the event. Create, edit
            // and clone stay enabled only in ArchiveMode.All, and clone buttons also need a
            // selected row.
            model.Contents.SelectedRowChanged += (sender, e) =>
            {
                EmptyCreateButton.Enabled = ArchiveLauncher.ArchiveMode == ArchiveMode.All;
                HeaderModel.EditButton.Enabled = ArchiveLauncher.ArchiveMode == ArchiveMode.All;
                cloneButtons.ForEach(item => item.Enabled = model?.Contents?.SelectedRow != null && model?.Contents?.SelectedRow != null && ArchiveLauncher.ArchiveMode == ArchiveMode.All);
            };

            // Records removal by date is offered only to administrators, and only when T
            // implements IDocumentDateNameHolder.
            if(MuitineApplication.Environment.IsAdministrator && typeof(IDocumentDateNameHolder).IsAssignableFrom(typeof(T)))
            {
                var btnDelete = model.GetEditButton(Fendezo.Framework.Resources.BitmapResources.DeleteSmall,
                    (sender, e) => RunRecordsCleanerForm(),
                Lang.GetString("RecordsRemovalByDate"), Lang.GetString("RecordsRemovalByDate"));
                model.ActionsButton.UiDropDownItems.Add(Factory.UserInterface.Toolbars.RibbonSeparator);
                model.ActionsButton.UiDropDownItems.Add(btnDelete);
            }
        }
        /// <summary>
        /// Passes typeof(T) and DocumentType so the cleaner form works on the same archive table
        /// and document kind as this list.
        /// </summary>
        private void RunRecordsCleanerForm()
        {
            UiSystem.ShowDialog(() =>
            {
                var form = new RecordsCleanerUiModelForm();
                var param = new RecordsCleanerProperties();
                param.MakeNew();
                param.ArchiveRecordType = typeof(T);
                param.DocumentType = DocumentType;
                form.Initialize(UiSystem.Instance.Factory, param);
                var result = form.GetControl() as IUiForm;
                return result;
            });
        }

        /// <summary>
        /// The default returns null, which makes RunSaveToPdf throw InvalidDataException after a
        /// folder is chosen. Subclasses that support PDF output override it.
        /// </summary>
        public virtual DocumentPrintArgsBase GetPrintArgs(IEnumerable<string> idList) => null;
        private void RunSaveToPdf()
        {
            // Returns silently when multi-row selection is off, which is the case for every
            // constructor except the one taking an exporter getter.
            if (!EnableMultipleRowsSelection) return;
            var rows = GetSelectedRows();
            // Each id is the selected row's KeyField.Key column rendered as a string.
            var idList = rows.Select(item => item[QueryEngineCore.KeyField.Key].ToString());
            var folder = UiSystem.Instance.Factory.UserInterface.FilePickers.ShowFolderNameDialog(MuitineApplication.Environment.PrintDirectory);
            // Cancelling the folder picker, or picking an empty name, ends the operation with
            // nothing done.
            if (string.IsNullOrWhiteSpace(folder)) return;

            var args = GetPrintArgs(idList);
            if (args == null)
                throw new InvalidDataException("Operation not supported.");
            var pdfCreator = MuitineDocumentPdfCreator.Factory(MuitineApplication.Environment, args);
            pdfCreator.InitializeArguments(args, folder);

            // The PDF creator runs as a data task inside a progress form.
            var runnerEvent = new DataTaskEventArgs(Lang.GetString("DokumentuSaugojimasIPdf"), pdfCreator, true);
            UiSystem.RunDataTaskForm(runnerEvent, true);
        }

        /// <summary>
        /// Every command in this class uses this kind as the list's own document kind. Subclasses
        /// override it.
        /// </summary>
        protected virtual MuitineDocumentType DocumentType => MuitineDocumentType.dokumentas;

        /// <summary>
        /// If T has no entry in ArchiveTypeClrTypeMap, nothing is added. Otherwise a throwaway head
        /// instance is created only to ask which kinds it can be created from.
        /// </summary>
        protected virtual void AddCreateItems(QueryListHeaderUserControl headerModel)
        {
            if (!MuitineDocumentTypeExtension.ArchiveTypeClrTypeMap.TryGetValue(typeof(T), out var clrType))
                return;

            var head = Activator.CreateInstance(clrType) as MuitineDocumentHead;

            // This list's own kind is left out, since the PagalPazymetus button already covers it.
            // For example, if the supported kinds are {dokumentas, X} and DocumentType is
            // dokumentas, the menu gets one separator and one button for X.
            var itemsCloneRecord = head.SupportedNewByOldTypes().Where(item => item != DocumentType);
            if (itemsCloneRecord.Count() > 0) headerModel.CreateButton.UiDropDownItems.Add(Factory.UserInterface.Toolbars.RibbonSeparator);
            foreach (var item in itemsCloneRecord)
            {
                // The caption is the kind's title followed by the lowercased PagalPazymetus text.
                // The button joins cloneButtons, so it is enabled only when a row is selected in
                // All mode.
                var button = headerModel.GetDropDownItemButton(null, (sender, e) => PerformNewByOld(item), $"{item.GetTitle()} {Lang.GetString("PagalPazymetus").ToLower()}", isEnabled: true);
                cloneButtons.Add(button);
                headerModel.CreateButton.UiDropDownItems.Add(button);
            }

            // These items open another archive in Clone mode instead of cloning the selection.
            // They are not in cloneButtons, so selection does not disable them.
            var itemsCloneArchive = head.SupportedNewByArchiveTypes().Where(item => item != DocumentType);
            if (itemsCloneArchive.Count() > 0) headerModel.CreateButton.UiDropDownItems.Add(Factory.UserInterface.Toolbars.RibbonSeparator);
            foreach (var item in itemsCloneArchive)
                headerModel.CreateButton.UiDropDownItems.Add(headerModel.GetDropDownItemButton(null, (sender, e) =>
                    PerformNewByArchive(item), $"{Lang.GetString("PagalArchyvini")} {CasesOfPrompts.ConvertPromptByCase(Cases.ilgybinis, item.GetTitle())}", isEnabled: true));
        }

        /// <summary>
        /// Opens a new document of the given kind at the svs location with an empty BdkType, via
        /// UiSystem.StartNew. It does not touch the requested kind or subtype fields.
        /// </summary>
        public void NewBySvs(MuitineDocumentType docType)
        {
            UiSystem.StartNew(()=> {
                var args = new MuitineDocumentEditArgs
                {
                    DocumentKind = docType,
                    BdkType = "",
                    DocumentLocation = MuitineDocumentLocation.svs,
                    Mode = Fendezo.Klevas.Core.Orm.DocumentEngineMode.New
                };
                MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
            });
        }
        /// <summary>
        /// The kind and subtype are stored before the header control is asked for a new record,
        /// because EditData reads requestedSubtype as BdkType.
        /// </summary>
        protected virtual void PerformNew(MuitineDocumentType documentType, string subType="")
        {
            requestedCloneDocument = documentType;
            requestedSubtype = subType;
            HeaderModel.HeaderControl.PerformNewRecord();
        }

        /// <summary>
        /// Only the target kind is stored, and requestedSubtype keeps whatever value it had. The
        /// clone itself is then started through the header control.
        /// </summary>
        private void PerformNewByOld(MuitineDocumentType documentType)
        {
            requestedCloneDocument = documentType;

            HeaderModel.HeaderControl.PerformCloneRecord();
        }

        /// <summary>
        /// Opens the archive that matches item in ArchiveMode.Clone and passes this list's
        /// DocumentType to the launcher.
        /// </summary>
        private void PerformNewByArchive(MuitineDocumentType item)
        {
            var archKind = item.GetByMuitineDocumentType();
            ArchiveLauncher.ShowMdiForm(archKind, ArchiveMode.Clone, DocumentType);
        }
        
        private void PerformNewRinkinys(MuitineDocumentType documentType)
        {
            requestedCloneDocument = documentType;
            AddRinkinys();
        }


        /// <summary>
        /// Uses the first identity from GetIdentities in Clone mode. With more than one selected
        /// row, that is the first selected row's identity after NewByOldCheck has run. Documents[0]
        /// requires the package manager to hold at least one document.
        /// </summary>
        private void AddRinkinys()
        {
            var identities = GetIdentities(UiGridEditOperationType.Clone, GridContents.SelectedRow?.Data);
            var args = new MuitineDocumentEditArgs
            {
                DocumentKind = DocumentType,
                Identity = identities.FirstOrDefault(),
                DocumentLocation = MuitineDocumentLocation.archive,
                Mode = Fendezo.Klevas.Core.Orm.DocumentEngineMode.PackageAddNew
            };
            var packageManager = new PackageManager(args);
            packageManager.Documents[0].EditArgs.Mode = DocumentEngineMode.PackageAddNew;
            
            MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);


        }

        /// <summary>
        /// The cast requires the customs module factory to be a CustomsModuleFactory.
        /// </summary>
        private void ShowCopyListRun()
        {
            ((CustomsModuleFactory)MuitineApplication.Environment.CustomsModule.Factory).
                ShowMdiForm(()=>new PPMExchangeUiModelForm());
        } 

        /// <summary>
        /// The identity column is the table's first key field name followed by the query template
        /// prefix, so a key field ID with prefix P reads column IDP. Any exception is shown in an
        /// exception box instead of being passed on.
        /// </summary>
        private void ExportToFolder()
        {
            try
            {
                var identityField = MuitineApplication.Environment.Database.GetTable(typeof(T))?.KeyFields?.FirstOrDefault()?.Name + QueryEngineCore.QueryTemplateCore.Prefix; ;
                if (identityField == null) return;

                var identities = ExtractIdentities(identityField);
                var runner = new PPMExchangeEngine()
                {
                    Mode = PPMExchangeMode.CopyFromMdfToPmfFolder,
                    Identities = identities,
                    DocumentKind = DocumentType
                };

                // ForbidCancel keeps the user from stopping the copy halfway.
                var runnerEvent = new DataTaskEventArgs(Lang.GetString("BdCopyToPPM"), runner, true) { ForbidCancel=true};
                UiSystem.RunDataTaskForm(runnerEvent, true);

                // The success message gives the number of exported identities and the folder with
                // backslashes turned into forward slashes. When the runner reports an error,
                // nothing more is shown here.
                if (!runner.IsError)
                {
                    var text = Lang.GetString("SuccessPmfList", identities.Count, runner?.Folder?.Replace("\\", "/"));
                    UiWarnBox.Show(text, Lang.GetString("DDS_CMD_TESTI"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);
                }

            }
            catch (Exception ex) 
            {
                UiExceptionBox.Show(ex);
            }
        }
        
        /// <summary>
        /// When called off the UI thread, this re-invokes itself on the main form and blocks until
        /// that call finishes, so args.Cancel is set before the caller reads it. A dialog result of
        /// 2 sets Cancel, and any other result leaves it false.
        /// </summary>
        private void ShowConfirmRequest(string text, CancelEventArgs args)
        {
            if (UiSystem.MainForm != null && UiSystem.MainForm.InvokeRequired)
            {
                var handle = UiSystem.MainForm.BeginInvoke((Action<string, CancelEventArgs>)ShowConfirmRequest,
                    new object[] { text, args });
                
                handle.AsyncWaitHandle.WaitOne();
            }
            else
            {
                args.Cancel = false;
                if (UiWarnBox.Show(text, Lang.GetString("Taipne"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question) == 2) args.Cancel = true;
            }
        }

        /// <summary>
        /// Takes the selected rows from an AddSelected event over the grid, falls back to the
        /// single current row, and throws if neither is present. Every row's Data must be a
        /// DataRow.
        /// </summary>
        private List<string> ExtractIdentities(string identityField)
        {
            var eventArgs = new UiGridEditEventArgs(UiGridEditOperationType.AddSelected, GridContents);

            var result = new List<String>();
            Func<DataRow, string, string> parseIdentity = (row, fieldName) =>
            {
                var dbValue = row[fieldName];
                // Binary key values are decoded as UTF-8 text, and other values use ToString.
                return dbValue is byte[] ? System.Text.Encoding.UTF8.GetString(dbValue as byte[]) : dbValue.ToString();
            };
            
            if (eventArgs.DataRows != null)
                result.AddRange(eventArgs.DataRows.Select(item => parseIdentity(item.Data as DataRow, identityField)));
            else if(eventArgs.Data != null)
                result.Add(parseIdentity(eventArgs.Data.Data as DataRow, identityField));
            else
                throw new InvalidOperationException(Lang.GetString("CurrentDocumentIsNotFound"));

            return result;
        }

        /// <summary>
        /// Uses the same toolbar as the main header but without the delete button or the ribbon
        /// callback, so this header never sets HeaderModel.
        /// </summary>
        protected override IUiGridHeaderControl GetPickerHeaderControl()
        {
            var model = new QueryListHeaderUserControl(QueryEngineCore, GridContents);
            model.ToolbarControls = QueryToolbarControls.ReportButton | QueryToolbarControls.ExchangeButton |
                QueryToolbarControls.AdditionalButton;
            model.Initialize(Factory);
            var result = (IUiGridHeaderControl)model.GetControl();
            return result;
        }

        /// <summary>
        /// A dataEngine that is not a ClassificationOrmEntityRow reaches the controller as null
        /// because of the as cast.
        /// </summary>
        protected override IUiModelController GetController(IOrmDataRow dataEngine)
        {
            var result = new ClassificationUiModelController(Factory, dataEngine as ClassificationOrmEntityRow);
            result.IsEditMode = true;
                
            return result;
        }

        /// <summary>
        /// Maps the grid operation to an engine mode: Add gives New, Clone gives Clone, Edit gives
        /// Read, and any other operation stays New. innerArgs always describes the archived source
        /// by identity. For example, Edit on a row gives Read mode with Identity set to that row's
        /// key.
        /// </summary>
        protected override void EditData(UiGridEditOperationType uiGridEditOperationType, object data, UiGridEditEventArgs e)
        {
            if (formGetter == null)
                return;
            var operationMode = DocumentEngineMode.New;
            var editArgs = new MuitineDocumentEditArgs {IsFromArchive = true };
            if (uiGridEditOperationType == UiGridEditOperationType.Add)
                operationMode = DocumentEngineMode.New;
            else if (uiGridEditOperationType == UiGridEditOperationType.Clone)
                operationMode = DocumentEngineMode.Clone;
            else if (uiGridEditOperationType == UiGridEditOperationType.Edit)
                operationMode = DocumentEngineMode.Read;
            var identities = GetIdentities(uiGridEditOperationType, data);

            var innerArgs = new MuitineDocumentEditArgs
            {
                DocumentKind = DocumentType,
                BdkType = requestedSubtype,
                DocumentLocation = MuitineDocumentLocation.archive,
                Identity = identities.FirstOrDefault(),
                IdentitiesList = identities,
                Mode = operationMode,
            };

            // A clone wraps the source: the outer args carry requestedCloneDocument and Clone
            // mode, and the archived source is opened as Read in Source. Only this branch keeps
            // IsFromArchive, because the else branch replaces editArgs with innerArgs.
            if (operationMode == DocumentEngineMode.Clone)
            {
                editArgs.DocumentKind = requestedCloneDocument;
                editArgs.Mode = operationMode;
                innerArgs.Mode = DocumentEngineMode.Read;
                editArgs.Source = innerArgs;
            }
            else
            {
                editArgs = innerArgs;
            }


            // When the list was opened to clone into the current package, the package is captured
            // in a local first. ResetRequests later clears CurrentPackage while the async task is
            // still using it.
            if (CloneRequestMode == ArchiveMode.CloneCurrentPackage && CurrentPackage != null)
            {
                var activePackage = CurrentPackage;
                UiSystem.StartNew(async () =>
                {
                    // The new document is added asynchronously, its package form is brought
                    // forward, and its active button is clicked. Only after that are the launcher,
                    // the request and the panel reset.
                    var addedDocument = await activePackage.AddDocument(editArgs);
                    UiSystem.MainForm.SetMdiChild(activePackage?.UiForm);
                    var button = addedDocument.GetActiveButton(editArgs);
                    button.ButtonClick(addedDocument, new EventArgs());
                    ResetLauncher();
                    ResetRequests();
                    UpdateCloneRequestContainer();
                });
            }
            else
            {
                // Outside package mode, the pending clone request state is left untouched here.
                // Only the launcher is reset.
                MuitineDocumentCollectionUiModelForm.OpenOrActivate(editArgs);
                ResetLauncher();
            }
        }

        /// <summary>
        /// Returns to the no-request state. CloneRequestCloseFormAfter is left as it is.
        /// </summary>
        private void ResetRequests()
        {
            CloneRequestMode = ArchiveMode.All;
            CurrentPackage = null;
            CloneRequestArgs = null;
        }

        /// <summary>
        /// Raising the selection change after Reset makes the handler set in
        /// AdditionalRibbonInitialize re-enable the buttons against the launcher's reset mode.
        /// </summary>
        private void ResetLauncher()
        {
            ArchiveLauncher.Reset();
            GridContents.OnSelectedRowChange(this, new EventArgs());
        }

        /// <summary>
        /// Null data gives an empty list. The identity column is the table's IdentityField when it
        /// has a name, otherwise its first key field, followed by the query template prefix.
        /// </summary>
        protected virtual List<object> GetIdentities(UiGridEditOperationType uiGridEditOperationType, object data)
        {
            var result = new List<object>();
            if(data == null) return result;
            var identityField = MuitineApplication.Environment.Database.GetTable(typeof(T))?.IdentityField?.Name;
            if (string.IsNullOrWhiteSpace(identityField))
                identityField = MuitineApplication.Environment.Database.GetTable(typeof(T))?.KeyFields?.FirstOrDefault()?.Name; 

            identityField += QueryEngineCore.QueryTemplateCore.Prefix;
            result.Add((data as DataRow)?[identityField]);
            // For a clone of more than one selected row, NewByOldCheck runs first and the list is
            // then rebuilt from all selected rows in grid order. Three selected rows give three
            // values, and the value taken from data is dropped.
            if (uiGridEditOperationType == UiGridEditOperationType.Clone)
            {
                var selectedRowsData = GridContents
                    .GetSelectedRows().Select(it => it.Data).ToList();
                if (selectedRowsData.Count > 1)
                {
                    NewByOldCheck(selectedRowsData);
                    result = new List<object>();
                    selectedRowsData.ForEach(row => result.Add((row as DataRow)[identityField]));
                }
            }
            return result;
        }

        /// <summary>
        /// Hook called before a multi-row clone builds its identity list. It is empty by default,
        /// and an override can throw to stop the clone.
        /// </summary>
        protected virtual void NewByOldCheck(List<object> selectedRowsData)
        {
        }

        /// <summary>
        /// Refuses to delete an archived document that is currently open in the collection form by
        /// raising OrmIntegrityException with that form's caption.
        /// </summary>
        protected override void PerformDeleteData(OrmEntityRowCore item)
        {
            var muitineItem = item as MuitineDocumentHead;
            try
            {
                var editArgs = GetEditArgs(item);

                var openedDocument = MuitineDocumentCollectionUiModelForm.GetOpenedDocument(editArgs);
                if (openedDocument != null)
                    throw new OrmIntegrityException(Lang.GetString("NeimanomaPasalintiAtidarytoDokumento", openedDocument.Caption));
                base.PerformDeleteData(item);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch(Exception ex)
            {
                // Other failures are shown through the document itself when the item is a
                // MuitineDocumentHead. Otherwise they are sent to the UI context to show an
                // exception box, and then rethrown so the caller still sees the failure.
                if(muitineItem != null)
                    muitineItem.ShowException(ex);
                else
                    UiSystem.Context.Send(new System.Threading.SendOrPostCallback(state => UiExceptionBox.Show(ex)), null);
                throw;
            }
        }

        /// <summary>
        /// The package a pending clone should be added to. CheckCloneRequest copies it from
        /// ArchiveLauncher and ResetRequests clears it.
        /// </summary>
        public MuitineDocumentCollectionUiModelForm CurrentPackage { get; private set; }
        /// <summary>
        /// Set to true when a clone request is found on form load, which makes Nutraukti close the
        /// whole form. No member here sets it back to false.
        /// </summary>
        public bool CloneRequestCloseFormAfter { get; private set; }
        /// <summary>
        /// Holds the outer status panel from GetStatusControl. UpdateCloneRequestContainer shows or
        /// hides it.
        /// </summary>
        IUiContainer cloneRequestContainer = null;
        IUiBindableControl cloneRequestNotesTextbox;

        /// <summary>
        /// Override to false to hide the two PMF exchange items.
        /// </summary>
        protected virtual bool IsPmfExportEnabled => true;

        /// <summary>
        /// The outer panel is stored before UpdateCloneRequestContainer is called, so it starts
        /// hidden when no clone request is pending.
        /// </summary>
        protected override IUiContainer GetStatusControl()
        {
            var result = Factory.UserInterface.Containers.Panel;
            result.AutoSize = true;

            result.UiDockStyle = UiDockStyle.Fill;
            var container = GetCloneRequestContainer();
            container.UiDockStyle = UiDockStyle.Fill;
            result.AddControl(container);
            this.cloneRequestContainer = result;
            UpdateCloneRequestContainer();
            return result;
        }

        /// <summary>
        /// Builds a bordered panel with the request text and two 80x22 buttons placed in a one-row,
        /// two-column input container.
        /// </summary>
        private IUiContainer GetCloneRequestContainer()
        {
            var result = Factory.UserInterface.Containers.Panel;
            result.UiPadding = new UiPadding(10);
            result.UiBorderStyle = UiBorderStyle.Line;
            
            cloneRequestNotesTextbox = Factory.UserInterface.TextBoxes.MultilineLabel;
            cloneRequestNotesTextbox.UiDockStyle = UiDockStyle.Fill;
            // The text holds the requested kind's title, or an empty string when no request exists
            // yet. UpdateCloneRequestContainer refreshes it.
            cloneRequestNotesTextbox.Text = Lang.GetString("NaujasDokumentasPagalPazymetus", CloneRequestArgs?.DocumentKind.GetTitle() ?? "");

            var CloneRequestSave = Factory.UserInterface.Buttons.Button;
            CloneRequestSave.Caption = Lang.GetString("Sukurti");
            CloneRequestSave.MaximumSize = new Size(80, 22);
            CloneRequestSave.Size = CloneRequestSave.MaximumSize;
            CloneRequestSave.Click += async (sender, e) => await CloneRequestSaveClick();
            CloneRequestSave.UiDockStyle = UiDockStyle.Right;

            var CloneRequestClose = Factory.UserInterface.Buttons.Button;
            CloneRequestClose.Caption = Lang.GetString("Nutraukti");
            CloneRequestClose.MaximumSize = CloneRequestSave.MaximumSize;
            CloneRequestClose.Size = CloneRequestSave.MaximumSize;
            CloneRequestClose.UiDockStyle = UiDockStyle.Left;
            CloneRequestClose.Click += async (sender, e) => await CloneRequestCloseClick();

            var buttonsContainer = Factory.UserInterface.Containers.Panel;
            buttonsContainer.AutoSize = false;

            var inputContainer = Factory.UserInterface.Containers.InputContainer;
            inputContainer.AutoSize = false;
            inputContainer.Initialize(1, 2);
            inputContainer.Set(CloneRequestSave, 0, 1);
            inputContainer.Set(CloneRequestClose, 1, 1);

            // The width is both button widths plus 10 and the height is 44. With both buttons at
            // 80 px this gives 170x44, and the buttons container below becomes 600x49.
            inputContainer.Size = new Size(CloneRequestSave.Width + CloneRequestClose.Width + 10, 44);


            buttonsContainer.UiDockStyle = UiDockStyle.Fill;
            buttonsContainer.AddControl(inputContainer);
            buttonsContainer.Size =  new Size(600,
                inputContainer.Height + 5);

            inputContainer.UiAnchorStyle = UiAnchorStyle.Horisontal_center;
            // Centres the buttons horizontally: with a 600 px container and a 170 px input
            // container, X is 300 - 85 = 215. The anchor is set to bottom_left only after placing
            // them.
            inputContainer.Location = new Point((buttonsContainer.Width / 2) - (inputContainer.Width / 2), buttonsContainer.Location.Y);
            inputContainer.UiAnchorStyle = UiAnchorStyle.bottom_left;

            CloneRequestSave.TabIndex = 0;
            CloneRequestClose.TabIndex = 1;
            result.AddControl(buttonsContainer);
            result.AddControl(cloneRequestNotesTextbox);
            return result;
        }

        /// <summary>
        /// Closes the form when the request came in on form load. Otherwise it clears the request
        /// and hides the panel while the form stays open.
        /// </summary>
        private async Task CloneRequestCloseClick()
        {
            if (CloneRequestCloseFormAfter)
                CloseForm(this, EventArgs.Empty);
            else
            {
                ResetRequests();
                UpdateCloneRequestContainer();
                await Task.CompletedTask;
            }
        }

        /// <summary>
        /// The clone is started before the close path runs, because that path can clear
        /// CloneRequestArgs, CloneRequestMode and CurrentPackage, which this call and EditData
        /// read. Without pending args it clones into the list's own kind.
        /// </summary>
        private async Task CloneRequestSaveClick()
        {
            PerformNewByOld(CloneRequestArgs?.DocumentKind ?? DocumentType);
            await CloneRequestCloseClick();
        }

        /// <summary>
        /// Needs GetStatusControl to have set cloneRequestContainer first. The text is refreshed
        /// only when the panel is shown.
        /// </summary>
        public void UpdateCloneRequestContainer()
        {
            try
            {
                if (CloneRequestArgs == null)
                {
                    cloneRequestContainer.Visible = false;
                }
                else
                {
                    cloneRequestContainer.Visible = true;
                    cloneRequestNotesTextbox.Text = Lang.GetString("NaujasDokumentasPagalPazymetus", CloneRequestArgs?.DocumentKind.GetTitle() ?? "");
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Copies a pending clone request from ArchiveLauncher into this list and then resets the
        /// launcher, so each launcher request is taken only once. Example: with the launcher in
        /// Clone mode, no launcher args and fromFormLoad true, the list gets new args of its own
        /// kind in New mode, close-after is set, and the panel is shown.
        /// </summary>
        public void CheckCloneRequest(bool fromFormLoad = false)
        {
            if (fromFormLoad || CloneRequestMode == ArchiveMode.All)
                CloneRequestMode = ArchiveLauncher.ArchiveMode;
            if (CloneRequestMode.InList(new[] { ArchiveMode.Clone, ArchiveMode.CloneCurrentPackage }))
            {
                if (!CloneRequestCloseFormAfter & fromFormLoad)
                    CloneRequestCloseFormAfter = true;
                // Args and package that are already set are kept. Launcher values only fill empty
                // slots, and a fresh New request of this list's kind is the last fallback.
                if (ArchiveLauncher.CloneRequestArgs != null && CloneRequestArgs == null)
                    CloneRequestArgs = ArchiveLauncher.CloneRequestArgs;
                else if(CloneRequestArgs == null)
                    CloneRequestArgs = new MuitineDocumentEditArgs { DocumentKind = DocumentType, Mode = DocumentEngineMode.New };
                
                if (ArchiveLauncher.CurrentPackage != null && CurrentPackage == null)
                    CurrentPackage = ArchiveLauncher.CurrentPackage;
                                
                ResetLauncher();
                UpdateCloneRequestContainer();
            }
        }

        /// <summary>
        /// Returns null when the item has no identity value. Otherwise it returns archive-location
        /// args that identify the document, which PerformDeleteData uses to find an open copy.
        /// </summary>
        private MuitineDocumentEditArgs GetEditArgs(OrmEntityRowCore item)
        {
            var idField = MuitineApplication.Environment.Database.GetTable(typeof(T))?.IdentityField
                ?? MuitineApplication.Environment.Database.GetTable(typeof(T))?.KeyFields?.FirstOrDefault();

            var identity = idField?.GetValue(item);
            if (identity == null) return null;
            
            return new MuitineDocumentEditArgs { DocumentKind = DocumentType, DocumentLocation = MuitineDocumentLocation.archive, Identity = identity };
        }
    }
}
