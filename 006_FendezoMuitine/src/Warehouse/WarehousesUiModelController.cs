/*
 * Builds the warehouse edit form's controls and keeps their enabled, editable and visible states
 * in step with the MsWarehouses record. Each control sits in a Lazy that InitializeControls
 * assigns and that is built on the first read of its public property. Changes to the storage
 * procedure picker, the guarantee check, the guarantee alert or the SVS checkbox call
 * UpdateScreenElements, which recomputes the dependent controls from dataSource. After each save,
 * MsWarehouses.RunGuaranteeCurrentSumUpdate recalculates the record's current guarantee sum.
 */
using System;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;

namespace Fendezo.Muitine.Warehouse;

public class WarehousesUiModelController : MuitineUiModelController<MsWarehouses>
{
    /// <summary>
    /// These Lazy fields stay null until InitializeControls assigns their factories. Reading a
    /// property before that call throws NullReferenceException.
    /// </summary>
    private Lazy<IUiControl> storageProcedurePicker;
    public IUiControl StorageProcedurePicker => storageProcedurePicker.Value;
    private Lazy<UiModelControl> permissionNoTextbox;
    public UiModelControl PermissionNoTextbox => permissionNoTextbox.Value;
    private Lazy<UiModelControl> codeTextbox;
    public UiModelControl CodeTextbox => codeTextbox.Value;
    private Lazy<UiModelControl> eoriTextbox;
    public UiModelControl EoriTextbox => eoriTextbox.Value;
    private Lazy<UiModelControl> nameTextbox;
    public UiModelControl NameTextbox => nameTextbox.Value;
    private Lazy<IUiControl> warehouseCodePicker;
    public IUiControl WarehouseCodePicker => warehouseCodePicker.Value;
    private Lazy<UiModelControl> addressTextbox;
    public UiModelControl AddressTextbox => addressTextbox.Value;
    private Lazy<UiModelControl> storagePlaceTextbox;
    public UiModelControl StoragePlaceTextbox => storagePlaceTextbox.Value;
    private Lazy<UiModelControl> headPersonTextbox;
    public UiModelControl HeadPersonTextbox => headPersonTextbox.Value;
    private Lazy<UiModelControl> responsiblePersonTextbox;
    public UiModelControl ResponsiblePersonTextbox => responsiblePersonTextbox.Value;
    private Lazy<UiModelControl> isActiveCheckbox;
    public UiModelControl IsActiveCheckbox => isActiveCheckbox.Value;
    private Lazy<UiModelControl> isGuaranteeCheck;
    public UiModelControl IsGuaranteeCheck => isGuaranteeCheck.Value;
    private Lazy<IUiControl> guaranteeSum;
    public IUiControl GuaranteeSum => guaranteeSum.Value;
    private Lazy<IUiControl> guaranteeUseStartSum;
    public IUiControl GuaranteeUseStartSum => guaranteeUseStartSum.Value;
    private Lazy<IUiControl> guaranteeUseStartDate;
    public IUiControl GuaranteeUseStartDate => guaranteeUseStartDate.Value;
    private Lazy<IUiControl> guaranteeUseCurrentSum;
    public IUiControl GuaranteeUseCurrentSum => guaranteeUseCurrentSum.Value; 
    private Lazy<UiModelControl> isGuaranteeAlert;
    public UiModelControl IsGuaranteeAlert => isGuaranteeAlert.Value;
    private Lazy<IUiControl> guaranteeAlertSum;
    public IUiControl GuaranteeAlertSum => guaranteeAlertSum.Value;
    private Lazy<UiModelControl> isSVSWarehouse;
    public UiModelControl IsSVSWarehouse => isSVSWarehouse.Value;
    private Lazy<UiModelControl> svsHost;
    public UiModelControl SVSHost => svsHost.Value;
    private Lazy<UiModelControl> svsPort;
    public UiModelControl SVSPort => svsPort.Value;
    private Lazy<UiModelControl> svsDatabase;
    public UiModelControl SVSDatabase => svsDatabase.Value;
    private Lazy<UiModelControl> svsUserName;
    public UiModelControl SVSUserName => svsUserName.Value;
    private Lazy<UiModelControl> svsUserPasword;
    public UiModelControl SVSUserPasword => svsUserPasword.Value;
    private Lazy<UiModelControl> svsSplitContainer;
    public UiModelControl SVSSplitContainer => svsSplitContainer.Value;

    
    private Lazy<UiModelControl> svsDeclarantFromUserDB;
    public UiModelControl SVSDeclarantFromUserDB => svsDeclarantFromUserDB.Value;


