using System.Drawing;
using Fendezo.Muitine.IMdas;
using Fendezo.Muitine.IMdas.Descriptors;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// The block of a goods item of an IMDAS declaration that shows the first entry of a list,
    /// with the button that opens the whole list.
    /// </summary>
    public class HxInformationUiModelDescriptor : HxDocumentGroupUiModelDescriptor<AdditionalInformationUiModelController<AdditionalInformationGroup>>
    {
        public HxInformationUiModelDescriptor()
        {
        }

        public HxInformationUiModelDescriptor(AdditionalInformationUiModelController<AdditionalInformationGroup> controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            Caption = controller.GetFormCaption();
            base.InitializeComponents();
            Add(controller.ListButton, new Rectangle(148, 1, 60, 19));
            // DocVarious lies under the fields; it shows when the list has more than one entry.
            Add(controller.DocVarious, new Rectangle(2, 22, 206, 21));
            Add(controller.CodePicker, new Rectangle(2, 22, 64, 19));
            Add(controller.TextTextBox, new Rectangle(68, 22, 138, 19));
        }
    }
}
