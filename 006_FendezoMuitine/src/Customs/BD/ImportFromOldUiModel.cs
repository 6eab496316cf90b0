/*
 * Lets the user pick which data to import from an older program's folders, then starts that import
 * through a data task form. The form builds its own controller and settings row in the
 * constructor. The descriptor lays out an administrator-only section and a user-parameters section
 * from the controller's lazily created, bound controls. The checkbox handlers keep the pickers'
 * enabled state in line with the flags in the settings row. On accept, the settings are turned
 * into an importer, which is passed to RunDataTaskForm before the form closes.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs;
using static Fendezo.Klevas.Lang;
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Extensions.Logging;
using Fendezo.Klevas;

namespace Fendezo.Muitine.Customs.Bd
{
    public class ImportFromOldUiModelForm : MuitineEditForm
    {
        /// <summary>
        /// No descriptor factory is passed to the base; the descriptor is built in the
        /// GetDataDescriptor override instead.
        /// </summary>
        public ImportFromOldUiModelForm() : base(null)
        {
            UiFormStyle = UiFormStyle.SingleContainer;
            // The controller is created here because no data source comes from outside. Both flags
            // start equal to administrator status, so for other users archive and user-data import
            // begin switched off.
            Controller = GetController(UiSystem.Instance.Factory, new ImportFromOldArgs()
            {
                ImportArchive = MuitineApplication.Environment.IsAdministrator,
                ImportUserData = MuitineApplication.Environment.IsAdministrator,

            });
            Text = "Duomenų importavimas iš \"Muitinė 11.x\" programos";
        }

        public override void Initialize(Factory factory)
        {
            base.Initialize(factory);
            // The base must be initialised first, then the controller built in the constructor is
            // attached.
            Initialize(Controller, true);
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new ImportFromOldUiModelController(factory, dataSource as ImportFromOldArgs) { IsEditMode = true };
        }


        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
        }

        protected override async Task AcceptAction()
        {
            // This completes at once, so the rest of the method runs synchronously on the caller.
            await Task.CompletedTask;
            // This is the ImportFromOldArgs instance the controller was created with in the
            // constructor.
            var importSettings = Controller.OrmDataRow as ImportFromOldArgs;
            // The importer is created on a pool task, but Wait below blocks the caller until that
            // task returns its DataTaskEventArgs.
            var task = Task.Factory.StartNew(() =>
            {
                var loggerFactory = FendezoApplication.Services.GetService(typeof(ILoggerFactory)) as ILoggerFactory;

                // DataTypeForImport folds the four checkbox flags into one ImportDataType value,
                // and DaysBack is passed on as ImportToDaysBack.
                var importer = new OldMuitineDataImporter(importSettings.DataTypeForImport,importSettings.OldMuitinePath, importSettings.UserPath, loggerFactory.CreateLogger<OldMuitineDataImporter>())
                {
                    LogWidth = 100,
                    LogLevel = 0,
                    ImportToDaysBack = importSettings.DaysBack
                };
                var result = new DataTaskEventArgs(GetString("ImportFromMuitineProgram"), importer, false);
                return result; }
            );
            task.Wait();
            UiSystem.RunDataTaskForm(task.Result, false);

            // The form closes only after RunDataTaskForm has been called with the importer.
            Close();
        }

        protected override IUiContainer GetCommandsContainer()
        {

            CommandsAlignment = ContentAlignment.BottomCenter;
            var container = new UiModelControlsContainer();
            // The base commands container is reused as a two-cell grid, with the save button,
            // renamed "Importuoti", in cell (0,0) and the cancel button in cell (1,0).
            var commandsContainer = (IUiInputContainer)base.GetCommandsContainer();
            commandsContainer.Initialize(1, 2);
            SaveButton.Text = GetString("Importuoti");
            commandsContainer.Set(SaveButton, 0, 0);
            commandsContainer.Set(CancelButton, 1, 0);
            return commandsContainer;
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {

            // The descriptor must be initialised with the Factory before it is returned.
            var result = new ImportFromOldUiModelDescriptor((ImportFromOldUiModelController)Controller);
            result.Initialize(Factory);
            return result;
        }
    }

    public class ImportFromOldUiModelController : UiModelController<ImportFromOldArgs>
    {
        /// <summary>
        /// These Lazy fields are assigned in InitializeControls, so the public properties below
        /// must not be read before it runs. Each control and its handlers are then built only once,
        /// on first access.
        /// </summary>
        private Lazy<IUiControl> importArchiveCheckBox;
        private Lazy<IUiControl> importUserDBCheckBox;
        private Lazy<IUiControl> importParametersCheckBox;
        private Lazy<IUiControl> importEMVdataCheckBox;
        private Lazy<IUiBindableControl> oldMuitineFolderPicker; 
        private Lazy<IUiBindableControl> userPathFolderPicker;
        private Lazy<IUiBindableControl> daysBackNumberBox;


        public ImportFromOldUiModelController() : base() { }

        public ImportFromOldUiModelController(Factory factory, ImportFromOldArgs dataSource) : base(factory, dataSource)
        {
        }

        public IUiControl ImportArchiveCheckBox => importArchiveCheckBox.Value;
        public IUiControl ImportUserDBCheckBox => importUserDBCheckBox.Value;
        public IUiControl ImportParametersCheckBox => importParametersCheckBox.Value;
        public IUiControl ImportEMVdataCheckBox => importEMVdataCheckBox.Value;
        public IUiBindableControl OldMuitineFolderPicker => oldMuitineFolderPicker.Value; 
        public IUiBindableControl UserPathFolderPicker => userPathFolderPicker.Value;
        public IUiBindableControl DaysBackNumberBox => daysBackNumberBox.Value;

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // Administrator status is read once, when the controls are initialised.
            bool isAdmin = MuitineApplication.Environment.IsAdministrator;
            importArchiveCheckBox = new Lazy<IUiControl>(() =>
            {

                var cbx = GetCheckBox("Archyvai", nameof(ImportFromOldArgs.ImportArchive));
                // The handlers read the flags back from dataSource. With archive off and user data
                // on, the folder picker is enabled and the days box is disabled.
                cbx.ValueChangedEvent += (obj) => 
                {
                    OldMuitineFolderPicker.Enabled = dataSource.ImportArchive | dataSource.ImportUserData; 
                    DaysBackNumberBox.Enabled = dataSource.ImportArchive;
                };
                cbx.Enabled = isAdmin;
                return cbx;
            });

            importUserDBCheckBox = new Lazy<IUiControl>(() =>
            {
                var cbx = GetCheckBox("VartotojoDB", nameof(ImportFromOldArgs.ImportUserData));
                cbx.ValueChangedEvent +=(obj) => OldMuitineFolderPicker.Enabled = dataSource.ImportArchive | dataSource.ImportUserData;
                cbx.Enabled = isAdmin;
                return cbx;
            });
            importParametersCheckBox = new Lazy<IUiControl>(() =>
            {
                var cbx = GetCheckBox("Parameters", nameof(ImportFromOldArgs.ImportParameters));
                // The parameters and EMV handlers both set the user-path picker from their own
                // flag only. If parameters is ticked and EMV is then unticked, the picker ends up
                // disabled.
                cbx.ValueChangedEvent += (obj) => UserPathFolderPicker.Enabled = dataSource.ImportParameters;
                return cbx;
            });
            importEMVdataCheckBox = new Lazy<IUiControl>(() =>
            {
                var cbx = GetCheckBox("ImportEMVdata", nameof(ImportFromOldArgs.ImportEmvData));
                cbx.ValueChangedEvent += (obj) => UserPathFolderPicker.Enabled = dataSource.ImportEmvData;
                return cbx;
            });

            oldMuitineFolderPicker = new Lazy<IUiBindableControl>(() =>
            {
                var result = Factory.UserInterface.FilePickers.FolderNameTextBox;
                result.Width = 250;
                result.SetBinding(dataSource, nameof(ImportFromOldArgs.OldMuitinePath));
                result.AutoSize = false;
                // This initial state uses the same rule as the checkbox handlers, so the picker
                // matches the flags before any checkbox changes.
                result.Enabled = dataSource.ImportArchive | dataSource.ImportUserData;
                return result;
            });
            userPathFolderPicker = new Lazy<IUiBindableControl>(() =>
            {
                var result = Factory.UserInterface.FilePickers.FolderNameTextBox;
                result.Width = 250;
                result.SetBinding(dataSource, nameof(ImportFromOldArgs.UserPath));
                result.AutoSize = false;
                // Any non-empty user path sets ImportParameters to true, and clearing the path
                // sets it to false.
                result.ValueChangedEvent += e => { dataSource.ImportParameters = !string.IsNullOrEmpty( dataSource.UserPath); };
                return result;
            });
            daysBackNumberBox = new Lazy<IUiBindableControl>(() =>
            {
                var result = Factory.UserInterface.NumberBoxes.IntegerTextBox;
                result.SetBinding(dataSource, nameof(ImportFromOldArgs.DaysBack));
                result.Width = 30;
                // At first the days box is enabled when either flag is set, but after a change to
                // the archive checkbox it follows the archive flag alone.
                result.Enabled = dataSource.ImportArchive | dataSource.ImportUserData;
                return result;
            });
        }

        /// <summary>
        /// Binds a new checkbox to the named property of dataSource and uses the caption string as
        /// a localisation key.
        /// </summary>
        private IUiBindableControl GetCheckBox(string caption, string property)
        {
            var cbx = Factory.UserInterface.CheckBoxes.CheckBox;
            cbx.SetBinding(dataSource, property);
            cbx.Caption = GetString(caption);
            return cbx;
        }
    }

    /// <summary>
    /// Holds the import settings edited on the form. Save has an empty body, so the row itself is
    /// never persisted.
    /// </summary>
    public class ImportFromOldArgs: Fendezo.Muitine.Core.Orm.OrmEntityRow
    {
        private string oldMuitinePath = "";
        private string userPath = "";
        private int daysBack = 0;

        public ImportFromOldArgs()
        {
            Cancel = false;
        }

        public bool Cancel { get; set; }
        public bool ImportArchive { get; set; }
        public bool ImportUserData { get; set; }
        public bool ImportParameters { get; set; }
        public bool ImportEmvData { get; set; }

        public string OldMuitinePath { get => oldMuitinePath; set => oldMuitinePath = value; }
        public string UserPath { get => userPath; set => userPath = value; }
        public int DaysBack { get => daysBack; set => daysBack = value; }
        /// <summary>
        /// Example: with archive and EMV set, the result is Archive | Emv; with no flags set it
        /// stays None.
        /// </summary>
        public ImportDataType DataTypeForImport => ImportDataType.None | (ImportArchive? ImportDataType.Archive : 0) | (ImportUserData ? ImportDataType.User : 0)
            | (ImportEmvData ? ImportDataType.Emv : 0) | (ImportParameters? ImportDataType.Parameters : 0);  
        public override void Save(bool fromCache)
        {
        }

        public string OutputFolder
        {
            // Reads and writes straight through to the customs module's joined-templates output
            // folder setting, not to a field of this row.
            get => MuitineApplication.Environment.CustomsModule.JoinedTemplatesOutputFolder.Value;
            set => MuitineApplication.Environment.CustomsModule.JoinedTemplatesOutputFolder.Value = value;
        }
    }

    public class ImportFromOldUiModelDescriptor : UiModelDescriptor<ImportFromOldUiModelController>
    {
        public ImportFromOldUiModelDescriptor(ImportFromOldUiModelController controller): base(controller)
        { 
            
        }

        /// <summary>
        /// Only administrators see the program-data section with days back, the old-program folder
        /// and the archive and user-DB checkboxes; every user sees the user-parameters part.
        /// </summary>
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            if (MuitineApplication.Environment.IsAdministrator)
            {
                Add(new UiModelGroupSeparator(GetString("DataOfTheProgram")), false);
                // Each chain puts a caption and its control on one line, and UiModelNextLine then
                // starts a new row.
                Add(GetString("ImportDaysBack"), 1, false).Add(controller.DaysBackNumberBox, false).
                    Add(new UiModelNextLine(), false);
                Add(new UiModelGroupSimple(), false);
                Add(GetString("OldMuitineFox"), 1, false).Add(controller.OldMuitineFolderPicker, false).
                    Add(new UiModelNextLine(), false);
                Add(new UiModelGroupSimple(), false);
                Add(controller.ImportArchiveCheckBox, false).Add(new UiModelNextLine(), false);
                Add(controller.ImportUserDBCheckBox, false).Add(new UiModelNextLine(), false);
            }

            Add(new UiModelGroupSeparator(GetString("UserParameters")), false);
            Add(GetString("UserPathForParamsImport"), 1,false).Add(controller.UserPathFolderPicker, false).Add(new UiModelNextLine(), false);

            Add(controller.ImportEMVdataCheckBox, false).Add(new UiModelNextLine(), false);
            Add(new UiModelGroupSimple(), false).Add(new UiModelNextLine(), false);
            // The note combines two localised strings behind an asterisk and is shown in red
            // italics by GetCaptionBox.
            Add(GetCaptionBox($"*{ GetString("Pastaba")}. { GetString("ThisProcessCanTakeAWhile")}"), false).Add(new UiModelNextLine(), false);
        }

        private IUiControl GetCaptionBox(string text)
        {
            var result = Factory.UserInterface.TextBoxes.CaptionTextBox;
            result.Text = text;
            result.UiPadding = new UiPadding(3);
            // The new font is derived from the control's current font, with only the style changed
            // to italic.
            result.Font = new Font(result.Font, FontStyle.Italic);
            result.ForeColor = Color.Red;
            return result;
        }
    }
}