    public WarehousesUiModelController() { }
    /// <summary>
    /// Prepares the data source's document items for editing once the base constructor has set up
    /// dataSource. The parameterless constructor skips this step.
    /// </summary>
    public WarehousesUiModelController(Factory factory, IOrmDataRow dataEngine)
        : base(factory, dataEngine)
    {
        dataSource.PrepareIDocumentItemsForEdit();
    }

    protected override void InitializeControls()
    {
        base.InitializeControls();
        // The last predicate leaves WarehouseProcedure.All out of the choices. ValueChanged is
        // wired inside the factory, so the refresh handler exists only after
        // StorageProcedurePicker is first read.
        storageProcedurePicker = new(() =>
        {
            UiModelControl picker = GetEnumPicker<WarehouseProcedure>(Lang.GetString("TaikomaProcedura"),
                dataSource,
                nameof(MsWarehouses.StorageProcedure),
                name => name.ToTitle(),
                280, false, name => name != WarehouseProcedure.All);

            IUiControl value = picker.GetControl();

            picker.ValueChanged += (sender) => UpdateScreenElements();
            return value;
        });
        // Text fields pass true as the last GetModelControlEx argument and checkboxes pass false.
        // The number, date and picker fields are not wrapped by GetModelControlEx and are exposed
        // as IUiControl instead.
        permissionNoTextbox = new(() => GetModelControlEx("LeidimoNr",
            () => GetDocumentUpperCaseTextBox(dataSource.PermissionNo, 0, 180), true));

        codeTextbox = new(() => GetModelControlEx("SteigejoImonesKodas",
            () => GetDocumentUpperCaseTextBox(dataSource.Code, 0, 150), true));

        eoriTextbox = new(() => GetModelControlEx("EORIKodas",
            () => GetDocumentUpperCaseTextBox(dataSource.Eori, 0, 130), true));

        nameTextbox = new(() => GetModelControlEx(nameof(MsWarehouses.Name),
            () => GetDocumentTextBox(dataSource.Name), true));

        warehouseCodePicker = new(() => GetDocumentPicker(dataSource.WarehouseCode, 0, 60));

        addressTextbox = new(() => GetModelControlEx("Adresas",
            () => GetDocumentTextBox(dataSource.Address), true));

        storagePlaceTextbox = new(() => GetModelControlEx("PrekiuSaugojimoVieta",
            () => GetDocumentTextBox(dataSource.StoragePlace), true));

        headPersonTextbox = new(() => GetModelControlEx("Vadovas",
            () => GetDocumentTextBox(dataSource.HeadPerson), true));

        responsiblePersonTextbox = new(() => GetModelControlEx("IgaliotasAsmuo",
            () => GetDocumentTextBox(dataSource.ResponsiblePerson), true));

        isActiveCheckbox = new(() => GetModelControlEx("Aktyvus",
            () => GetDocumentCheckBox(dataSource.IsActive), false));

        isGuaranteeCheck = new(() => GetModelControlEx("Aktyvi",
            () => GetDocumentCheckBox(dataSource.IsGuaranteeCheck), false));

        // These guarantee amount and date controls are plain controls. UpdateScreenElements
        // toggles their Enabled flag rather than IsEditMode.
        guaranteeSum = new(() => GetDocumentNumberTextBox(dataSource.GuaranteeSum));

        guaranteeUseStartSum = new(() => GetDocumentNumberTextBox(dataSource.GuaranteeUseStartSum));

        guaranteeUseStartDate = new(() => GetDocumentDateBox(dataSource.GuaranteeUseStartDate, 0, 80));

        guaranteeUseCurrentSum = new(() => GetDocumentNumberTextBox(dataSource.GuaranteeUseCurrentSum));

        isGuaranteeAlert = new(() => GetModelControlEx("IspetiKaiGarantijosLiks",
            () => GetDocumentCheckBox(dataSource.IsGuaranteeAlert, 0, 100), false));

        guaranteeAlertSum = new(() => GetDocumentNumberTextBox(dataSource.GuaranteeAlertSum, 0, 100));

        isSVSWarehouse = new(() => GetModelControlEx("ConnectToSVS",
            () => GetDocumentCheckBox(dataSource.IsSVSWarehouse), false));

        svsHost = new(() => GetModelControlEx("Serveris",
            () => GetDocumentTextBox(dataSource.SVSHost, 0, 200), true));

        svsPort = new(() => GetModelControlEx("Portas",
            () => GetDocumentIntegerTextBox(dataSource.SVSPort, 0, 50), true));

        svsDatabase = new(() => GetModelControlEx("Servisas",
            () => GetDocumentTextBox(dataSource.SVSDatabase, 0, 200), true));

        svsUserName = new(() => GetModelControlEx("Vartotojas",
            () => GetDocumentTextBox(dataSource.SVSUserName, 0, 200), true));

        svsUserPasword = new(() => GetModelControlEx("Slaptazodis",
            () => GetDocumentTextBox(dataSource.SVSUserPasword, 0, 200), true));

        svsSplitContainer = new(() => GetModelControlEx("SVSFirstGoodsId",
            () => GetDocumentCheckBox(dataSource.SVSSplitContainer), false));

        svsDeclarantFromUserDB = new(() => GetModelControlEx("SVSFromDeclarantDataBase",
            () => GetDocumentCheckBox(dataSource.SVSDeclarantFromUserDB), false));

        // This factory is assigned after the others, although its field is declared below the
        // method. UpdateScreenElements calls UpdateBinding on it on every refresh, so the first
        // refresh builds the picker.
        warehouseTypePicker = new(() => GetDocumentPicker(dataSource.WarehouseType, 0, 30));

        // Reading these three properties forces their Lazy factories to run now. The checkboxes
        // therefore exist, with handlers attached, before any user change.
        IsGuaranteeCheck.ValueChanged += (sender) => UpdateScreenElements();
        IsGuaranteeAlert.ValueChanged += (sender) => UpdateScreenElements();
        IsSVSWarehouse.ValueChanged += (sender) => UpdateScreenElements();
    }

