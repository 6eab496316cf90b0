using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Reports.QueryReport
{
    /// <summary>
    /// The balancing message: the declaration and document it is made for, the goods rows with
    /// their 547 documents, and the mass and package totals.
    /// </summary>
    public class LB20UiModelDescriptor : UiModelDescriptor<NewMdasMessagesUiModelController>
    {
        public LB20UiModelDescriptor()
        {
        }

        public LB20UiModelDescriptor(NewMdasMessagesUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(controller.LrnTextBox).Add(controller.MrnTextBox).Add(new UiModelNextLine());
            Add(controller.DocNrTextBox).Add(controller.DocDateTextBox).Add(new UiModelNextLine());
            Add(controller.GoodsListSplitter, true);
            Add(controller.LBrutoCheckBox).Add(controller.BrutoTextBox).Add(new UiModelNextLine());
            Add(controller.AllBrutoTextBox).Add(controller.AllNumberOfPiecesTextBox).Add(new UiModelNextLine());
        }
    }
}
