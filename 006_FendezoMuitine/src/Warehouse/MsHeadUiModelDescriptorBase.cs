/*
 * An abstract layout for head edit models. In order, it builds a warehouse section, a group for
 * the originating declaration, procedure fields and an owner section. Subclasses supply the
 * caption for the declaration group and may insert controls through two virtual hooks, one after
 * the warehouse row and one after the procedure fields. Edit mode is set on the controller before
 * the base components are initialized.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Controls;
using System.Text;

namespace Fendezo.Muitine.Warehouse
{
    public abstract class MsHeadUiModelDescriptorBase<T> : UiModelDescriptor<T> where T : IMsHeadUiModelControllerBase, new()
    {
        /// <summary>
        /// Caption of the separator that opens the originating declaration group, supplied by each
        /// subclass.
        /// </summary>
        protected abstract string OriginDocumentCaption { get; }

        public MsHeadUiModelDescriptorBase(T controller) : base(controller)
        {

        }

       
        protected override void InitializeComponents()
        {
            controller.IsEditMode = true;

            base.InitializeComponents();

            // The procedure picker is removed from the tab order, the owner EORI text box is fixed
            // at 120 wide and the EORI picker is made resizable before these controls are added
            // below.
            controller.ProcedurePicker.TabStop = false;
            controller.OwnerControls.EoriNrTextBox.Width = 120;
            controller.OwnerControls.EoriNoPicker.Resizable = true;

            //Sandėlys
            Add(controller.CreatedCaptionTextBox, false)
                .Add(controller.ConsignmentDateBox, false)
                .Add(controller.CurrencyCaptionTextBox, false)
                .Add(controller.CurrencyTextBox, false)
                .Add(controller.ReferenceTextBox, false)
                .Add(new UiModelNextLine(), false);

            Add(controller.WarehouseDescriptionTextbox, 4, false);
            // The warehouse change button is offered only while the head has no related
            // consignments.
            if (!controller.DataSource.HasRelatedConsignments)
                Add(controller.WarehouseChangeButton, false);

            // Runs after the warehouse row and before the declaration separator, so whatever a
            // subclass adds appears in the warehouse section.
            AddAdditionalControls();

            Add(new UiModelGroupSeparator(OriginDocumentCaption), false);

            //Pirmine deklaracija
            Add(controller.DeclarationCodePicker, false)
                .Add(controller.DeclarationMrnTextBox, false)
                .Add(controller.DeclarationDateBox, 5, false)
                .Add(controller.DeclarationLrnTextBox, false)
                .Add(new UiModelNextLine(), false);
            Add(new UiModelGroupSimple(), false);

            Add(controller.ProcedureCaptionBox, false)
                .Add(controller.ProcedureRequestedTextBox, false)
                .Add(controller.ProcedurePreviousTextBox, false);

            // The returned descriptor is ignored here. The hook places extra fields after the
            // procedure boxes and before the owner section.
            AddAdditionalDeclarationFields();


            // Savininkas
            Add(new UiModelGroupSeparator(Lang.GetString("Savininkas")), false);
            Add(controller.MultipleOwnersCheckBox, false)
                .Add(controller.OwnerControls.EoriNoPicker, false);
            Add(new UiModelNextLine(), false)
                .Add(controller.OwnerControls.Title1EditTextBox, false);
        }

        protected virtual void AddAdditionalControls()
        {

        }

        /// <summary>
        /// The default adds nothing and returns this, so overrides can chain Add calls and then
        /// return.
        /// </summary>
        protected virtual UiModelDescriptor<T> AddAdditionalDeclarationFields()
        {
            return this;
        }
    }
}
