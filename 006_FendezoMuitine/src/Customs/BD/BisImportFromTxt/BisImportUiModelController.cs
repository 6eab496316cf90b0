/*
 * Owns every control of the text import dialog and binds them all to one ImportOptions instance.
 * Each control sits behind a Lazy created in InitializeControls, so it is built on the first read
 * of its property, normally when a descriptor lays it out, and that instance is returned
 * afterwards. Reading OptionsContainer builds a nested options descriptor around this same
 * controller, which in turn reads the separator, options file and checkbox properties. The
 * show/hide button raises AdditionalOptionsButtonClick for the hosting form and then flips the
 * container's visibility.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    public class BisImportUiModelController : MuitineDocumentUiModelController<ImportOptions>
    {
        /// <summary>
        /// These Lazy fields stay null until InitializeControls runs, so reading any public
        /// property below before then throws a NullReferenceException.
        /// </summary>
        private Lazy<IUiControl> fileInput;
        private Lazy<IUiControl> fileEncodingPicker;
        private Lazy<IUiControl> filePreviewButton;

        private Lazy<IUiControl> optionsFileInput;
        private Lazy<IUiControl> optionsFileEditButton;

        private Lazy<IUiControl> separatorOptionGroup;
        private Lazy<IUiControl> separatorTextBox;

        private Lazy<IUiControl> itemNameToRowsCheckBox;
        private Lazy<IUiControl> itemPlaceDescriptionToRowsCheckBox;

        private Lazy<IUiControl> showHideOptionsButton;
        private Lazy<IUiControl> optionsContainer;
        
        /// <summary>
        /// Starts with an empty delegate so the button handler can raise it without a null check
        /// even when nothing has subscribed.
        /// </summary>
        public event EventHandler AdditionalOptionsButtonClick = delegate { };

        public BisImportUiModelController()
        {
        }

        public BisImportUiModelController(Factory factory, ImportOptions dataSource) : base(factory, dataSource)
        {
        }

        public IUiControl FileInput => fileInput.Value;
        public IUiControl FileEncodingPicker => fileEncodingPicker.Value;
        public IUiControl FilePreviewButton => filePreviewButton.Value;

        public IUiControl OptionsFileInput => optionsFileInput.Value;
        public IUiControl OptionsFileEditButton => optionsFileEditButton.Value;

        public IUiControl SeparatorOptionGroup => separatorOptionGroup.Value;
        public IUiControl SeparatorTextBox => separatorTextBox.Value;

        public IUiControl ItemNameToRowsCheckBox => itemNameToRowsCheckBox.Value;
        public IUiControl ItemPlaceDescriptionToRowsCheckBox => itemPlaceDescriptionToRowsCheckBox.Value;

        public IUiControl ShowHideOptionsButton => showHideOptionsButton.Value;
        public IUiControl OptionsContainer => optionsContainer.Value;

        protected override void InitializeControls()
        {
            base.InitializeControls();

            fileInput = new Lazy<IUiControl>(() =>
            {
                var control = Factory.UserInterface.FilePickers.FileNameTextBox;
                control.SetBinding(dataSource, nameof(ImportOptions.FileName));
                return control;
            });

            // Builds one EnumerationItem per FileEncoding value, displayed by its ToString name.
            // Each foreach iteration gets its own encoding variable, so every display lambda
            // returns its own item's name.
            fileEncodingPicker = new Lazy<IUiControl>(() =>
            {
                var enumList = new List<EnumerationItem>();

                foreach (FileEncoding encoding in Enum.GetValues(typeof(FileEncoding)))
                {
                    enumList.Add(new EnumerationItem(encoding, sender => (encoding).ToString()));
                }

                var listPicker = new EnumComboBoxUiModelPicker(enumList);
                listPicker.Initialize(Factory);

                var control = (IUiBindableControl)listPicker.GetControl();
                control.SetBinding(dataSource, nameof(ImportOptions.FileEncoding));

                return control;
            });

            filePreviewButton = new Lazy<IUiControl>(() => GetPictureButton("", BitmapResources.SearchButton, PreviewImportFile, new Size(24, 24)));

            optionsFileInput = new Lazy<IUiControl>(() =>
            {
                var control = Factory.UserInterface.FilePickers.FileNameTextBox;
                control.SetBinding(dataSource, nameof(ImportOptions.OptionsDBF));
                // The options file name is shown bound but read-only; changes go through
                // OptionsFileEditButton and EditOptionsFile instead.
                control.IsEditMode = false;

                return control;
            });

            optionsFileEditButton = new Lazy<IUiControl>(() => GetButton(Lang.GetString(Msg.Redaguoti), EditOptionsFile, new Size(84, 26)));

            separatorOptionGroup = new Lazy<IUiControl>(() =>
            {
                // Radio group bound to CurrentSeperatorSelection with the two choices. Selection
                // value 1 is treated as TAB throughout: it locks the separator text box here, and
                // the form's Close writes "TAB" into SeparatorMark.
                var control = GetDocumentRadioButton(dataSource.CurrentSeperatorSelection, 
                    new string[]{ "TAB", Lang.GetString(Msg.Other)}, 6, 40) as IUiOptionControl;

                control.Font = new Font(control.Font.FontFamily, 8);
                (control as IUiOptionControl).ValueChangedEvent += SeparatorOptionChange;

                return control;
            });

            separatorTextBox = new Lazy<IUiControl>(() =>
            {
                var control = GetDocumentTextBox(dataSource.SeparatorMarkField, 16);
                control.MaxLength = 1;

                control.BackColor = Color.White;
                control.UiBorderStyle = UiBorderStyle.StaticLine;

                // The initial edit state uses the same test as SeparatorOptionChange; both must
                // agree, or the box would unlock on the wrong choice.
                control.IsEditMode = dataSource.CurrentSeperatorSelection.Value != 1;

                return control;
            });

            itemNameToRowsCheckBox = new Lazy<IUiControl>(() => GetDocumentCheckBox(dataSource.IsItemNameTo2RowsField));

            itemPlaceDescriptionToRowsCheckBox = new Lazy<IUiControl>(() => GetDocumentCheckBox(dataSource.IsItemPlacesDescriptionTo2RowsField));

            showHideOptionsButton = new Lazy<IUiControl>(() => GetButton(Lang.GetString(Msg.ShowHideAdditionalOptions),
                () =>
                {
                    // AdditionalOptionsButtonClick fires before the visibility toggle, so the form's
                    // ResizeForm reads the visibility the options are leaving.
                    if (OptionsContainer != null)
                    {
                        AdditionalOptionsButtonClick(this, new EventArgs());
                        OptionsContainer.Visible = !OptionsContainer.Visible;
                    }
                }, new Size(84, 26)));

            // The options panel comes from a second descriptor that shares this controller, so its
            // controls bind to the same dataSource. It starts hidden, and in this controller only
            // the show/hide button changes its visibility.
            optionsContainer = new Lazy<IUiControl>(() =>
            {
                var descriptor = new BisImportOptionsUiModelDescriptor(this);
                descriptor.Initialize(Factory);

                IUiControl control = descriptor.GetControl();

                control.BackColor = Color.WhiteSmoke;
                control.Visible = false;

                return control;
            });
        }

        /// <summary>
        /// Runs on each radio change and re-reads the bound value; switching to value 1, for
        /// example, makes the text box read-only. Reading SeparatorTextBox also creates the box if
        /// it was not built yet.
        /// </summary>
        private void SeparatorOptionChange(object sender)
        {
            SeparatorTextBox.IsEditMode = dataSource.CurrentSeperatorSelection.Value != 1;
        }

        /// <summary>
        /// Opens a list editor over ImportFieldsOrmCollection with the form's command panel hidden.
        /// SaveImportFields is called once the ShowDialog call returns, without looking at how the
        /// dialog was closed.
        /// </summary>
        private void EditOptionsFile()
        {
            UiSystem.ShowDialog(() => {
                var controller = new ListEditUiModelController(Factory, dataSource.ImportFieldsOrmCollection);
                controller.IsEditMode = true;

                var form = new ListEditForm();
                form.HideCommandsPannel = true;
                form.Initialize(controller);

                return form.GetControl() as IUiForm;
            });
           
            dataSource.SaveImportFields();
        }

        /// <summary>
        /// A missing file only shows a warning and returns; an existing path is passed to
        /// UiSystem.OpenAddress.
        /// </summary>
        private void PreviewImportFile()
        {
            if (!System.IO.File.Exists(dataSource.FileName))
            {
                var result = UiWarnBox.Show(Lang.GetString(Msg.FileNotFound),
                                             "\\?\\!&Ok", "",
                                             UiMessageBoxIcon.Warning,
                                             false);
                return;
            }
            else
                UiSystem.OpenAddress(dataSource.FileName);
        }
    }
}
