/*
 * Shows the exchange documents that a PPMExchangeEngine reload finds as a grid, and lets the user
 * open, clone, delete, archive or export them. GetData runs the engine in DocumentReload mode,
 * sorts rows by date and applies the quick-search text. The ribbon actions build a
 * PPMExchangeEngine in a zone mode and run it through UiSystem.RunDataTaskForm. A success box is
 * shown only when the engine reports no error. A panel with a message replaces the grid when no
 * rows load, and the isRefreshing flag keeps it hidden while a load is in progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Drawing;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Application;

using Fendezo.Muitine.Core.Application;
using Fendezo.Framework.Resources;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Klevas;
using System.IO;
using Fendezo.Muitine.Core.Document;
using ModuleEngineCore = Fendezo.Klevas.ModuleEngineCore;
using DocumentEngineMode = Fendezo.Klevas.Core.Orm.DocumentEngineMode;
using MuitineDocumentHead = Fendezo.Muitine.Customs.BD.MuitineDocumentHead;
using OrmEntityRow = Fendezo.Muitine.Core.Orm.OrmEntityRow;
using Fendezo.Framework.Core.Orm;

namespace Fendezo.Muitine.Customs.PPMExchange
{
    /// <summary>
    /// The base list is bound to the exchange data's Documents collection, but the rows come from
    /// GetData and are PpmDocumentInfo objects, which SelectedDocument casts to.
    /// </summary>
    public class PPMExchangeUiModelListDescriptor : UiModelListDescriptor<OrmEntityRow>
    {
        /// <summary>
        /// The empty-list panel and its text box are created in GetControl. UpdateVisibility
        /// dereferences them, so GetControl has to run before any data load.
        /// </summary>
        private IUiContainer emptyListPanel;
        private IUiBindableControl emptyInfoTextBox;
        /// <summary>
        /// Set only in AdditionalRibbonInitialize and null until then, which is why the selection
        /// handler in Initialize uses a null-conditional call.
        /// </summary>
        private IUiRibbon ribbonMenu;

        /// <summary>
        /// Supplies Folder, which is the base path for the export sources and the folder named in
        /// the empty-list message.
        /// </summary>
        public PPMExchangeData ExchangeData { get; }

        public PPMExchangeUiModelListDescriptor(PPMExchangeData dataSource) : base((IOrmActionCollection)dataSource.Documents)
        {
            // Records are edited in a separate form, new records cannot be created, and several
            // rows can be selected at once for delete and save-to-archive.
            EditType = ListEditType.EditForm;
            CanCreateNewRecord = false;
            CanDeleteRecord = true;
            CanEditRecord = true;
            CanCloneRecord = true;
            EnableMultipleRowsSelection = true;
            HasTemporaryItem = false;

            ExchangeData = dataSource;
        }

        protected override void InitializeComponent()
        {
            Columns.Add(new UiListColumn(Lang.GetString("MrnData"), "DocumentDate", QueryFieldType.Date, 70, false));
            Columns.Add(new UiListColumn(Lang.GetString("Formatas"), "DocumentLocationText", QueryFieldType.Text, 80, false));
            Columns.Add(new UiListColumn(Lang.GetString("BdRusis"), "DocumentKindText", QueryFieldType.Text, 160, false));
            Columns.Add(new UiListColumn(Lang.GetString("BdRinkinioTipas"), "DocumentAdditionalKindText", QueryFieldType.Text, 50, false));
            Columns.Add(new UiListColumn(Lang.GetString("Numeris"), "DocumentReference", QueryFieldType.Text, 150, false));
            Columns.Add(new UiListColumn(Lang.GetString("Siuntejas"), "DocumentExporter", QueryFieldType.Text, 150, false) { IsFullWidthColumn = true });
            Columns.Add(new UiListColumn(Lang.GetString("Gavejas"), "DocumentImporter", QueryFieldType.Text, 150, false) { IsFullWidthColumn = true });
            Columns.Add(new UiListColumn(Lang.GetString("FailoVardas"), "FileName", QueryFieldType.Text, 260, false) { IsFullWidthColumn = true });
        }

        /// <summary>
        /// Clone and Edit are routed to separate openers. The `as` cast turns any row that is not a
        /// PpmDocumentInfo into null, and the opener then returns without doing anything.
        /// </summary>
        protected override void EditData(UiGridEditOperationType operation, object data, UiGridEditEventArgs e)
        {
            if (operation == UiGridEditOperationType.Clone)
                RunCloneDocument(data as PpmDocumentInfo);

            if (operation == UiGridEditOperationType.Edit)
                RunEditDocument(data as PpmDocumentInfo);
        }

        /// <summary>
        /// The row and rectangle passed in are ignored. Deletion always acts on the grid's current
        /// selection, just as in OnDeleteRecord.
        /// </summary>
        protected override void DeleteData(UiGridEditOperationType uiGridEditOperationType, object data, Rectangle rectangle, bool showDeleteWarning = true)
        {
            RunDeleteDocument();
        }

        protected override void OnDeleteRecord(object sender, UiGridEditEventArgs e)
        {
            RunDeleteDocument();
        }

        /// <summary>
        /// Asks for confirmation, showing the number of selected rows, and continues only when the
        /// box returns 1. The engine then moves the selected items in ZoneDeleteToArchive mode, and
        /// the list is refreshed so the removed rows disappear.
        /// </summary>
        private void RunDeleteDocument()
        {
            // Cast is lazy, so Count() for the prompt and the engine's own pass each enumerate the
            // selection.
            var items = GetSelectedRows().Cast<IArchInfoHolder>();
            var result = UiWarnBox.Show(LangSys.GetString("ArNoresitePasalintiPazymetusIrasus", items.Count()),
                    LangSys.GetString("TaipDefaultNe"), LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Hand,
                    false);
            if (result != 1)
                return;

            PPMExchangeEngine engine = new PPMExchangeEngine(MuitineApplication.Environment)
            {
                Mode = PPMExchangeMode.ZoneDeleteToArchive,
                CurrentList = items,
            };
            var args = new DataTaskEventArgs(Lang.GetString("ConvertMdasXml"), engine)
            {
                ForbidCancel = true
            };

            // ForbidCancel means the task form cannot be cancelled part way through the delete.
            UiSystem.RunDataTaskForm(args);

            base.PerformRefreshData();
        }

        /// <summary>
        /// Awaiting an already completed task does not yield, so everything after it runs
        /// synchronously within the calling event.
        /// </summary>
        private async void RunEditDocument(PpmDocumentInfo documentInfo)
        {
            if (documentInfo == null)
                return;

            await Task.CompletedTask;

            var args = documentInfo.GetEditArgs();
            // OpenOrActivate receives the edit arguments that the document info builds for itself.
            // Clone below differs only in using GetCloneArgs.
            MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
        }

        private async void RunCloneDocument(PpmDocumentInfo documentInfo)
        {
            if (documentInfo == null)
                return;

            await Task.CompletedTask;

            var args = documentInfo.GetCloneArgs();
            MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
        }

        /// <summary>
        /// Returning null here and for the footer leaves the grid with no filter row and no footer.
        /// </summary>
        protected override IUiGridHeaderControl GetGridFilterControl()
        {
            return null;
        }

        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            return null;
        }

        public override void Initialize(Klevas.Core.Controls.Factory factory)
        {
            base.Initialize(factory);

            // Every change of selection re-evaluates each ribbon item's IsEnabledGetter. This is
            // how the archive and export actions become enabled or disabled according to the
            // selected document's capabilities.
            GridContents.SelectedRowChanged += (sender, e) => {
                ribbonMenu?.RefreshItems(item => {
                    if (item.IsEnabledGetter != null)
                        item.Enabled = item.IsEnabledGetter();
                });
            };
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            var headerControl = new ListHeaderUserControl(GridContents);
            // These flags decide which standard buttons the header creates.
            // AdditionalRibbonInitialize later moves the first three entries of the actions
            // drop-down onto the edit panel.
            headerControl.ToolbarControls = QueryToolbarControls.Add | QueryToolbarControls.Delete | QueryToolbarControls.Edit | QueryToolbarControls.Clone;

            headerControl.Initialize(Factory);
            headerControl.AdditionalRibbonInitialize = AdditionalRibbonInitialize;

            var control = (IUiGridHeaderControl)headerControl.GetControl();
            return control;
        }
        /// <summary>
        /// Adds a refresh button and the archive and export actions to the header. It then moves
        /// the header's first three drop-down entries onto the edit panel.
        /// </summary>
        private void AdditionalRibbonInitialize(ListHeaderUserControl header)
        {
            ribbonMenu = header.Ribbon;

            IUiRibbonButton refreshButton = header.GetEditButton(BitmapResources.RefreshData, (sender, e) => header.RefreshListData(), LangSys.GetString("KlevasWebMDIRefresh"),
                LangSys.GetString("KlevasWebMDIRefresh"), false);
            header.EditPanel.UiItems.Add(refreshButton);

            var saveToArchiveButton = header.GetEditButton(BitmapResources.empty, (sender, e) => RunSaveToArchive(),
                Lang.GetString("SaveSelectedToArchive"), Lang.GetString("SaveSelectedToArchive"), true);
            header.ActionsButton.UiDropDownItems.Add(saveToArchiveButton);
            // Each IsEnabledGetter is evaluated only by the selection handler in Initialize.
            // Save-to-archive only needs some row to be selected, while the MDAS XML and JSON
            // exports also need the document to support that format.
            saveToArchiveButton.IsEnabledGetter = () => SelectedDocument != null;

            header.ActionsButton.UiDropDownItems.Add(Factory.UserInterface.Toolbars.RibbonSeparator);
            var mdasXml = header.GetEditButton(BitmapResources.empty, (sender, e) => RunConvertToMdasXml(),
                Lang.GetString("ConvertMdasNtksXml"), Lang.GetString("ConvertMdasXml"), true);
            header.ActionsButton.UiDropDownItems.Add(mdasXml);
            mdasXml.IsEnabledGetter = () => SelectedDocument?.IsMdasXmlSupported ?? false;

            var ppmJson = header.GetEditButton(BitmapResources.empty, (sender, e) => RunConvertToJson(),
                Lang.GetString("ConvertMuitineJson"), Lang.GetString("ConvertMuitineJson"), true);
            ppmJson.IsEnabledGetter = () => SelectedDocument?.IsPpmJsonSupported ?? false;
            header.ActionsButton.UiDropDownItems.Add(ppmJson);

            var ppmDbf = header.GetEditButton(BitmapResources.empty, (sender, e) => RunConvertToPpmDbf(),
                Lang.GetString("PagalDBF"), Lang.GetString("PagalDBF"), true);
            ppmDbf.IsEnabledGetter = () => SelectedDocument != null;
            header.ActionsButton.UiDropDownItems.Add(ppmDbf);

            // Indices 0 to 2 still refer to the entries the header created, because everything
            // above was appended after them. All three references are taken before any Remove,
            // since removing an entry shifts the ones after it down.
            var cloneButton = GetCloneButton(header);
            var reviewButton = header.ActionsButton.UiDropDownItems[1] as IUiRibbonButton;
            var thirdButton = header.ActionsButton.UiDropDownItems[2] as IUiRibbonButton;
            thirdButton.UiMinSizeMode = UiRibbonElementSizeMode.Popup;
            thirdButton.UiMaxSizeMode = UiRibbonElementSizeMode.Large;

            reviewButton.Text = Lang.GetString("ReviewButton");
            reviewButton.ToolTipText = Lang.GetString("ReviewButton");
            reviewButton.UiMinSizeMode = UiRibbonElementSizeMode.Popup;
            reviewButton.UiMaxSizeMode = UiRibbonElementSizeMode.Large;
            reviewButton.Image = BitmapResources.EditDocument.GetThumbnailImage(24, 24, null, IntPtr.Zero);
            header.ActionsButton.UiDropDownItems.Remove(cloneButton);
            header.ActionsButton.UiDropDownItems.Remove(reviewButton);
            header.ActionsButton.UiDropDownItems.Remove(thirdButton);
            // Inserting at 0, 1 and 2 puts the clone, review and third button at the front of the
            // edit panel, ahead of the refresh button that was added earlier.
            header.EditPanel.UiItems.Insert(0, cloneButton);
            header.EditPanel.UiItems.Insert(1, reviewButton);
            header.EditPanel.UiItems.Insert(2, thirdButton);
        }

        /// <summary>
        /// Relabels the header's first drop-down entry as the "new" button. When the warehouse
        /// module is active, the button becomes a drop-down offering either a plain clone or a new
        /// storage consignment built from the selected document; otherwise it stays a single
        /// button.
        /// </summary>
        private IUiRibbonButton GetCloneButton(ListHeaderUserControl header)
        {
            var button = header.ActionsButton.UiDropDownItems[0] as IUiRibbonButton;

            button.Text = Lang.GetString("Naujas");
            button.ToolTipText = Lang.GetString("CloneDocument");
            button.UiMinSizeMode = UiRibbonElementSizeMode.Popup;
            button.UiMaxSizeMode = UiRibbonElementSizeMode.Large;

            if (MuitineApplication.Environment.WarehouseModule.IsActive)
            {
                button.UiStyle = UiRibbonButtonStyle.DropDown;
                var clone = header.GetDropDownItemButton(null, (sender, e) => header.HeaderControl.PerformCloneRecord(), Lang.GetString("CloneDocument"),
                    Lang.GetString("CloneDocument"), true);
                button.UiDropDownItems.Add(clone);

                var vaztarastis = header.GetDropDownItemButton(null, (sender, e) => RunNewStorageConsignment(), Lang.GetString("IvezimoVaztarastis"),
                    Lang.GetString("NewStorageConsignment"), true);
                button.UiDropDownItems.Add(vaztarastis);
            }

            return button;
        }

        /// <summary>
        /// Binds the shared quick-search box to GridContents.QuickSearchText. Its LoadData event
        /// triggers a refresh, and GetData reads the text during that refresh. The grid's
        /// SearchTextChanged and FocusQuickFind events keep the box's binding up to date and pass
        /// focus to it.
        /// </summary>
        protected override IUiControl GetQuickFilterControl()
        {
            var filter = Factory.UserInterface.Lists.QuickSearch;
            filter.LoadData += (item, e) => PerformRefreshData();

            filter.SetBinding(GridContents, nameof(GridContents.QuickSearchText));
            GridContents.SearchTextChanged += (sender, e) => filter.UpdateBinding();
            GridContents.FocusQuickFind += (sender, e) => filter.Focus();
            filter.Size = new Size(100, 25);

            return filter;
        }

        /// <summary>
        /// Exports the selected document as XML to a file the user picks, and remembers the chosen
        /// folder for the next export.
        /// </summary>
        private async void RunConvertToMdasXml()
        {
            if (SelectedDocument == null)
                return;

            await Task.CompletedTask;

            // The default file path is FullFileName, unless a folder was remembered. For example,
            // with lastPpmXmlFolder "D:\out" and FileName "sub\doc.dat", the path becomes
            // "D:\out\doc.dat", and then "D:\out\doc.xml" after ChangeExtension.
            var defaultFileName = SelectedDocument.FullFileName;
            if (!string.IsNullOrWhiteSpace(lastPpmXmlFolder))
                defaultFileName = Path.Combine(lastPpmXmlFolder, Path.GetFileName(SelectedDocument.FileName));

            defaultFileName = Path.ChangeExtension(defaultFileName, "xml");
            var fileName = UiSystem.Instance.Factory.UserInterface.FilePickers.SaveFileNameDialog(defaultFileName, "Xml files|*.xml");
            // A cancelled dialog returns an empty name, so nothing runs and the remembered folder
            // stays as it was.
            if (string.IsNullOrWhiteSpace(fileName))
                return;

            lastPpmXmlFolder = Path.GetDirectoryName(fileName);

            // Konvertuojam         
            PPMExchangeEngine engine = new PPMExchangeEngine(MuitineApplication.Environment)
            {
                Mode = PPMExchangeMode.ZoneDocumentExportMdasXml,
                Current = SelectedDocument,
                Folder = Path.Combine(ExchangeData.Folder, SelectedDocument.FullFileName),
                ExportFolder = fileName
            };

            var args = new DataTaskEventArgs(Lang.GetString("ConvertMdasXml"), engine)
            {
                ForbidCancel = true
            };

            UiSystem.RunDataTaskForm(args);

            // Failures show nothing here. The backslashes in the path are replaced with forward
            // slashes only for the message text.
            if (!engine.IsError)
                UiWarnBox.Show(
                    Lang.GetString("SuccessPmfXml", SelectedDocument.DocumentKindText + " " + SelectedDocument.DocumentReference, engine?.ExportFolder?.Replace("\\", "/")),
                    Lang.GetString("DDS_CMD_TESTI"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Information, false);
        }

        /// <summary>
        /// Unlike delete, this asks for no confirmation and does not refresh the list afterwards.
        /// The menu entry is only enabled while a row is selected.
        /// </summary>
        private void RunSaveToArchive()
        {
            var items = GetSelectedRows().Cast<IArchInfoHolder>();
            PPMExchangeEngine engine = new PPMExchangeEngine(MuitineApplication.Environment)
            {
                Mode = PPMExchangeMode.ZoneDocumentSaveToArchive,
                CurrentList = items,
            };
            var args = new DataTaskEventArgs(Lang.GetString("ConvertMdasXml"), engine)
            {
                ForbidCancel = true
            };

            UiSystem.RunDataTaskForm(args);

            if (!engine.IsError)
                UiWarnBox.Show(Lang.GetString("SuccessSavedToArchive", items.Count()), Lang.GetString("DDS_CMD_TESTI"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Information, false);
        }

        /// <summary>
        /// Loads the selected document into an empty document of the same type, writes it to the
        /// archive, and then opens a new import consignment whose source points to that archived
        /// copy.
        /// </summary>
        private void RunNewStorageConsignment()
        {
            if (SelectedDocument == null)
                return;

            var sourceArgs = SelectedDocument.GetEditArgs();

            // GetEmptyDocumentByType is combined with an `as` cast, so a type that does not
            // produce a MuitineDocumentHead would give null at PrepareData.
            var sourceDocument = MuitineDocumentHead.GetEmptyDocumentByType(SelectedDocument.DocumentType) as MuitineDocumentHead;
            sourceDocument.PrepareData(sourceArgs, true);
            sourceDocument.ToArchive();

            // The source is identified by sourceDocument.IdentityString, read after ToArchive, and
            // is opened in Edit mode with location Talrotix. The new consignment itself is marked
            // as coming from the archive.
            MuitineDocumentEditArgs args = new MuitineDocumentEditArgs()
            {
                Mode = DocumentEngineMode.New,
                IsFromArchive = true,
                DocumentKind = MuitineDocumentType.IvezimoVaztarastis,
                Source = new MuitineDocumentEditArgs()
                {
                    DocumentKind = sourceDocument.DocumentKind,
                    DocumentLocation = MuitineDocumentLocation.Talrotix,
                    Identity = sourceDocument.IdentityString,
                    Mode = DocumentEngineMode.Edit
                }
            };

            var target = MuitineDocumentHead.GetEmptyDocumentByType(MuitineDocumentType.IvezimoVaztarastis) as MuitineDocumentHead;

            MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
        }

        /// <summary>
        /// Every call reloads the whole list through the engine and orders it by DocumentDate. When
        /// there is search text, rows are kept if the reference, importer or exporter contains it,
        /// ignoring case.
        /// </summary>
        public override IEnumerable GetData()
        {
            // The text is trimmed and upper-cased once. For example, the input " abc " becomes
            // "ABC", which matches a reference "xAbC1" because that value is also upper-cased
            // before Contains.
            var searchText = GridContents?.QuickSearchText?.Trim()?.ToUpper();
            PPMExchangeEngine integrationEngine = new PPMExchangeEngine(MuitineApplication.Environment);
            integrationEngine.Mode = PPMExchangeMode.DocumentReload;
            integrationEngine.Run();

            var result = integrationEngine.CurrentList
                .Select(item => PpmDocumentInfo.FromIArchInfoHolder(item))
                .OrderBy(item => item.DocumentDate);

            // With no search text, the lazy ordered sequence is returned as is. The filtered
            // branch materialises a List instead.
            if (string.IsNullOrWhiteSpace(GridContents.QuickSearchText) || result == null)
                return result;


            var filtered = result
                .Cast<IArchInfoHolder>()
                .Where(item => containsSearchText(item.DocumentReference) || containsSearchText(item?.DocumentImporter) || containsSearchText(item?.DocumentExporter))
                .ToList();

            return filtered;

            // A null field gives false through `?? false`, so a row with a missing importer or
            // exporter is simply not matched on that field.
            bool containsSearchText(string text)
            {
                return text?.ToUpper()?.Contains(searchText) ?? false;
            }
        }

        private PpmDocumentInfo SelectedDocument => GridContents?.SelectedRow?.Data as PpmDocumentInfo;
        /// <summary>
        /// Both folders are static, so they are remembered across every instance of this list for
        /// the life of the process. The JSON export shares lastPpmDbfFolder with the DBF export.
        /// </summary>
        private static string lastPpmXmlFolder;
        private static string lastPpmDbfFolder;

        /// <summary>
        /// Exports the selected document to a user-chosen folder in ZonePpmDbfExport mode. The
        /// source path is built from FileName, not FullFileName as in the XML export.
        /// </summary>
        private async void RunConvertToPpmDbf()
        {
            if (SelectedDocument == null)
                return;

            await Task.CompletedTask;

            var folderName = UiSystem.Instance.Factory.UserInterface.FilePickers.ShowFolderNameDialog(lastPpmDbfFolder);
            if (string.IsNullOrWhiteSpace(folderName))
                return;

            lastPpmDbfFolder = folderName;

            // Konvertuojam

            PPMExchangeEngine engine = new PPMExchangeEngine(MuitineApplication.Environment)
            {
                Mode = PPMExchangeMode.ZonePpmDbfExport,
                Current = SelectedDocument,
                Folder = Path.Combine(ExchangeData.Folder, SelectedDocument.FileName),
                ExportFolder = folderName
            };

            var args = new DataTaskEventArgs(Lang.GetString("ConvertMdasXml"), engine)
            {
                ForbidCancel = true
            };

            UiSystem.RunDataTaskForm(args);

            if (!engine.IsError)
                UiWarnBox.Show(
                    Lang.GetString("SuccessPmfDbf", SelectedDocument.DocumentKindText + " " + SelectedDocument.DocumentReference, engine?.ExportFolder?.Replace("\\", "/")),
                    Lang.GetString("DDS_CMD_TESTI"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Information, false);
        }

        /// <summary>
        /// Follows the same steps as the DBF export, but uses ZonePpmJsonExport and its own success
        /// message.
        /// </summary>
        private async void RunConvertToJson()
        {
            if (SelectedDocument == null)
                return;

            await Task.CompletedTask;

            var folderName = UiSystem.Instance.Factory.UserInterface.FilePickers.ShowFolderNameDialog(lastPpmDbfFolder);
            if (string.IsNullOrWhiteSpace(folderName))
                return;

            lastPpmDbfFolder = folderName;

            // Konvertuojam

            PPMExchangeEngine engine = new PPMExchangeEngine(MuitineApplication.Environment)
            {
                Mode = PPMExchangeMode.ZonePpmJsonExport,
                Current = SelectedDocument,
                Folder = Path.Combine(ExchangeData.Folder, SelectedDocument.FileName),
                ExportFolder = folderName
            };

            var args = new DataTaskEventArgs(Lang.GetString("ConvertMuitineJson"), engine)
            {
                ForbidCancel = true
            };

            UiSystem.RunDataTaskForm(args);

            if (!engine.IsError)
                UiWarnBox.Show(
                    Lang.GetString("SuccessPmfJson", SelectedDocument.DocumentKindText + " " + SelectedDocument.DocumentReference, engine?.ExportFolder?.Replace("\\", "/")),
                    Lang.GetString("DDS_CMD_TESTI"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Information, false);
        }

        /// <summary>
        /// Builds a filled panel holding a bold red message and adds it to the base grid container.
        /// UpdateVisibility then shows either the panel or the grid.
        /// </summary>
        public override IUiControl GetControl()
        {
            emptyListPanel = Factory.UserInterface.Containers.Panel;
            emptyInfoTextBox = Factory.UserInterface.TextBoxes.TitleTextBox;
            emptyInfoTextBox.ForeColor = Color.Firebrick;
            emptyInfoTextBox.Font = new Font(emptyInfoTextBox.Font, FontStyle.Bold);
            emptyListPanel.AddControl(emptyInfoTextBox);

            emptyListPanel.UiDockStyle = UiDockStyle.Fill;
            emptyListPanel.SizeChanged += (sender, e) =>
            {
                // Centres the text box whenever the panel is resized. For example, a 400×300 panel
                // with a 200×20 box gives the location (100, 140).
                emptyInfoTextBox.Location = new Point(emptyListPanel.Width / 2 - emptyInfoTextBox.Width / 2, emptyListPanel.Height / 2 - emptyInfoTextBox.Height / 2);
            };


            var control = base.GetControl() as IUiContainer;
            control.AddControl(emptyListPanel);
            return control;
        }

        /// <summary>
        /// True from the start of a data load until the list view has been updated. It stops the
        /// empty message from flashing up while rows are still loading.
        /// </summary>
        bool isRefreshing = false;

        protected override void BeforeListDataLoadStart()
        {
            // BeforeListViewUpdate is called on the base here rather than a base
            // BeforeListDataLoadStart.
            base.BeforeListViewUpdate();
            isRefreshing = true;
            UpdateVisibility();
        }

        /// <summary>
        /// The message panel is shown only when the grid has no rows and no load is in progress.
        /// The message names ExchangeData.Folder, or is given an empty string when there is no
        /// exchange data.
        /// </summary>
        void UpdateVisibility()
        {
            if (GridContents.Data.Rows.Count > 0 || isRefreshing)
            {
                emptyListPanel.Visible = false;
                this.Control.Visible = true;
            }
            else
            {
                emptyInfoTextBox.Text = Lang.GetString("PMFNotFoundMessage", ExchangeData?.Folder ?? "");
                emptyListPanel.Visible = true;
                this.Control.Visible = false;
            }
        }

        protected override void AfterListViewUpdate()
        {
            // The base update runs first so that the row count checked in UpdateVisibility
            // reflects the newly loaded data.
            base.AfterListViewUpdate();
            isRefreshing = false;
            UpdateVisibility();
        }
    }

}
