/*
 * Controls a tabbed view with one tab per exporter passed in, placed under a shared folder picker
 * and an info line. Its three controls are lazy and are created on the first read of their
 * properties. Building the page frame also fills descriptors, giving each tab its own data source
 * and controller. UpdateScreenElements validates the selected tab's data source, shows its message
 * colored by the result and refreshes that tab's button states. It runs when the tab changes, when
 * the folder changes, and once after the startup tab is selected.
 */
using Fendezo.Klevas.Core.Controls;
using System.Collections.Generic;
using System;
using System.Drawing;
using Fendezo.Klevas;

namespace Fendezo.Muitine.Customs.PPMExport
{
    public class TabbedPPMsUiModelController : UiModelController<FolderDataSource>
    {
        private Lazy<IUiControl> pageFrame;
        private Lazy<IUiBindableControl> folderPicker;
        private Lazy<IUiControl> infoTextControl;
        /// <summary>
        /// Null until PageFrame is first read, so AssignFormToControllers needs the frame built
        /// before it is called.
        /// </summary>
        private Dictionary<string, PPMUiModelDescriptor> descriptors;
        /// <summary>
        /// Must be set through the three-argument constructor before PageFrame is read, because the
        /// frame builds its tabs from it.
        /// </summary>
        private List<PPMExporter> exportersList = null;
        public event EventHandler CloseForm = (a, b) => { };

        private string infoText = "";

        /// <summary>
        /// Tab key forced once the frame's handle exists. It has to match one exporter's KeyName,
        /// and an empty or blank value skips the forced selection.
        /// </summary>
        private string startupPage = "BD";

        public TabbedPPMsUiModelController() { }

        public TabbedPPMsUiModelController(Factory factory, FolderDataSource dataSource, List<PPMExporter> exportersList) : base(factory, dataSource) { this.exportersList = exportersList; }

        public IUiControl PageFrame { get => pageFrame.Value; }
        public IUiBindableControl FolderPicker { get => folderPicker.Value; }
        public IUiControl InfoTextControl { get => infoTextControl.Value; }
        public string InfoText { get => infoText; set => infoText = value; }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            folderPicker = new Lazy<IUiBindableControl>(() =>
            {
                var control = Factory.UserInterface.FilePickers.FolderNameTextBox;
                control.Width = 450;
                control.SetBinding(dataSource, "Folder");
                control.AutoSize = false;
                control.ValueChangedEvent += OnFolderChanged;
                return control;
            });

            infoTextControl = new Lazy<IUiControl>(() =>
            {
                var textBox = Factory.UserInterface.TextBoxes.MultilineLabel;
                textBox.Text = InfoText;
                textBox.Resizable = true;
                return textBox;
            });

            pageFrame = new Lazy<IUiControl>(() =>
            {
                var frameDescriptor = new UiModelPageFrameDescriptor();
                frameDescriptor.Initialize(Factory);
                descriptors = new Dictionary<string, PPMUiModelDescriptor>();
                // Dictionary.Add throws if two exporters share a KeyName, so the keys must be
                // unique.
                exportersList.ForEach(it => descriptors.Add(it.KeyName, GetPPMDescriptor(it)));

                foreach (var item in descriptors)
                    frameDescriptor.AddDescriptor(item.Key, item.Key, () => item.Value);
                var control = frameDescriptor.GetControl() as IUiPageFrameControl;
                control.UiDockStyle = UiDockStyle.Fill;
                control.SelectedTabChanged += (sender) => UpdateScreenElements();

                // Selection waits for HandleCreated and is queued on the factory's scheduler, so
                // the tab is forced only once the native control exists.
                if (!string.IsNullOrWhiteSpace(startupPage))
                    control.HandleCreated += (sender, e) => FendezoApplication.EnvironmentCore.TaskManager.StartNew(() =>
                    {
                        control.ForceSelectTab(startupPage);
                        UpdateScreenElements();
                    }, scheduler: Factory.GetTaskScheduler());
                return control;
            });
        }

        private void OnFolderChanged(object sender)
        {
            UpdateScreenElements();
        }

        private PPMUiModelDescriptor GetPPMDescriptor(PPMExporter exporter)
        {
            // Each call makes a new exporter of the tab's kind, so the data source's checking
            // exporter and the ones it gives for a run are separate.
            var dataSource = new PpmDataSource(() => (PPMExporter)Activator.CreateInstance(exporter.GetType()));
            dataSource.Load();
            return new PPMUiModelDescriptor(new PPMUiModelController(Factory, dataSource));
        }

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            var selectedTab = (PageFrame as IUiPageFrameControl).SelectedTabKey;
            // No tab is selected yet, so there is nothing to validate or show.
            if (selectedTab == null)
                return;
            var dataSource = descriptors[selectedTab].Controller.OrmDataRow as PpmDataSource;
            dataSource.Validate();
            // Priority: a validation error shows dark red. Otherwise, missing export files show
            // black, and only a check with no error and existing files shows dark green.
            if (dataSource.HasError)
                InfoTextControl.ForeColor = Color.DarkRed;
            else if (!dataSource.ExportFilesExists)
                InfoTextControl.ForeColor = Color.Black;
            else
                InfoTextControl.ForeColor = Color.DarkGreen;

            InfoTextControl.Text = dataSource.Message;
            var ppmController = descriptors[selectedTab].Controller as PPMUiModelController;
            // The null checks skip the button update when the controller is not a
            // PPMUiModelController or has no list descriptor.
            ppmController?.DocumentListDescriptor?.UpdateImportAndExportButtonsState();
        }

        public void AssignFormToControllers()
        {
            foreach (var descriptor in descriptors)
                descriptor.Value.Controller.UiForm = UiForm;
        }

    }
}
