/*
 * Builds the lazily created controls of the customs document print dialog and carries out the
 * print or file export. InitializeControls sets the default output path, checks the program and
 * user template folders for files, fills AvailableForms and registers one Lazy factory per
 * control, each bound to a DocumentPrintArgsBase property. The page frame shows a print tab chosen
 * by document kind and, when a template folder has files, a report template tab. Save reads the
 * bound settings, writes a PDF through MuitineDocumentPdfCreator, then prints it or opens the
 * written file. UpdateScreenElements, run on tab changes and at startup, shows or hides the
 * second-side check box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Reports.Office;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Core.Print.Settings;
using Fendezo.Muitine.Customs.AirWay;
using Fendezo.Muitine.Customs.AirWay.Print;
using Fendezo.Muitine.Customs.APS;
using Fendezo.Muitine.Customs.APS.Print;
using Fendezo.Muitine.Customs.ATR;
using Fendezo.Muitine.Customs.ATR.Print;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Cmr.Print;
using Fendezo.Muitine.Customs.EUR1;
using Fendezo.Muitine.Customs.Eur1.Print;
using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Muitine.Customs.Smgs.Print;
using Fendezo.Muitine.Customs.Tir;
using Fendezo.Muitine.Customs.Tir.Print;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.Resources;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Print
{
    /// <summary>
    /// Exposes each control through a read-only property that unwraps its Lazy field, so a control
    /// is created on first access of that property, not when InitializeControls runs.
    /// </summary>
    public class PrintUiModelController : UiModelController<DocumentPrintArgsBase>
    {
        /// <summary>
        /// Bound two ways to the file picker; its default is set in InitializeControls, and Save
        /// writes to it only when the destination is not Print.
        /// </summary>
        public string OutputFileName { get; set; }

        /// <summary>
        /// Each field stays null until InitializeControls assigns its Lazy factory, so reading any
        /// control property before then throws.
        /// </summary>
        private Lazy<UiModelControl> printersComboBox = null;
        private Lazy<IUiControl> printBdkCheckBox = null;
        private Lazy<IUiControl> printBdkBisCheckBox = null;
        private Lazy<IUiControl> printBdCheckBox = null;
        private Lazy<IUiControl> printBdBisCheckBox = null;
        private Lazy<IUiControl> printVdCheckBox = null;
        private Lazy<IUiControl> printAllVdCheckBox = null;
        private Lazy<IUiControl> printVdSecondCheckBox = null;
        private Lazy<IUiControl> printVdBisCheckBox = null;
        private Lazy<IUiControl> printTaxesCheckBox = null;
        private Lazy<IUiControl> print1stSideCheckBox = null;
        private Lazy<IUiControl> print2ndSideCheckBox = null;
        private Lazy<IUiControl> egzemplioriusNoTextBox = null;
        private Lazy<IUiControl> printPicture = null;
        private Lazy<IUiControl> descriptionTextBox = null;
        private Lazy<UiModelControl> mainPrintingFormComboBox = null;
        private Lazy<IUiControl> printButton = null;
        private Lazy<IUiControl> previewButton = null;
        private Lazy<IUiControl> buttonsPanel = null;
        private Lazy<UiModelControl> printCopiesNumberBox = null;
        private Lazy<IUiControl> pageFrame = null;
        private Lazy<IUiControl> templatePrintList = null;
        private Lazy<UiModelControl> destinationComboBox = null;
        private Lazy<IUiBindableControl> outputFileNamePicker = null;

        public UiModelControl PrintersComboBox => this.printersComboBox.Value;
        public IUiControl PrintBdkCheckBox => this.printBdkCheckBox.Value;
        public IUiControl PrintBdkBisCheckBox => this.printBdkBisCheckBox.Value;
        public IUiControl PrintBdCheckBox => this.printBdCheckBox.Value;
        public IUiControl PrintBdBisCheckBox => this.printBdBisCheckBox.Value;
        public IUiControl PrintVdCheckBox => this.printVdCheckBox.Value;
        public IUiControl PrintAllVdCheckBox => this.printAllVdCheckBox.Value;
        public IUiControl PrintVdSecondCheckBox => this.printVdSecondCheckBox.Value;
        public IUiControl PrintVdBisCheckBox => this.printVdBisCheckBox.Value;
        public IUiControl PrintTaxesCheckBox => this.printTaxesCheckBox.Value;
        public IUiControl Print1stSideCheckBox => this.print1stSideCheckBox.Value;
        public IUiControl Print2ndSideCheckBox => this.print2ndSideCheckBox.Value;
        public IUiBindableControl OutputFileNamePicker => this.outputFileNamePicker.Value;
        public IUiControl DescriptionTextBox => this.descriptionTextBox.Value;
        public IUiControl PrintPicture => this.printPicture.Value;
        public IUiControl EgzemplioriusNoTextBox => this.egzemplioriusNoTextBox.Value;
        public UiModelControl PrintCopiesNumberBox => this.printCopiesNumberBox.Value;
        public UiModelControl MainPrintingFormComboBox => this.mainPrintingFormComboBox.Value;
        /// <summary>
        /// Filled once by PrepareAvailableForms; stays empty, not null, for document types that
        /// have no form list.
        /// </summary>
        public List<EnumerationItem> AvailableForms { get; private set; } = null;
        public IUiControl PrintButton => this.printButton.Value;
        public IUiControl PreviewButton => this.previewButton.Value;
        public IUiControl ButtonsPanel => this.buttonsPanel.Value;
        public IUiControl PageFrame => this.pageFrame.Value;
        public IUiControl TemplatePrintList => this.templatePrintList.Value;
        public UiModelControl DestinationComboBox => this.destinationComboBox.Value;

        public PrintUiModelController() { }

        /// <summary>
        /// Only stores the factory and arguments through the base class; controls come into being
        /// later, in InitializeControls.
        /// </summary>
        public PrintUiModelController(Factory factory, DocumentPrintArgsBase dataSource) : base(factory, dataSource) { }

        /// <summary>
        /// Set in InitializeControls and read later by the page frame and template list factories;
        /// each is true only when its folder exists and holds at least one top-level file.
        /// </summary>
        private bool programSystemReportsExists = false;
        private bool userSystemReportsExists = false;

        /// <summary>
        /// Prints via a temporary PDF in the work directory, or writes the chosen file (PDF, or an
        /// Excel one for an Excel destination) and opens it with its associated program. Every error is shown in a message box, never
        /// rethrown.
        /// </summary>
        public override async Task Save()
        {
            // Awaiting an already completed task does not yield, so the whole body runs
            // synchronously on the caller's thread and the button handlers' Wait() returns only
            // once writing and printing are done.
            await Task.CompletedTask;
            try
            {
                // For Print the file goes to a fixed name in the work directory:
                // Path.ChangeExtension("doctoprint", "pdf") gives "doctoprint.pdf", so each print
                // overwrites the previous temporary file.
                string pdfOutputPath = "";
                if (this.DataSource.Destination == GridExportType.Print)
                    pdfOutputPath = Path.Combine(MuitineApplication.Environment.WorkDirectory, Path.ChangeExtension("doctoprint", "pdf"));
                else
                {
                    pdfOutputPath = this.OutputFileName;
                    // When the chosen file already exists, a Cancel answer aborts before anything
                    // is written; any other answer overwrites it.
                    if (File.Exists(pdfOutputPath) && UiWarnBox.Show(Lang.GetString("DocumentExistsRewrite", pdfOutputPath), Lang.GetString("Taipne"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question, false) == DialogResult.Cancel)
                        return;
                }
                // The target folder is passed to CheckDirectory before the creator writes into it,
                // for both the work directory and a user-chosen path.
                MuitineApplication.Environment.CheckDirectory(Path.GetDirectoryName(pdfOutputPath));
                // Must run before the creator is built, since the creator is initialised from the
                // same data source and sees the corrected goods count.
                this.FixCountOfGoods();
                var creator = MuitineDocumentPdfCreator.Factory(MuitineApplication.Environment, this.DataSource);
                creator.Initialize(this.DataSource, pdfOutputPath);
                // The creator runs as a data task behind a progress form; its failures are
                // reported through IsError and Exception, not by throwing, so they are checked
                // right after.
                DataTaskEventArgs taskArgs = new DataTaskEventArgs(LangSys.GetString("PreparingData"), creator, true);
                UiSystem.RunDataTaskForm(taskArgs, true);
                if (creator.IsError)
                {
                    UiExceptionBox.Show(creator.Exception);
                    return;
                }
                if (this.DataSource.Destination == GridExportType.Print)
                {
                    // When the creator produced no PrintDocument, nothing is printed and no
                    // message is shown.
                    creator.PrintDocument?.Print();
                }
                else
                {
                    // The file opens with the desktop's program for its kind (PDF, Excel).
                    UiSystem.OpenAddress(creator.ResultFile);
                }
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }

        /// <summary>
        /// Only Eur1 documents are adjusted, using the currently selected main form; every other
        /// document type passes through untouched, as does a null data source.
        /// </summary>
        private void FixCountOfGoods()
        {
            if (this.dataSource?.SourceDocument is Eur1Document eur1Document)
                eur1Document.FixGoodsCount(this.dataSource.MainForm);
        }

        /// <summary>
        /// Registers factories only; no control except what the base creates is built here, but the
        /// template folder checks and AvailableForms run eagerly.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();
            // Default output file is the print directory joined with a name derived from the
            // source document; the user can change it through the bound file picker.
            this.OutputFileName = Path.Combine(Muitine.Core.Application.MuitineApplication.Environment.PrintDirectory, MuitineDocumentPdfCreator.GetMuitineDocumentFileName(this.dataSource.SourceDocument));
            this.outputFileNamePicker = new Lazy<IUiBindableControl>(() =>
            {
                var control = this.Factory.UserInterface.FilePickers.SaveFileNameTextBox;
                control.Width = 400;
                control.SetBinding(this, nameof(this.OutputFileName));
                return control;
            });
            // Template folder name comes from the document kind, plus an optional subfolder: e.g.
            // kind Own maps to "Bd", and with AdditionalPrintTemplatePath "X" the user folder
            // becomes UserDirectory\Templates\Bd\X.
            var directory = this.GetLastFolderOfPath(this.dataSource.SourceDocument.DocumentKind);
            if (this.dataSource.SourceDocument.AdditionalPrintTemplatePath != null)
                directory = Path.Combine(directory, this.dataSource.SourceDocument.AdditionalPrintTemplatePath);
            string programTemplPath = Path.Combine(MuitineApplication.Environment.SystemReportsDirectory, directory);
            string userTemplPath = Path.Combine(Fendezo.Muitine.Core.Application.MuitineApplication.Environment.UserDirectory, "Templates", directory);
            // Directory.GetFiles does not recurse, so a folder holding only subfolders counts as
            // having no templates.
            this.programSystemReportsExists = Directory.Exists(programTemplPath) && Directory.GetFiles(programTemplPath).Length != 0;
            this.userSystemReportsExists = Directory.Exists(userTemplPath) && Directory.GetFiles(userTemplPath).Length != 0;
            // Offers exactly two destinations, PDF file and printer, bound to Destination, which
            // Save reads to pick its branch.
            this.destinationComboBox = new Lazy<UiModelControl>(() =>
            {
                var enumItems = new List<EnumerationItem>
                {
                    new EnumerationItem(GridExportType.Pdf, (item) => Lang.GetString("PdfFailas")),
                    new EnumerationItem(GridExportType.Print, (item) => Lang.GetString("Printer"))
                };
                var picker = new Fendezo.Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker(enumItems);
                picker.Initialize(this.Factory);
                var control = picker.GetControl() as IUiBindableControl;
                control.SetBinding(this.dataSource, nameof(this.dataSource.Destination));
                var sCons = this.GetControl(nameof(this.dataSource.Destination), $"{Lang.GetString("Destination")}:", control, control);
                sCons.Width = 150;
                return sCons;
            });
            // Printer choices come from the default print form record of the data source's print
            // settings; the selection is bound to Printer.
            this.printersComboBox = new Lazy<UiModelControl>(() =>
            {
                var listPop = new Fendezo.Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker(this.dataSource.PrintSettings.DefaultPrintFormRecord.Printers);
                listPop.Initialize(this.Factory);
                var control = listPop.GetControl() as IUiBindableControl;
                control.SetBinding(this.dataSource, nameof(this.dataSource.Printer));
                var sCons = this.GetControl(nameof(this.dataSource.Printer), $"{Lang.GetString("Spausdintuvas")}:", control, control);
                sCons.Resizable = true;
                return sCons;
            });
            // Integer box bound to CopiesToPrint; the label uses the localisation key as both
            // control name and caption key.
            this.printCopiesNumberBox = new Lazy<UiModelControl>(() =>
            {
                var control = this.Factory.UserInterface.NumberBoxes.IntegerTextBox;
                control.SetBinding(this.dataSource, nameof(this.dataSource.CopiesToPrint));
                control.Width = 30;
                var result = this.GetControl("PrintingCopiesCount", $"{Lang.GetString("PrintingCopiesCount")}:", control, control);
                return result;
            });
            // The BDK and BD main sheet boxes share one caption key, as do their additional sheet
            // boxes; they differ only in the bound property.
            this.printBdkCheckBox = new Lazy<IUiControl>(() => this.GetPrintCheckBox("PagrindinisLapas", nameof(this.dataSource.PrintBdk)));
            this.printBdkBisCheckBox = new Lazy<IUiControl>(() => this.GetPrintCheckBox("PapildomiLapai", nameof(this.dataSource.PrintBdkBis)));
            this.printBdCheckBox = new Lazy<IUiControl>(() => this.GetPrintCheckBox("PagrindinisLapas", nameof(this.dataSource.PrintBd)));
            this.printBdBisCheckBox = new Lazy<IUiControl>(() => this.GetPrintCheckBox("PapildomiLapai", nameof(this.dataSource.PrintBdBis)));
            this.printVdCheckBox = new Lazy<IUiControl>(() => this.GetPrintCheckBox("VertesDeklaracija", nameof(this.dataSource.PrintVd)));
            this.printVdSecondCheckBox = new Lazy<IUiControl>(() => this.GetPrintCheckBox("VertesDeklaracija2page", nameof(this.dataSource.PrintVdSecond)));
            this.printVdBisCheckBox = new Lazy<IUiControl>(() => this.GetPrintCheckBox("VertesDeklaracijaBis", nameof(this.dataSource.PrintVdBis)));
            this.printTaxesCheckBox = new Lazy<IUiControl>(() => this.GetPrintCheckBox("MokesciuLenteles", nameof(this.dataSource.PrintTaxes)));
            this.print1stSideCheckBox = new Lazy<IUiControl>(() => this.GetPrintCheckBox("Documents1stSide", nameof(this.dataSource.Print1stSide)));
            // A TIR document gets its own caption for the second-side box; all other documents use
            // the generic second-side caption.
            this.print2ndSideCheckBox = new Lazy<IUiControl>(() => this.GetPrintCheckBox(this.dataSource.SourceDocument is TirDocument ? "TIRTitulinisLapas" : "Documents2ndSide", nameof(this.dataSource.Print2ndSide)));
            // Here the binding is set on the picker itself rather than on the control it returns,
            // unlike the other combo boxes.
            this.egzemplioriusNoTextBox = new Lazy<IUiControl>(() =>
            {
                var listPop = new Fendezo.Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker(this.dataSource.EgzemplioriusList);
                listPop.Initialize(this.Factory);
                listPop.SetBinding(this.dataSource, nameof(this.dataSource.EgzemplioriusNo));
                // For a BD document, every copy number change re-evaluates whether the second-side
                // box is visible, based on the header's second page form name; this also creates
                // that box if it was not yet built.
                if (this.dataSource.SourceDocument is BDDocument bDocument)
                    bDocument.Header.CopyNo.ValueChangedBeforeValidation += (sender, e) => this.Print2ndSideCheckBox.Visible = !string.IsNullOrEmpty(bDocument.Header.SecondPagePrintFormName);
                var control = listPop.GetControl();
                return control;
            });
            this.printPicture = new Lazy<IUiControl>(() =>
            {
                IUiPictureControl pic = this.Factory.UserInterface.Pictures.PictureBox;
                pic.Image = BitmapResources.Print;
                pic.AutoSize = true;
                return pic;
            });
            // The first matching argument type sets the text; for any other type the label keeps
            // whatever text it was created with.
            this.descriptionTextBox = new Lazy<IUiControl>(() =>
            {
                var multiline = this.Factory.UserInterface.TextBoxes.MultilineLabel;
                if (this.dataSource is Fendezo.Muitine.Customs.BD.BdDocumentPrintArgs bArg)
                {
                    multiline.Text = Lang.GetString("BdDescriptionForMultiline", bArg.Bd.Header.D001, bArg.Bd.Header.D07.RegistrationNumber);
                }
                else if (this.dataSource is CmrDocumentPrintArgs cArg)
                {
                    multiline.Text = Lang.GetString("CmrDescriptionForMultiline", cArg.Cmr.IdentityString);
                }
                else if (this.dataSource is TirDocumentPrintArgs tArg)
                {
                    multiline.Text = Lang.GetString("TirDescriptionForMultiline", tArg.Tir.IdentityString);
                }
                else if (this.dataSource is SmgsDocumentPrintArgs sArg)
                {
                    multiline.Text = Lang.GetString("SmgsDescriptionForMultiline", sArg.Smgs.IdentityString);
                }
                else if (this.dataSource is AirDocumentPrintArgs aArg)
                {
                    multiline.Text = Lang.GetString("AirDescriptionForMultiline", aArg.Air.IdentityString);
                }
                else if (this.dataSource is Eur1DocumentPrintArgs eArg)
                {
                    multiline.Text = Lang.GetString("Eur1DescriptionForMultiline", eArg.Eur1.IdentityString);
                }
                else if (this.dataSource is AtrDocumentPrintArgs atArg)
                {
                    multiline.Text = Lang.GetString("AtrDescriptionForMultiline", atArg.Atr.IdentityString);
                }
                else if (this.dataSource is ApsDocumentPrintArgs apsArg)
                {
                    multiline.Text = Lang.GetString("ApsDescriptionForMultiline", apsArg.ApsDocument.IdentityString);
                }
                else if (this.dataSource is HxDocumentPrintArgs hArg)
                {
                    // Hx documents reuse the BD description key, filled with the document kind
                    // code and the declaration's lrn instead of BD header fields.
                    multiline.Text = Lang.GetString("BdDescriptionForMultiline", hArg.Hx.DocumentKind.GetCode(), hArg.Hx.Declaration.lrn);
                }
                return multiline;
            });
            // Fills AvailableForms eagerly so the list is already populated when the main form
            // combo box factory reads it on first access.
            this.PrepareAvailableForms();
            this.mainPrintingFormComboBox = new Lazy<UiModelControl>(() =>
            {
                var listPop = new Fendezo.Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker(this.AvailableForms);
                listPop.Initialize(this.Factory);
                var listPickerControl = listPop.GetControl() as IUiBindableControl;
                listPickerControl.SetBinding(this.dataSource, nameof(this.dataSource.MainForm));
                // The caption is a fixed literal, not a localisation lookup, so it shows the same
                // text in every language.
                var result = this.GetControl(nameof(this.dataSource.MainForm), $"{"Pagrindinė forma"}:", listPickerControl, listPickerControl);
                result.Resizable = true;
                return result;
            });
            // The print button forces Destination to Print before saving, whatever the destination
            // combo box shows.
            this.printButton = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl button = this.Factory.UserInterface.Buttons.Button;
                button.Text = Lang.GetString("MNU_SPAUSDINTI");
                button.Click += (sender, e) =>
                {
                    this.DataSource.Destination = GridExportType.Print;
                    this.Save().Wait();
                };
                button.Width = 110;
                button.Location = new System.Drawing.Point(120, 0);
                return button;
            });
            // The second button leaves Destination as currently bound, so it writes a file when
            // PDF is selected but prints when the combo box is set to printer.
            this.previewButton = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl button = this.Factory.UserInterface.Buttons.Button;
                button.Text = Lang.GetString("SaveToPdf");
                button.Click += (sender, e) =>
                {
                    this.Save().Wait();
                };
                button.Width = 110;
                button.Location = new System.Drawing.Point(0, 0);
                return button;
            });
            // Builds a bottom-docked commands panel around a 1-by-2 grid; only the preview button
            // is placed, in cell 0,0.
            this.buttonsPanel = new Lazy<IUiControl>(() =>
            {
                IUiInputContainer commandButtons = this.Factory.UserInterface.Containers.InputContainer;
                commandButtons.UiDockStyle = UiDockStyle.None;
                commandButtons.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Top;
                commandButtons.Size = new System.Drawing.Size(0, 0);
                commandButtons.Initialize(1, 2);
                commandButtons.Set(this.PreviewButton, 0, 0);
                // Heights stack on the button height: a 23-pixel button gives a 33-pixel grid and
                // a 44-pixel panel.
                commandButtons.Height = this.PreviewButton.Height + 10;
                commandButtons.AutoSize = true;
                var mainPanel = this.Factory.UserInterface.Containers.CommandsPanel;
                mainPanel.UiDockStyle = UiDockStyle.Bottom;
                mainPanel.AutoSize = false;
                mainPanel.Height = commandButtons.Height + 11;
                mainPanel.UiPadding = new UiPadding(5);
                commandButtons.UiDockStyle = UiDockStyle.Top;
                commandButtons.UiAnchorStyle = UiAnchorStyle.Top;
                mainPanel.UiControls.Add(commandButtons);
                mainPanel.Initialize();
                return mainPanel;
            });
            // The startup tab defaults to "Print" and is captured by the HandleCreated closure, so
            // the value it holds when that handler runs decides the tab shown.
            this.pageFrame = new Lazy<IUiControl>(() =>
            {
                /**mini hack to have different startup page*/
                var startupPage = "Print";
                var modelDescriptor = new UiModelPageFrameDescriptor();
                modelDescriptor.Initialize(this.Factory);
                modelDescriptor.AddDescriptor("Print", Lang.GetString("Printing"), () =>
                {
                    // Picks the print tab's descriptor by document kind; several BD-like kinds
                    // share the BD descriptor, Hx and H7 share one, and any unlisted kind gets
                    // null.
                    if (this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.Air)
                        return new AirPrintUiModelDescriptor(this);
                    if (this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.Bd
                        || this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.BD
                        || this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.DKR
                        || this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.PDKT
                        || this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.Own
                        || this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.CROTraffic
                        || this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.SubSeq
                        || this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.CleRekvizitas
                        || this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.Cle
                        || this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.BDArchive
                        || this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.ConsolidatedLoadBD)
                        return new BdPrintUiModelDescriptor(this);
                    if (this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.Cmr)
                        return new CmrPrintUiModelDescriptor(this);
                    if (this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.Eur1)
                        return new Eur1PrintUiModelDescriptor(this);
                    if (this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.Smgs)
                        return new SmgsPrintUiModelDescriptor(this);
                    if (this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.Tir)
                        return new TirPrintUiModelDescriptor(this);
                    if (this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.Hx
                        || this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.H7)
                        return new HxPrintUiModelDescriptor(this);
                    if (this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.Ata)
                        return new AtrPrintUiModelDescriptor(this);
                    if (this.dataSource.SourceDocument.DocumentKind == MuitineDocumentType.Aps)
                        return new ApsPrintUiModelDescriptor(this);
                    return null;
                });
                // The template tab exists only when at least one template folder has files; the
                // document then decides whether printing opens on that tab.
                if (this.userSystemReportsExists || this.programSystemReportsExists)
                {
                    modelDescriptor.AddDescriptor("Template", Lang.GetString("Ataskaitos"), () => new TemplatesPrintUiModelDescriptor(this));
                    startupPage = this.dataSource.SourceDocument.ShowSummaryTabWhenPrintingStarted ? "Template" : "Print";
                }
                var pageframe = modelDescriptor.GetControl() as IUiPageFrameControl;
                pageframe.UiDockStyle = UiDockStyle.Fill;
                // Every tab switch refreshes the screen elements, so visibility rules are
                // re-applied per tab.
                pageframe.SelectedTabChanged += new SelectedTabChangedDelegate((string sender) => this.UpdateScreenElements());
                // Tab selection is deferred to a task on the factory's scheduler after the handle
                // exists, then followed by a refresh, because selecting a tab needs a created
                // control.
                pageframe.HandleCreated += (sender, e) => FendezoApplication.EnvironmentCore.TaskManager
                .StartNew(() =>
                {
                    pageframe.ForceSelectTab(startupPage);
                    this.UpdateScreenElements();
                },
                    null,
                    this.Factory.GetTaskScheduler(),
                    null);
                return pageframe;
            });
            this.templatePrintList = new Lazy<IUiControl>(() =>
            {
                // Uses the folder paths worked out in InitializeControls, captured by this
                // closure.
                var templateList = this.GetTemplateListItems(programTemplPath, userTemplPath);
                var modelDescriptor = new ReportTemplatesPrintUiModelListDescriptor(this.dataSource.SourceDocument);
                modelDescriptor.Initialize(this.Factory, templateList);
                var list = modelDescriptor.GetControl();
                list.Size = new System.Drawing.Size(410, 400);
                list.Resizable = true;
                return list;
            });
            // Built inline instead of through GetPrintCheckBox but the same way, and shares its
            // caption key with the single value declaration box.
            this.printAllVdCheckBox = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl chb = this.Factory.UserInterface.CheckBoxes.CheckBox;
                chb.SetBinding(this.dataSource, nameof(this.dataSource.PrintAllVd));
                chb.Caption = Lang.GetString("VertesDeklaracija");
                return chb;
            });
        }

        /// <summary>
        /// The type checks are independent ifs, so a later match overwrites an earlier one; BD, TIR
        /// and ATR documents use the print settings directly, and Air, Eur1 and SMGS look up print
        /// data by a fixed key.
        /// </summary>
        private void PrepareAvailableForms()
        {
            this.AvailableForms = new List<EnumerationItem>();

            DocumentPrintData f = null;
            if (this.dataSource.SourceDocument is AirDocument)
                f = this.dataSource.PrintData.GetDocumentPrintData("ORLAIVIO", false, false, false, false);
            if (this.dataSource.SourceDocument is BDDocument)
                f = this.dataSource.PrintSettings;
            if (this.dataSource.SourceDocument is Eur1Document)
                f = this.dataSource.PrintData.GetDocumentPrintData("EUR.1 PIRMA", false, false, false, false);
            if (this.dataSource.SourceDocument is SmgsDocument)
                f = this.dataSource.PrintData.GetDocumentPrintData("SMGS PIRMA", false, false, false, false);
            if (this.dataSource.SourceDocument is TirDocument || this.dataSource.SourceDocument is AtrDocument)
                f = this.dataSource.PrintSettings;

            // Each form contributes its Name as the value and its Description as the display text;
            // a null print data or form list leaves AvailableForms empty.
            f?.FormDataList?.ForEach(it => this.AvailableForms.Add(new EnumerationItem(it.Name, (sender) => it.Description)));
        }

        /// <summary>
        /// BD, Own, CROTraffic and SubSeq share the Bd folder; any other kind uses its enum name,
        /// e.g. Cmr gives "Cmr".
        /// </summary>
        private string GetLastFolderOfPath(MuitineDocumentType documentKind)
        {
            if (documentKind == MuitineDocumentType.BD || documentKind == MuitineDocumentType.Own || documentKind == MuitineDocumentType.CROTraffic || documentKind == MuitineDocumentType.SubSeq)
                documentKind = MuitineDocumentType.Bd;
            return documentKind + "";
        }

        /// <summary>
        /// Starts from the query manager's list, then adds every user template, then adds program
        /// templates only when no entry already has the same file name, so user files take
        /// precedence.
        /// </summary>
        private ReportTemplateItemListCore GetTemplateListItems(string programTemplPath, string userTemplPath)
        {
            ReportTemplateItemListCore tplList = FendezoApplication.EnvironmentCore.QueryManager.GetDocumentTemplateItemList();
            if (this.userSystemReportsExists)
                Directory.GetFiles(userTemplPath).ToList().ForEach(templatePath =>
                    tplList.Add(new ReportTemplateItemCore()
                    {
                        TemplateFile = templatePath
                    }));
            if (this.programSystemReportsExists)
                Directory.GetFiles(programTemplPath).ToList().ForEach(templatePath =>
                {
                    // Example: user folder holds a.docx, program folder holds a.docx and b.docx;
                    // the list gains the user a.docx and the program b.docx only.
                    if (tplList.Any(it => Path.GetFileName(it.TemplateFile) == Path.GetFileName(templatePath)))
                        return;
                    tplList.Add(new ReportTemplateItemCore()
                    {
                        TemplateFile = templatePath
                    });
                });
            return tplList;
        }

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            // Visible only for a BD document whose header names a second page form, or for any
            // Eur1 document; hidden for every other type, TIR included. Reading the property also
            // creates the box.
            this.Print2ndSideCheckBox.Visible = !string.IsNullOrEmpty((this.dataSource?.SourceDocument as BDDocument)?.Header?.SecondPagePrintFormName) || this.dataSource?.SourceDocument is Eur1Document;
            this.Print2ndSideCheckBox.UpdateControl();
        }

        /// <summary>
        /// Creates a fresh check box per call, bound by property name to the data source, with its
        /// caption looked up by key.
        /// </summary>
        private IUiControl GetPrintCheckBox(string caption, string property)
        {
            IUiBindableControl chb = this.Factory.UserInterface.CheckBoxes.CheckBox;
            chb.SetBinding(this.dataSource, property);
            chb.Caption = Lang.GetString(caption);
            return chb;
        }
    }
}
