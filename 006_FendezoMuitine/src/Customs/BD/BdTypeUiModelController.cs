/*
 * Drives the dialog where the kind and procedure options of a BD customs document are chosen, and
 * lays out that dialog. The controller builds each control lazily on first access. Most controls
 * bind to fields of the BDHeader data source, and two bind to the controller's own AskBdType and
 * SaveSettings properties. InitializeControls must run before any control property is read,
 * because it creates the Lazy factories and takes a snapshot of four header values. Save checks
 * the header against that snapshot, validates, saves, and can copy the chosen values into customs
 * module parameters. The descriptor arranges the controls in rows and sets their tab order once
 * the window handle exists.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.BD.Header;
using System;
using System.Text;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Application;
using System.Reflection.Emit;

namespace Fendezo.Muitine.Customs.Bd
{
    public class BdTypeUiModelController : MuitineUiModelController<BDHeader>
    {
        /// <summary>
        /// Every Lazy field stays null until InitializeControls assigns it, so reading the matching
        /// property before then throws a NullReferenceException.
        /// </summary>
        private Lazy<UiModelControl> askBdTypeCheckBox;
        private Lazy<UiModelControl> d001Picker;
        private Lazy<UiModelControl> d003CheckBox;
        private Lazy<UiModelControl> d004CheckBox;
        private Lazy<UiModelControl> d005CheckBox;
        private Lazy<UiModelControl> d371Picker;
        private Lazy<UiModelControl> isBisCheckBox;
        private Lazy<UiModelControl> isMuitSandCheckBox;
        private Lazy<UiModelControl> isNctsCheckBox;
        private Lazy<UiModelControl> isPeriodicCheckBox;
        private Lazy<IUiBindableControl> procedureTypePicker;
        private Lazy<UiModelControl> saveToParametersCheckBox;
        private Lazy<UiModelControl> isUsedIE007CheckBox;

        /// <summary>
        /// Snapshot of D001, Ds4, D004 and D003 taken in InitializeControls; Save compares the
        /// current values with it to decide whether the user must confirm.
        /// </summary>
        string diffType = null;
        int ds4Type = 0;
        bool ds04Type = false;
        bool ds03Type = false;

        public BdTypeUiModelController() { }

        public BdTypeUiModelController(Factory factory, BDHeader dataSource) : base(factory, dataSource)
        {
        }

        public UiModelControl UsedIE007CheckBox => isUsedIE007CheckBox.Value;
        /// <summary>
        /// Bound to AskBdTypeCheckBox and loaded from the customs module parameter, where it is
        /// stored as 1 or 0.
        /// </summary>
        public bool AskBdType { get; set; }
        public UiModelControl AskBdTypeCheckBox => askBdTypeCheckBox.Value;
        public UiModelControl D001Picker => d001Picker.Value;

        public UiModelControl D003CheckBox => d003CheckBox.Value;
        public UiModelControl D004CheckBox => d004CheckBox.Value;
        public UiModelControl D005CheckBox => d005CheckBox.Value;
        public UiModelControl D371Picker => d371Picker.Value;
        public UiModelControl IsBisCheckBox => isBisCheckBox.Value;
        public UiModelControl IsMuitSandCheckBox => isMuitSandCheckBox.Value;

        public UiModelControl IsNctsCheckBox => isNctsCheckBox.Value;

        public UiModelControl IsPeriodicCheckBox => isPeriodicCheckBox.Value;
        public IUiBindableControl ProcedureTypePicker => procedureTypePicker.Value;

        /// <summary>
        /// InitializeControls resets this to false, so the user must tick it again every time the
        /// dialog is set up.
        /// </summary>
        public bool SaveSettings { get; set; }

        public UiModelControl SaveToParametersCheckBox => saveToParametersCheckBox.Value;

        public override async Task Save()
        {
            try
            {
                await Task.CompletedTask;
                // Example: D001 "IM" with a blank D3711 throws, and the catch below shows the
                // message; any other D001 value skips this check.
                if (string.IsNullOrWhiteSpace(dataSource.D3711Field.Value) && (dataSource.D001.Value == "IM" || dataSource.D001.Value == "EK"))
                    throw new Klevas.Core.Orm.OrmIntegrityException(Lang.GetString("NenurodytaProcedura"));

                // A simplification type is required when D003 or IsPeriodic is set, unless D001 is
                // "TR".
                if ((dataSource.D003.Value || dataSource.IsPeriodic) && string.IsNullOrWhiteSpace(dataSource.SimplificationType) && dataSource.D001.Value != "TR")
                    throw new Klevas.Core.Orm.OrmIntegrityException(Lang.GetString("NenurodytasSupaprastinimoTipas"));
                // Because && binds tighter than ||, the save goes ahead in three cases:
                // prepare-data is running; all four snapshot values still match; or prepare-data
                // is not running, at least one value differs and the user answers Yes to the
                // warning. Example: snapshot "IM", current "EK", not executing, so the warning
                // appears, and any answer other than Yes silently skips the save.
                if (dataSource.Bd.IsPrepareDataExecuting || dataSource.Bd.IsPrepareDataExecuting || diffType == dataSource.D001.Value && ds4Type == dataSource.Ds4.Value && ds04Type == dataSource.D004.Value && ds03Type == dataSource.D003.Value || (!dataSource.Bd.IsPrepareDataExecuting && (ds4Type != dataSource.Ds4.Value || diffType != dataSource.D001.Value || ds04Type != dataSource.D004.Value || ds03Type != dataSource.D003.Value) && UiWarnBox.Show(Lang.GetString("PasikeisLaukaiArKeisite"), Klevas.LangSys.GetString("CMD_TESTI_NUTRAUKTI"), Klevas.LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Stop) == UiDialogResult.Yes))
                {
                    // Reading .Value also creates the procedure picker if it does not exist yet,
                    // before focus moves to it.
                    d371Picker.Value.Control.Focus();
                    await base.Save();
                    // Runs after base.Save and checks IsSaveActionSuccess itself, so parameters
                    // are written only after a successful save.
                    SaveToParameters();
                }
            }
            catch (Exception ex)
            {
                // Both validation exceptions and save errors end here. Save does not rethrow them,
                // so callers still get a completed task when validation fails.
                UiExceptionBox.Show(ex);
            }
        }

        private void SaveToParameters()
        {
            if (!IsSaveActionSuccess) return;
            var customsModule = MuitineApplication.Environment.CustomsModule;
            // Written on every successful save, whether or not SaveSettings is ticked.
            customsModule._AllwaysAskBDtype.Value = AskBdType ? 1 : 0;
            // The document defaults are overwritten only when the user ticked the
            // save-to-parameters checkbox.
            if (SaveSettings)
            {
                customsModule._defa_d013.Value = dataSource.D001.Value;
                customsModule._defa_D3711.Value = dataSource.D3711Field.Value;
                customsModule._defa_D3712.Value = dataSource.D3712Field.Value;
                customsModule._defa_D003.Value = dataSource.D003.Value;
                customsModule._defa_D004.Value = dataSource.D004.Value;
                customsModule._defa_D005.Value = dataSource.D005.Value;
                customsModule._defa_NCTS.Value = dataSource.IsNtks.Value;
                customsModule._defa_ds4.Value = dataSource.Ds4.Value;
                customsModule._defa_SUPTIP.Value = dataSource.SimplificationType.Value;
            }
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // The snapshot is taken after base.InitializeControls, from the values the dialog
            // opens with.
            diffType = dataSource.D001.Value;
            ds4Type = dataSource.Ds4.Value;
            ds04Type = dataSource.D004.Value;
            ds03Type = dataSource.D003.Value;

            AskBdType = MuitineApplication.Environment.CustomsModule._AllwaysAskBDtype.Value == 1;
            SaveSettings = false;
            procedureTypePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.SimplificationType));

            d001Picker = new Lazy<UiModelControl>(() => GetModelControlEx("BDRinkinys",
 () =>
 {
     var control = GetDocumentPicker(dataSource.D001);
     (control as IUiControl).Leave += (sender, e) => { dataSource.D001.UpdateDependantItems(); D371Picker.Edit.IsEditMode = dataSource.D3711Field.IsEnabled; IsNctsCheckBox.Edit.Enabled = true; D005CheckBox.Edit.Enabled = dataSource.D005.IsEnabled; D004CheckBox.Edit.Enabled = dataSource.D004.IsEnabled; D003CheckBox.Edit.Enabled = dataSource.D003.IsEnabled; ProcedureTypePicker.Enabled = dataSource.D003.IsEnabled; IsPeriodicCheckBox.Edit.Enabled = dataSource.IsPeriodic.IsEnabled; UsedIE007CheckBox.Edit.Enabled = dataSource.IsUsedIE07.IsEnabled; };
     return control;
 }));
            isNctsCheckBox = new Lazy<UiModelControl>(() => GetModelControlEx("VeiklosTestinumas", () => GetContinuityProcedureCheckBox()));
            // Puts the D003 checkbox and ProcedureTypePicker together under an empty label; the
            // checkbox text comes from its own caption instead.
            d003CheckBox = new Lazy<UiModelControl>(() => GetDoubeModelControlEx("",
  () => { var d003Checkbox = GetDocumentCheckBox(dataSource.D003); d003Checkbox.Caption = Lang.GetString("SupaprastintaProced"); return d003Checkbox; }, () => ProcedureTypePicker));
            d004CheckBox = new Lazy<UiModelControl>(() => GetModelControlEx("SupaprastintaProcedAsmensPageidVietoje", () => GetDocumentCheckBox(dataSource.D004)));
            d005CheckBox = new Lazy<UiModelControl>(() => GetModelControlEx("BZUPIsankstinis", () => GetDocumentCheckBox(dataSource.D005)));
            d371Picker = new Lazy<UiModelControl>(() => GetDoubeModelControlEx("ProceduraL37", () => GetDocumentPicker(dataSource.D3711Field), () => GetDocumentPicker(dataSource.D3712Field)));
            isBisCheckBox = new Lazy<UiModelControl>(() => GetModelControlEx("BisSuPapildLapais", () => GetDocumentButtonCheckBox(dataSource.IsBis, width: 130)));
            isMuitSandCheckBox = new Lazy<UiModelControl>(() => GetModelControlEx("SndMuitSandeliav", () => GetDocumentButtonCheckBox(dataSource.IsMuitSand, width: 130)));
            isPeriodicCheckBox = new Lazy<UiModelControl>(() => GetModelControlEx("Periodine", () => GetDocumentCheckBox(dataSource.IsPeriodic)));
            isUsedIE007CheckBox = new Lazy<UiModelControl>(() => GetModelControlEx("ItrauktiIgaliotoGavejoRegistra", () => GetDocumentCheckBox(dataSource.IsUsedIE07)));
            // Binds by property name via nameof, so renaming AskBdType keeps the binding intact.
            askBdTypeCheckBox = new Lazy<UiModelControl>(() => GetModelControlEx("KuriantNaujaDokumentaKlausti", () => GetBindableControl(this, nameof(AskBdType), () => Factory.UserInterface.CheckBoxes.CheckBox)));
            saveToParametersCheckBox = new Lazy<UiModelControl>(() => GetModelControlEx("IssaugotiNustatymusKaipParametrus", () => GetBindableControl(this, nameof(SaveSettings), () => Factory.UserInterface.CheckBoxes.CheckBox)));
        }

        /// <summary>
        /// Binds to the Bd object's IsContinuityProcedure field, not to a BDHeader field.
        /// </summary>
        IUiBindableControl GetContinuityProcedureCheckBox() => GetDocumentCheckBox(dataSource.Bd.IsContinuityProcedure);
    }

    public class BdTypeUiModelDescriptor : UiModelDescriptor<BdTypeUiModelController>
    {
        public BdTypeUiModelDescriptor(BdTypeUiModelController controller) : base(controller)
        {
        }

        /// <summary>
        /// Read during InitializeComponents. When true, the separator and the save-to-parameters
        /// checkbox are left out, so it must be set before the layout is built.
        /// </summary>
        public bool IsParametersMode { get; set; } = false;

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Each of the first two rows holds a main control, a text item added with the argument
            // 1 ("Rusis" here, empty on the next row), a side checkbox, and then a line break.
            Add(controller.D001Picker).Add(Lang.GetString("Rusis"), 1).Add(controller.IsBisCheckBox).Add(new UiModelNextLine());
            Add(controller.D371Picker).Add("", 1).Add(controller.IsMuitSandCheckBox).Add(new UiModelNextLine());
            // The remaining checkboxes are added with the argument 3, and each is followed by a
            // line break, so every one gets its own row.
            Add(controller.IsNctsCheckBox, 3).Add(new UiModelNextLine());
            Add(controller.D005CheckBox, 3).Add(new UiModelNextLine());
            Add(controller.D004CheckBox, 3).Add(new UiModelNextLine());
            Add(controller.D003CheckBox, 3).Add(new UiModelNextLine());
            Add(controller.IsPeriodicCheckBox, 3).Add(new UiModelNextLine());
            Add(controller.UsedIE007CheckBox, 3).Add(new UiModelNextLine());
            // A simple group starts after the document options and holds the dialog-level
            // checkboxes.
            Add(new UiModelGroupSimple());
            Add(controller.AskBdTypeCheckBox);
            if (!IsParametersMode)
            {
                Add(new UiModelGroupSeparator());
                Add(controller.SaveToParametersCheckBox);
            }
        }

        public override IUiControl GetControl()
        {
            var result = base.GetControl();
            // Tab order is applied when the handle is created, after the controls exist, rather
            // than while the layout is being built.
            result.HandleCreated += (sender, e) => SetTabOrder();
            return result;
        }

        private void SetTabOrder()
        {
            // Bis and MuitSand get the last indices, 8 and 9, even though they sit on the first
            // two rows. AskBdType and SaveToParameters get no index here.
            controller.D001Picker.TabIndex = 0;
            controller.D371Picker.TabIndex = 1;
            controller.IsNctsCheckBox.TabIndex = 2;
            controller.D005CheckBox.TabIndex = 3;
            controller.D004CheckBox.TabIndex = 4;
            controller.D003CheckBox.TabIndex = 5;
            controller.IsPeriodicCheckBox.TabIndex = 6;
            controller.UsedIE007CheckBox.TabIndex = 7;
            controller.IsBisCheckBox.TabIndex = 8;
            controller.IsMuitSandCheckBox.TabIndex = 9;
        }
    }
}
