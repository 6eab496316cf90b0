/*
 * Lists circulation report zip archives from the warehouse export reports folder as grid rows,
 * building each row by reading four header elements from the first XML entry inside the archive.
 * Ribbon buttons and grid edit operations all end in RunCirculationReportManager, which hands a
 * CirculationReportManager action and a list of full zip paths to a data task form. Creating,
 * joining and deleting reports then reload the list through PerformRefreshData. A ribbon group
 * shows the current warehouse and report title, refreshed through the UI context whenever the
 * warehouse module raises CurrentWarehouseChanged. An empty-list panel replaces the grid when no
 * rows are loaded and no load is running.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml;
using Fendezo.Framework.Resources;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.TraderRegister;
using Fendezo.Muitine.Warehouse;
using Fendezo.Muitine.Warehouse.Print.Circulation;
using Ionic.Zip;

namespace Fendezo.Muitine.Warehouse.Print.Circulation
{
    /// <summary>
    /// The base receives dataSource.Documents, but the rows shown come from GetData, which rebuilds
    /// WhReportInfo items from the files on disk each time the list is loaded.
    /// </summary>
    public class CirculationReportsUiModelListDescriptor : UiModelListDescriptor<OrmEntityRow>
    {
        /// <summary>
        /// True from BeforeListDataLoadStart until AfterListViewUpdate, so UpdateVisibility keeps
        /// the empty panel hidden while a load is running and a momentarily empty grid is not
        /// reported as an empty folder.
        /// </summary>
        private bool isRefreshing = false;
        
        /// <summary>
        /// Multiple selection matters because join and delete act on every selected row, while the
        /// Excel actions act only on the focused row.
        /// </summary>
        public CirculationReportsUiModelListDescriptor(WhReportExchangeData dataSource) : base(dataSource.Documents)
        {

            EditType = ListEditType.Mixed;

            CanCreateNewRecord = true;
            CanDeleteRecord = true;
            CanEditRecord = true;
            CanCloneRecord = false;
            EnableMultipleRowsSelection = true;
            HasTemporaryItem = false;

            this.ExchangeData = dataSource;
            // A failure to create the folder is swallowed so construction still succeeds; GetData
            // then finds no files and the empty panel shows the folder path.
            try
            {
                System.IO.IOExtension.EnsureDirectory(MuitineApplication.Environment.WarehouseModule.ExportReportsFolder);
            }
            catch
            {
            }
        }

        public WhReportExchangeData ExchangeData { get; }

        /// <summary>
        /// Null when nothing is selected or the row data is not a WhReportInfo; the IsEnabledGetter
        /// of the Excel, leftover, join and folder buttons tests exactly this.
        /// </summary>
        private WhReportInfo SelectedDocument => GridContents?.SelectedRow?.Data as WhReportInfo;

        private IUiContainer emptyListPanel;
        private IUiBindableControl emptyInfoTextBox;
        private IUiRibbon ribbonMenu;

        public override void Initialize(Factory factory)
        {
            base.Initialize(factory);
            // On every selection change, each ribbon item that has an IsEnabledGetter is
            // re-evaluated so button states follow the selection; ribbonMenu stays null until
            // AdditionalRibbonInitialize has run, hence the null-conditional call.
            GridContents.SelectedRowChanged += (sender, e) =>
                                               {
                                                   ribbonMenu?.RefreshItems(item =>
                                                                            {
                                                                                if (item.IsEnabledGetter != null)
                                                                                    item.Enabled = item.IsEnabledGetter();
                                                                            },
                                                                            false);
                                               };
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            // The header is stored in HeaderModel so UpdateWarehouseInfo can suspend and resume
            // ribbon drawing, and AdditionalRibbonInitialize is handed over as the callback that
            // customises its ribbon.
            ListHeaderUserControl riglis = new ListHeaderUserControl(GridContents);
            riglis.ToolbarControls = QueryToolbarControls.ToolbarButtons |
                                     QueryToolbarControls.ToolbarLabel;
            riglis.Initialize(Factory);
            this.HeaderModel = riglis;
            riglis.AdditionalRibbonInitialize = AdditionalRibbonInitialize;
            IUiGridHeaderControl control = (IUiGridHeaderControl)riglis.GetControl();

            return control;
        }

        public ListHeaderUserControl HeaderModel { get; private set; }

        /// <summary>
        /// Appends refresh, main Excel, leftover Excel, join and open folder buttons to the edit
        /// panel in that order, then relabels the first edit item and moves one Actions dropdown
        /// item into the panel. The fixed indexes 0 and 2 rely on the order in which the header
        /// creates its default items.
        /// </summary>
        private void AdditionalRibbonInitialize(ListHeaderUserControl header)
        {
            ribbonMenu = header.Ribbon;
            IUiRibbonButton refreshListMenuItem = header.GetEditButton(BitmapResources.RefreshData,
                                                                         (sender, e) => header.RefreshListData(),
                                                                         LangSys.GetString("KlevasWebMDIRefresh"),
                                                                         LangSys.GetString("KlevasWebMDIRefresh"),
                                                                         false);


            header.EditPanel.UiItems.Add(refreshListMenuItem);

            IUiRibbonButton openMainExcelMenuItem = header.GetEditButton(BitmapResources.Excel.ToBitmap(),
                                                                         (sender, e) => RunOpenMainExcel(),
                                                                         Lang.GetString("Standartine"),
                                                                         Lang.GetString("Standartine") + " " + Lang.GetString("Report"), false);
            header.EditPanel.UiItems.Add(openMainExcelMenuItem);
            openMainExcelMenuItem.IsEnabledGetter = () => SelectedDocument != null;

            IUiRibbonButton generateLeftoverExcelMenuItem = header.GetEditButton(BitmapResources.Excel.ToBitmap(),
                                                             (sender, e) => RunGenerateLeftoverExcel(),
                                                             Lang.GetString("Leftovers"),
                                                             Lang.GetString("LikuciuAtaskaita"),
                                                             false);
            header.EditPanel.UiItems.Add(generateLeftoverExcelMenuItem);
            generateLeftoverExcelMenuItem.IsEnabledGetter = () => SelectedDocument != null;

            IUiRibbonButton joinReportsWithSameCode = header.GetEditButton(BitmapResources.Gear,
                                                                           (sender, e) => RunTemplatesJoiner(),
                                                                           Lang.GetString("JoinAction"),
                                                                           Lang.GetString("JoinAction"),
                                                                           false);
            header.EditPanel.UiItems.Add(joinReportsWithSameCode);
            joinReportsWithSameCode.IsEnabledGetter = () => SelectedDocument != null;
            
            IUiRibbonButton openReportsFolderMenuItem = header.GetEditButton(BitmapResources.Folder,
                                                            (sender, e) => RunTemplatesFolderOpener(),
                                                            Lang.GetString("Atidaryti"),
                                                            Lang.GetString("Atidaryti"),
                                                            false);
            header.EditPanel.UiItems.Add(openReportsFolderMenuItem);
            openReportsFolderMenuItem.IsEnabledGetter = () => SelectedDocument != null;

            // Item 0 is taken to be the header's new-record button; it is relabelled as creating a
            // report, which EditData turns into RunGenerateReport.
            var newButton = header.EditPanel.UiItems[0] as IUiRibbonButton;
            newButton.Text = Lang.GetString("Sukurti");
            newButton.ToolTipText = Lang.GetString("NewReport");
            
            // The third Actions dropdown item is inserted at position 1, directly after the create
            // button, and the Actions button itself is hidden, so this item stays reachable only
            // from the edit panel.
            var reportMenuItem = header.ActionsButton.UiDropDownItems[2] as IUiRibbonButton;
            reportMenuItem.UiMinSizeMode = UiRibbonElementSizeMode.Large;
            reportMenuItem.UiMaxSizeMode = UiRibbonElementSizeMode.Medium;
            header.ActionsButton.Visible = false;
            header.EditPanel.UiItems.Insert(1, reportMenuItem);


            FinalRibbonInitialize(header);
        }

        /// <summary>
        /// Builds the current warehouse panel in the order warehouse text, separator, change
        /// button, separator, report title text, then calls UpdateCurrentWarehouse once so both
        /// texts are filled before any warehouse change event arrives.
        /// </summary>
        private void FinalRibbonInitialize(ListHeaderUserControl model)
        {
            IUiRibbonPanel groupControl = Factory.UserInterface.Toolbars.RibbonPanel;
            groupControl.Text = Lang.GetString("EinamasisSandelis");
            warehouseInfoTextbox = Factory.UserInterface.TextBoxes.CaptionTextBox;
            warehouseInfoTextbox.Font = new Font(warehouseInfoTextbox.Font, FontStyle.Bold);
            warehouseInfoTextbox.BackColor = Color.Transparent;
            reportInfoTextbox = Factory.UserInterface.TextBoxes.CaptionTextBox;
            reportInfoTextbox.Font = new Font(reportInfoTextbox.Font, FontStyle.Bold);
            reportInfoTextbox.BackColor = Color.Transparent;

            IUiRibbonHost hostControl = Factory.UserInterface.Toolbars.RibbonHost;
            hostControl.UiControl = reportInfoTextbox;

            IUiRibbonHost hostControl2 = Factory.UserInterface.Toolbars.RibbonHost;
            hostControl2.UiControl = warehouseInfoTextbox;
            // The change action casts the module factory with as, so it only works when that
            // factory is a WarehouseModuleFactory; the warehouse text box is passed so the factory
            // can update it directly.
            IUiRibbonButton setWarehouseMenuItem = model.GetEditButton(BitmapResources.Gear,
                                                                       (sender, e) =>
                                                                           (MuitineApplication.Environment.WarehouseModule.Factory as WarehouseModuleFactory).RunChangeWarehouse(warehouseInfoTextbox),
                                                                       Lang.GetString("Pakeisti"),
                                                                       Lang.GetString("Pakeisti"),
                                                                       true);

            groupControl.UiItems.Add(hostControl2);
            groupControl.UiItems.Add(Factory.UserInterface.Toolbars.RibbonSeparator);
            groupControl.UiItems.Add(setWarehouseMenuItem);
            groupControl.UiItems.Add(Factory.UserInterface.Toolbars.RibbonSeparator);
            groupControl.UiItems.Add(hostControl);
            model.MainTab.UiPanels.Add(groupControl);
            UpdateCurrentWarehouse(this, new EventArgs());
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents(); //visada registruoti bazinius
            // Must stay paired with the removal in UnregisterEvents; otherwise the module keeps a
            // reference to this descriptor and keeps posting updates for it.
            MuitineApplication.Environment.WarehouseModule.CurrentWarehouseChanged += UpdateCurrentWarehouse;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents(); //visada naikinti bazinius
            MuitineApplication.Environment.WarehouseModule.CurrentWarehouseChanged -= UpdateCurrentWarehouse;
        }

        /// <summary>
        /// Queues UpdateWarehouseInfo through UiSystem.Context with Post instead of calling it
        /// directly, so the ribbon text is changed through that context, whichever thread raised
        /// the event.
        /// </summary>
        private void UpdateCurrentWarehouse(object sender, EventArgs args)
        {
            UiSystem.Context.Post(UpdateWarehouseInfo, null);
        }

        private IUiBindableControl warehouseInfoTextbox;
        private IUiBindableControl reportInfoTextbox;

        /// <summary>
        /// Adds a line break after the third space-separated word so the report title spans two
        /// lines in the ribbon. For "a b c d" the result is "a b c", a newline, then " d" because
        /// Join still inserts the space. Input with fewer than three words is returned unchanged,
        /// and a null input makes Split throw, so the catch returns the null input.
        /// </summary>
        private static string InsertLineBreakAfterThirdWord(string input)
        {
            string[] words;
            
            try
            {
                words = input.Split(' ');
                if(words.Length >= 3) words[2] += System.Environment.NewLine;
                return string.Join(" ", words);
            }
            catch
            {
                //ignore
            }

            return input;
        }

        private void RunTemplatesFolderOpener()
        {
            UiSystem.OpenAddress(WhReportExchangeData.Folder);
        }

        /// <summary>
        /// All selected reports must share one warehouse code: grouping by WarehouseCode and
        /// counting the groups detects mixed codes, for example codes A, A, B give two groups and
        /// the exception. With no selection the count is zero and an empty path list is passed on.
        /// </summary>
        private void RunTemplatesJoiner()
        {
            var reports = GetSelectedRows().Cast<WhReportInfo>();
            if (reports.GroupBy(it => it.WarehouseCode).Count() > 1) 
                throw new Exception(Lang.GetString("CanJoinOnlyReportsFromSaveWarehouse"));
            
            List<string> filePaths = reports.Select(it=> WhReportExchangeData.GetFullFileName(it)).ToList();
            RunCirculationReportManager(CirculationReportManagerAction.JoinMultipleTemplates, filePaths);
            // Reloads the grid so any archive produced by the join appears in the list.
            PerformRefreshData();
        }

        private void RunGenerateLeftoverExcel()
        {
            // Uses only the focused row, not the multi-selection; the button is enabled only while
            // SelectedDocument is non-null.
            RunCirculationReportManager(CirculationReportManagerAction.GenerateLeftoverExcelReport, 
                                        new List<string>{WhReportExchangeData.GetFullFileName(SelectedDocument)});
        }

        private void RunOpenMainExcel()
        {
            RunCirculationReportManager(CirculationReportManagerAction.OpenExcelFromReportArchive,
                                        new List<string> { WhReportExchangeData.GetFullFileName(SelectedDocument) });
        }

        /// <summary>
        /// Generation needs the export folder to exist; without it a warning is shown and no task
        /// runs.
        /// </summary>
        private void RunGenerateReport()
        {
            if (!System.IO.Directory.Exists(WhReportExchangeData.Folder))
            {
                UiSystem.ShowWarning(Lang.GetString("FillCorrectReportFolder"), Lang.GetString("Testi"), Lang.GetString("MSG_DEMESIO"));
                return;
            }

            // Full report generation gets no paths, so the manager receives an empty list; the
            // list is reloaded afterwards to pick up the new archive.
            RunCirculationReportManager(CirculationReportManagerAction.GenrateFullReport);
            PerformRefreshData();
        }

        /// <summary>
        /// A null path list is replaced with an empty one, so PathToZipFiles is never null for the
        /// manager; the manager then runs inside the data task form under the circulation report
        /// title.
        /// </summary>
        private static void RunCirculationReportManager(CirculationReportManagerAction action,  List<string> pathToReportZipFile = null)
        {
            CirculationReportManager manager = new CirculationReportManager(MuitineApplication.Environment);
            manager.Action = action;
            manager.PathToZipFiles = pathToReportZipFile == null ? new List<string>() : pathToReportZipFile;
            DataTaskEventArgs args = new DataTaskEventArgs(Lang.GetString("ApyvartAtask"), manager);
            UiSystem.RunDataTaskForm(args);
        }

        /// <summary>
        /// The search box is bound to the grid's QuickSearchText in both directions, and its
        /// LoadData event reloads the whole list from disk rather than filtering the rows already
        /// loaded.
        /// </summary>
        protected override IUiControl GetQuickFilterControl()
        {
            IUiDataLoader quickSearchText = Factory.UserInterface.Lists.QuickSearch;
            quickSearchText.LoadData += (item, e) => PerformRefreshData();
            quickSearchText.SetBinding(GridContents, "QuickSearchText");
            GridContents.SearchTextChanged += (sender, e) => quickSearchText.UpdateBinding();
            GridContents.FocusQuickFind += (sender, e) => quickSearchText.Focus();
            quickSearchText.Size = new Size(100, 25);
            return quickSearchText;
        }

        /// <summary>
        /// Field names must match WhReportInfo property names; the file name column is the one that
        /// takes up the remaining width.
        /// </summary>
        protected override void InitializeComponent()
        {
            Columns.Add(new UiListColumn("Nuo", "ReportDateFrom", QueryFieldType.Date,70));
            Columns.Add(new UiListColumn("Iki", "ReportDateTo", QueryFieldType.Date, 70));
            Columns.Add(new UiListColumn("Padalinys", "Department", QueryFieldType.Text,150));
            Columns.Add(new UiListColumn("SandelioKodas", "WarehouseCode", QueryFieldType.Text, 150));
            Columns.Add(new UiListColumn(Lang.GetString("FailoVardas"), "FileName", QueryFieldType.Text,260) { IsFullWidthColumn = true });
        }

        /// <summary>
        /// Reads only the top level of the folder, and the ".zip" comparison is case-sensitive, so
        /// a file named "X.ZIP" is skipped. A missing or unreadable folder yields an empty list,
        /// and a failure on one file skips only that file.
        /// </summary>
        public override IEnumerable GetData()
        {
            List<WhReportInfo> result = new List<WhReportInfo>();
            var files = new List<string>();
            try
            {
                files = System.IO.Directory.GetFiles(WhReportExchangeData.Folder).ToList();
            }
            catch
            {
                //ignore file not found errors or error on access
            }

            foreach (var fileName in files)
            {
                try
                {
                    if (System.IO.Path.GetExtension(fileName) == ".zip")
                    {
                        WhReportInfo info = GetWarehouseReportInfoFromZip(fileName);
                        // Null comes back only when the XML was read but none of the four header
                        // elements was found.
                        if (info != null)
                            result.Add(info);
                    }
                }
                catch
                {
                    //ignore
                }
            }

            return result;
        }

        /// <summary>
        /// FileName is set before anything is read, so when opening the archive or reading fails
        /// inside the try (for example no entry ending in ".xml"), the catch falls through and the
        /// file still appears as a row with only its name filled.
        /// </summary>
        private WhReportInfo GetWarehouseReportInfoFromZip(string fileName)
        {
            WhReportInfo info = new WhReportInfo();
            info.FileName = System.IO.Path.GetFileName(fileName);
            try
            {
                using (ZipFile zip = new ZipFile(fileName))
                {
                    // The first entry whose name ends in ".xml" (case-sensitive) is taken as the
                    // report data.
                    ZipEntry zipEntry = zip.Entries.FirstOrDefault(it => it.FileName.EndsWith(".xml"));
                    Ionic.Crc.CrcCalculatorStream stream = zipEntry.OpenReader();
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        bool foundReportDateFrom = false;
                        bool foundReportDateTo = false;
                        bool foundDepartment = false;
                        bool foundWarehouseCode = false;
                        using (var xmlReader = System.Xml.XmlReader.Create(reader))
                        {
                            // Counts every node the reader returns, including whitespace and the
                            // XML declaration, not just elements; after 31 nodes the scan stops,
                            // so the header elements must appear near the top of the document.
                            var stopCounter = 0;
                            while (xmlReader.Read())
                            {
                                stopCounter++;
                                if (xmlReader.NodeType == XmlNodeType.Element)
                                {
                                    if (xmlReader.Name == "ReportFrom")
                                    {
                                        foundReportDateFrom = true;
                                        // An unparsable value still counts as found and leaves
                                        // DateTime.MinValue; parsing uses the current culture.
                                        DateTime.TryParse(xmlReader.ReadInnerXml(), out var fromDate);
                                        info.ReportDateFrom = fromDate;
                                    }

                                    if (xmlReader.Name == "ReportTo")
                                    {
                                        foundReportDateTo = true;
                                        DateTime.TryParse(xmlReader.ReadInnerXml(), out var toDate);
                                        info.ReportDateTo = toDate;
                                    }

                                    if (xmlReader.Name == "Department")
                                    {
                                        foundDepartment = true;
                                        info.Department = xmlReader.ReadInnerXml();
                                    }

                                    if (xmlReader.Name == "WarehouseCode")
                                    {
                                        foundWarehouseCode = true;
                                        info.WarehouseCode = xmlReader.ReadInnerXml();
                                    }

                                    // Stops reading as soon as all four header values are known,
                                    // which avoids reading the rest of the file.
                                    if (foundReportDateFrom &&
                                        foundReportDateTo &&
                                        foundDepartment &&
                                        foundWarehouseCode)
                                    {
                                        break;
                                    }
                                }

                                //stop search in a file if > 30 rows readed
                                if (stopCounter > 30)
                                {
                                    break;
                                }
                            }
                        }

                        // The row is dropped only when none of the four values was found; a
                        // partial header, for example only Department, still yields a row with
                        // MinValue dates and null texts.
                        if (!foundReportDateFrom &&
                            !foundReportDateTo &&
                            !foundDepartment &&
                            !foundWarehouseCode)
                            info = null;
                        return info;
                    }
                }
            }
            catch
            {
                //ignore
            }

            return info;
        }

        /// <summary>
        /// A new-record operation generates a full report and an edit operation opens the focused
        /// row's main Excel file; the operation data and event arguments are not used.
        /// </summary>
        protected override void EditData(UiGridEditOperationType operation, object data, UiGridEditEventArgs e)
        {
            if (IsNewOperation(operation)) RunGenerateReport();
            if (operation == UiGridEditOperationType.Edit) RunOpenMainExcel();
        }

        /// <summary>
        /// Both delete paths ignore their arguments and delete whatever rows are currently
        /// selected.
        /// </summary>
        protected override void DeleteData(UiGridEditOperationType uiGridEditOperationType, object data, Rectangle rectangle,
                                           bool showDeleteWarning = true)
        { RunDeleteDocument(); }

        protected override void OnDeleteRecord(object sender, UiGridEditEventArgs e)
        { RunDeleteDocument(); }


        protected override IUiGridHeaderControl GetGridFilterControl()
        {
            return null;
        }

        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            return null;
        }

        /// <summary>
        /// Asks for confirmation showing how many rows are selected, then deletes each archive from
        /// disk. An exception stops the loop midway, leaving earlier files already deleted and
        /// skipping the refresh.
        /// </summary>
        private void RunDeleteDocument()
        {
            var data = GetSelectedRows().Cast<WhReportInfo>();

            if (UiWarnBox.Show(LangSys.GetString("ArNoresitePasalintiPazymetusIrasus", data.Count()),
                               LangSys.GetString("TaipDefaultNe"), LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question) != DialogResult.Yes)
                return;
            
            foreach (var row in data)
            {
                System.IO.File.Delete(WhReportExchangeData.GetFullFileName(row));
            }
            PerformRefreshData();
        }


        /// <summary>
        /// Adds a fill-docked panel holding a red bold message to the base container; the message
        /// is re-centred on every panel resize, for a 400 by 200 panel and an 100 by 20 text box at
        /// (150, 90).
        /// </summary>
        public override IUiControl GetControl()
        {
            //-- empty list panel
            this.emptyListPanel = Factory.UserInterface.Containers.Panel;

            this.emptyInfoTextBox = Factory.UserInterface.TextBoxes.TitleTextBox;
            this.emptyInfoTextBox.ForeColor = Color.Firebrick;
            this.emptyInfoTextBox.Font = new Font(this.emptyInfoTextBox.Font, FontStyle.Bold);
            this.emptyListPanel.AddControl(this.emptyInfoTextBox);

            this.emptyListPanel.UiDockStyle = UiDockStyle.Fill;
            
            this.emptyListPanel.SizeChanged += (sender, e) =>
                                            this.emptyInfoTextBox.Location = new Point(this.emptyListPanel.Width / 2 -
                                                                                       this.emptyInfoTextBox.Width / 2,
                                                                                       this.emptyListPanel.Height / 2 -
                                                                                       this.emptyInfoTextBox.Height /
                                                                                       2);

            IUiContainer myControl = base.GetControl() as IUiContainer;
            myControl.AddControl(this.emptyListPanel);

            return myControl;

        }

        protected override void BeforeListDataLoadStart()
        {
            // Sets isRefreshing before the rows change so UpdateVisibility keeps the grid visible
            // during the load.
            base.BeforeListViewUpdate();
            isRefreshing = true;
            UpdateVisibility();
        }

        /// <summary>
        /// Shows the grid when it has rows or a load is running; otherwise shows the message naming
        /// the export folder, using an empty string when Folder is null.
        /// </summary>
        private void UpdateVisibility()
        {
            if (this.GridContents.Data.Rows.Count > 0 || this.isRefreshing)
            {
                this.emptyListPanel.Visible = false;
                this.Control.Visible = true;
            }
            else
            {
                this.emptyInfoTextBox.Text = Lang.GetString("ReportXmlNotFoundMessage_", WhReportExchangeData.Folder ?? "");
                this.emptyListPanel.Visible = true;
                this.Control.Visible = false;
            }
        }

        protected override void AfterListViewUpdate()
        {
            base.AfterListViewUpdate();
            // The flag is cleared only after the view has updated, so the row count checked next
            // reflects the newly loaded data.
            this.isRefreshing = false;
            this.UpdateVisibility();
        }

        /// <summary>
        /// Ribbon drawing is suspended while both texts change and resumed in finally, so a failure
        /// here cannot leave the ribbon frozen. isActive is null when any link in the chain is
        /// null, which falls into the inactive branch with red text and an empty code.
        /// </summary>
        private void UpdateWarehouseInfo(object state)
        {
            try
            {
                HeaderModel?.Ribbon?.SuspendDrawing();
                var isActive = (bool?) MuitineApplication.Environment?.WarehouseModule?.CurrentWarehouse?.IsActive;
                if (isActive == true)
                {
                    warehouseInfoTextbox.Text = MuitineApplication.Environment.WarehouseModule?.CurrentWarehouse?.ToPrefix() ?? "";
                    warehouseInfoTextbox.ForeColor = Color.Black;
                }
                else
                {
                    warehouseInfoTextbox.Text = Lang.GetString("Neaktyvus") + " " +
                                                (MuitineApplication.Environment.WarehouseModule?.CurrentWarehouse?.WarehouseCode ??
                                                 "");
                    warehouseInfoTextbox.ForeColor = Color.Red;
                }

                reportInfoTextbox.Text = InsertLineBreakAfterThirdWord(CirculationReportProperties.GetReportTitle(MuitineApplication.Environment?.WarehouseModule?.CurrentWarehouse));
            }
            finally
            {
                HeaderModel?.Ribbon?.ResumeDrawing();
            }
        }
    }
}
