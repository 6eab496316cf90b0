/*
 * Builds the layout of the VD header's additional relations panel from controls that
 * VdHeaderUiModelController supplies.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Vd;

namespace Fendezo.Muitine.Customs.BD.VDHeader
{
    /// <summary>
    /// One row for each relation (a) to (h): its check box, then its caption.
    /// </summary>
    public class v07AQAdditionalUiModelDescriptor : UiModelDescriptor<VdHeaderUiModelController>
    {
        /// <summary>
        /// Hands the controller to the base; InitializeComponents reads it for every row.
        /// </summary>
        public v07AQAdditionalUiModelDescriptor(VdHeaderUiModelController controller) : base(controller)
        {
        }

        public v07AQAdditionalUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            // The base components are added first, so these rows come after them.
            base.InitializeComponents();

            // Each chain adds the check box, its text box and a UiModelNextLine that closes the
            // row, so the pairs stack from a to h in this order.
            Add(controller.ChaCheckBox).Add(controller.ChaTextBox).Add(new UiModelNextLine());
            Add(controller.ChbCheckBox).Add(controller.ChbTextBox).Add(new UiModelNextLine());
            Add(controller.ChcCheckBox).Add(controller.ChcTextBox).Add(new UiModelNextLine());
            Add(controller.ChdCheckBox).Add(controller.ChdTextBox).Add(new UiModelNextLine());
            Add(controller.CheCheckBox).Add(controller.CheTextBox).Add(new UiModelNextLine());
            Add(controller.ChfCheckBox).Add(controller.ChfTextBox).Add(new UiModelNextLine());
            Add(controller.ChgCheckBox).Add(controller.ChgTextBox).Add(new UiModelNextLine());
            Add(controller.ChhCheckBox).Add(controller.ChhTextBox).Add(new UiModelNextLine());
        }
    }
}
