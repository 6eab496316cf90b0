/*
 * Lays out the warehouse edit form from the controller's controls. The base components come first.
 * Then each statement chains Add calls to fill one row, closed by a UiModelNextLine, and two
 * UiModelGroupSeparator headers open the guarantee section and the SVS section. Every Add passes
 * false, and the place of a control in this sequence decides its row and its order on the form.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// Edit layout of a warehouse: its identity, persons, guarantee and SVS connection.
    /// </summary>
    public class WarehousesUiModelDescriptor : UiModelDescriptor<WarehousesUiModelController>
    {
        public WarehousesUiModelDescriptor(WarehousesUiModelController controller)
            : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Each Add returns an object that takes further Add calls, which is how one statement
            // places several controls on the same row.
            Add(controller.CodeTextbox, false)
                .Add(controller.IsActiveCheckbox, false)
                .Add(new UiModelNextLine(), false);
            Add(controller.NameTextbox, false)
                .Add(new UiModelNextLine(), false);
            Add(controller.WarehouseCodePicker, false)
                .Add(controller.WarehouseTypePicker, false)
                .Add(controller.StorageProcedurePicker, false)
                .Add(new UiModelNextLine(), false);
            Add(controller.PermissionNoTextbox, false)
                .Add(controller.EoriTextbox, false)
                .Add(new UiModelNextLine(), false);
            Add(controller.AddressTextbox, false)
                .Add(new UiModelNextLine(), false);
            Add(controller.StoragePlaceTextbox, false)
                .Add(new UiModelNextLine(), false);
            Add(controller.HeadPersonTextbox, false)
                .Add(controller.ResponsiblePersonTextbox, false)
                .Add(new UiModelNextLine(), false);

            // The guarantee header text comes from a language lookup, while the SVS header below
            // is a literal.
            Add(new UiModelGroupSeparator(Lang.GetString("Garantijos")), false);
            // The guarantee rows hold the flag with its sum, then the start date with the start
            // and current sums, then the alert flag with its sum.
            Add(controller.IsGuaranteeCheck, false)
                .Add(controller.GuaranteeSum, false)
                .Add(new UiModelNextLine(), false);
            Add(controller.GuaranteeUseStartDate, false)
                .Add(controller.GuaranteeUseStartSum, false)
                .Add(controller.GuaranteeUseCurrentSum, false)
                .Add(new UiModelNextLine(), false);
            Add(controller.IsGuaranteeAlert, false)
                .Add(controller.GuaranteeAlertSum, false)
                .Add(new UiModelNextLine(), false);

            Add(new UiModelGroupSeparator("SVS"), false);
            // The SVS connection fields are added whatever the state of IsSVSWarehouse, since this
            // descriptor sets no condition on them.
            Add(controller.IsSVSWarehouse, false)
                .Add(new UiModelNextLine(), false);
            Add(controller.SVSHost, false)
                .Add(controller.SVSPort, false)
                .Add(controller.SVSDatabase, false)
                .Add(new UiModelNextLine(), false);
            Add(controller.SVSUserName, false)
                .Add(controller.SVSUserPasword, false)
                .Add(new UiModelNextLine(), false);
            // The last row has no UiModelNextLine, because nothing follows it.
            Add(controller.SVSSplitContainer, false)
                .Add(controller.SVSDeclarantFromUserDB, false);
        }
    }
}
