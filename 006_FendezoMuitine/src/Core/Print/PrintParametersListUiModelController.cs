/*
 * Builds the print-parameters panel for a PrintForm data source. InitializeControls only assigns
 * Lazy factories, so each control is created and bound to a data-source property the first time
 * its property is read. Because of this, InitializeControls must run before any control property
 * is read, or the Lazy field is still null. GetControlByDataSource maps a data-source property
 * name to the matching lazily built control. The "use as main form" link sets IsMainForm on the
 * data source and raises SetMainFormEvent.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Print.Settings;
using System;
using System.Drawing.Printing;
using System.Text;

namespace Fendezo.Muitine.Core.Print
{
    public class PrintParametersListUiModelController : MuitineUiModelController<PrintForm>
    {
        // -----------------------------------------------------------------
        public PrintParametersListUiModelController()
        {

        }

        // -----------------------------------------------------------------
        public PrintParametersListUiModelController(Factory factory, PrintForm dataSource) : base(factory, dataSource)
        {

        }

        // ------------------------------------
        Lazy<IUiControl> printersComboBox;
        /// <summary>
        /// Reading this property runs the printer combo factory once; every later read returns the
        /// same control instance.
        /// </summary>
        public IUiControl PrintersComboBox
        {
            get { return printersComboBox.Value; }
        }

        Lazy<IUiControl> topMarginTextBox;
        public IUiControl TopMarginTextBox
        {
            get { return topMarginTextBox.Value; }
        }

        Lazy<IUiControl> leftMarginTextBox;
        public IUiControl LeftMarginTextBox
        {
            get { return leftMarginTextBox.Value; }
        }

        Lazy<IUiControl> bottomMarginTextBox;
        public IUiControl BottomMarginTextBox
        {
            get { return bottomMarginTextBox.Value; }
        }

        Lazy<IUiControl> copyCountTextBox;
        public IUiControl CopyCountTextBox
        {
            get { return copyCountTextBox.Value; }
        }

        Lazy<IUiControl> mainFormCheckBox;
        public IUiControl MainFormCheckBox
        {
            get { return mainFormCheckBox.Value; }
        }

        Lazy<IUiControl> paperSizeComboBox;
        public IUiControl PaperSizeComboBox
        {
            get { return paperSizeComboBox.Value; }
        }

        // -----------------------------------------------------------------
        protected override void InitializeControls()
        {
            base.InitializeControls();

            printersComboBox = new Lazy<IUiControl>(() =>
            {
                // The picker's items come from the data source's Printers list, and it is
                // initialized with the Factory before its control is taken.
                EnumComboBoxUiModelPicker xcomboBox = new EnumComboBoxUiModelPicker(dataSource.Printers);
                xcomboBox.Initialize(Factory);

                IUiBindableControl comboBoxControl = xcomboBox.GetControl() as IUiBindableControl;
                // Binding to PrinterName makes the chosen printer's name flow into the data
                // source.
                comboBoxControl.SetBinding(dataSource, "PrinterName");

                // The caption is the translated text followed by a colon, for example "Printer:"
                // if the translation is "Printer".
                UiModelControl ret = GetControl("PrintersComboBox", string.Format("{0}:", Lang.GetString("Spausdintuvas")), comboBoxControl, comboBoxControl);
                ret.Resizable = true;
                return ret.GetControl();
            });

            // The four numeric fields share GetBindedTextBox, each bound to a different
            // data-source property, so they all get the same width and input length.
            topMarginTextBox = new Lazy<IUiControl>(() => GetBindedTextBox(Lang.GetString("Zemyn"), "PushDownMM"));
            leftMarginTextBox = new Lazy<IUiControl>(() => GetBindedTextBox(Lang.GetString("IDesine"), "PushRightMM"));
            bottomMarginTextBox = new Lazy<IUiControl>(() => GetBindedTextBox(Lang.GetString("LaisvosVietosApacioje"), "EmptySpaceFromBottomInMM"));
            copyCountTextBox = new Lazy<IUiControl>(() => GetBindedTextBox(Lang.GetString("KopijuSkaicius"), "PrintCopyCount"));

            mainFormCheckBox = new Lazy<IUiControl>(() =>
            {
                // This "check box" is a link button wrapped in a bindable panel docked to the
                // bottom, not a real check box.
                IUiControl returnButton = Factory.UserInterface.Buttons.Link;
                returnButton.Text = Lang.GetString("UseAsMainForm");
                returnButton.Click += (sender, e) =>
                {
                    // A click only ever sets the flag to true; nothing in this handler sets it
                    // back to false.
                    dataSource.IsMainForm = true;
                    // The null-conditional call means the click still sets IsMainForm when no
                    // handler is subscribed.
                    SetMainFormEvent?.Invoke(this, new EventArgs());
                };

                IUiContainer returnValue = Factory.UserInterface.Containers.BindablePanel;
                returnValue.AddControl(returnButton);
                returnValue.UiDockStyle = UiDockStyle.Bottom;

                return returnValue;
            });

            paperSizeComboBox = new Lazy<IUiControl>(() =>
            {
                PageSizeUiModelPicker xcomboBox = new PageSizeUiModelPicker();
                // The picker's default items are cleared so only A4 and Legal are offered, each
                // described by its enum name.
                xcomboBox.ListData.Clear();
                xcomboBox.ListData.Add(new KeyDescriptorPair<PaperKind>(PaperKind.A4, PaperKind.A4.ToString()));
                xcomboBox.ListData.Add(new KeyDescriptorPair<PaperKind>(PaperKind.Legal, PaperKind.Legal.ToString()));

                xcomboBox.Initialize(Factory);

                IUiPickerControl comboBoxControl = (IUiPickerControl)xcomboBox.GetControl();
                // The combo is bound to the "PageSize" property, and the control name used below
                // is also "PageSize".
                comboBoxControl.SetBinding(dataSource, "PageSize");

                UiModelControl ret = GetControl("PageSize", LangSys.GetString("DDS_LBL_PRNLIST_LAPODYDIS"), comboBoxControl, comboBoxControl);
                ret.Width = 100;
                return ret.GetControl();
            });


        }

        // -----------------------------------------------------------------
        public event EventHandler SetMainFormEvent;
        /// <summary>
        /// Creates an integer text box bound to the given property, 50 wide, with MaxLength 3, so
        /// typed values are limited to three characters, for example 250 but not 1000.
        /// </summary>
        IUiControl GetBindedTextBox(string caption, string property)
        {
            var txt = Factory.UserInterface.NumberBoxes.IntegerTextBox;
            txt.SetBinding(dataSource, property);

            txt.Width = 50;
            txt.MaxLength = 3;
            // The property name doubles as the control name, which is the same name
            // GetControlByDataSource passes for these fields.
            UiModelControl ret = GetControl(property, string.Format("{0}:", caption), txt, txt);
            return ret.GetControl();
        }

        // -----------------------------------------------------------------
        protected override Fendezo.Klevas.Core.Controls.IUiModelControl GetControlByDataSource(string dataSource)
        {
            // Names are compared case-insensitively. The request "PaperSize" is mapped to the
            // control named "PageSize". Each match reads the Lazy property, which builds the
            // control if needed.
            if (dataSource.Equals("PrinterName", StringComparison.OrdinalIgnoreCase))
                return GetControl("PrintersComboBox", "", PrintersComboBox, PrintersComboBox);

            if (dataSource.Equals("PushDownMM", StringComparison.OrdinalIgnoreCase))
                return GetControl("PushDownMM", "", TopMarginTextBox, TopMarginTextBox);

            if (dataSource.Equals("PushRightMM", StringComparison.OrdinalIgnoreCase))
                return GetControl("PushRightMM", "", LeftMarginTextBox, LeftMarginTextBox);

            if (dataSource.Equals("EmptySpaceFromBottomInMM", StringComparison.OrdinalIgnoreCase))
                return GetControl("EmptySpaceFromBottomInMM", "", BottomMarginTextBox, BottomMarginTextBox);

            if (dataSource.Equals("PrintCopyCount", StringComparison.OrdinalIgnoreCase))
                return GetControl("PrintCopyCount", "", CopyCountTextBox, CopyCountTextBox);

            if (dataSource.Equals("IsMainForm", StringComparison.OrdinalIgnoreCase))
                return GetControl("IsMainForm", "", MainFormCheckBox, MainFormCheckBox);

            if (dataSource.Equals("PaperSize", StringComparison.OrdinalIgnoreCase))
                return GetControl("PageSize", "", PaperSizeComboBox, PaperSizeComboBox);

            // An unrecognised data-source name yields null.
            return null;
        }

    }
}