    private Lazy<IUiBindableControl> warehouseTypePicker;
    public IUiBindableControl WarehouseTypePicker => warehouseTypePicker.Value;

    /// <summary>
    /// Recomputes every dependent control from the record's current values rather than from the
    /// event sender, so it can run at any time after InitializeControls. Reading each property also
    /// builds any control not created yet.
    /// </summary>
    public override void UpdateScreenElements()
    {
        base.UpdateScreenElements();

        WarehouseTypePicker.UpdateBinding();

        // The guarantee fields follow IsGuaranteeCheck. The alert sum needs both flags: a true
        // check with a false alert hides it, and a false check hides it whatever the alert flag
        // holds.
        GuaranteeSum.Enabled = dataSource.IsGuaranteeCheck.Value;
        GuaranteeUseStartSum.Enabled = dataSource.IsGuaranteeCheck.Value;
        GuaranteeUseStartDate.Enabled = dataSource.IsGuaranteeCheck.Value;
        GuaranteeUseCurrentSum.Enabled = dataSource.IsGuaranteeCheck.Value;
        IsGuaranteeAlert.IsEditMode = dataSource.IsGuaranteeCheck.Value;
        GuaranteeAlertSum.Visible = dataSource.IsGuaranteeCheck.Value && dataSource.IsGuaranteeAlert.Value;

        // The SVS connection fields are editable only while IsSVSWarehouse is true.
        SVSHost.IsEditMode = dataSource.IsSVSWarehouse.Value;
        SVSPort.IsEditMode = dataSource.IsSVSWarehouse.Value;
        SVSDatabase.IsEditMode = dataSource.IsSVSWarehouse.Value;
        SVSUserName.IsEditMode = dataSource.IsSVSWarehouse.Value;
        SVSUserPasword.IsEditMode = dataSource.IsSVSWarehouse.Value;
        SVSSplitContainer.IsEditMode = dataSource.IsSVSWarehouse.Value;
        SVSDeclarantFromUserDB.IsEditMode = dataSource.IsSVSWarehouse.Value;
    }

    protected override void AfterSave()
    {
        base.AfterSave();
        // This runs after the base save completes, so the recalculation works on the saved
        // DataSource.
        MsWarehouses.RunGuaranteeCurrentSumUpdate(DataSource);
    }
}
