using System.Drawing;
using Fendezo.Muitine.IMdas;
using Fendezo.Muitine.IMdas.Descriptors;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// The block of a goods item of an IMDAS declaration that shows the first document of a list,
    /// with the button that opens the whole list.
    /// </summary>
    public class HxDocumentInfoUiModelDescriptor<T> : HxDocumentGroupUiModelDescriptor<DocumentInfoGroupUiModelController<T>> where T : DocumentInfoGroup, new()
    {
        public HxDocumentInfoUiModelDescriptor()
        {
        }

        public HxDocumentInfoUiModelDescriptor(DocumentInfoGroupUiModelController<T> controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            Caption = controller.GetFormCaption();
            base.InitializeComponents();
            Add(controller.ListButton, new Rectangle(148, 1, 60, 19));
            // DocVarious lies under the fields; it shows when the list has more than one entry.
            Add(controller.DocVarious, new Rectangle(2, 22, 206, 21));
            Add(controller.TypesPicker, new Rectangle(2, 22, 64, 19));
            Add(controller.ReferenceNumberTextBox, new Rectangle(68, 22, 138, 19));
        }
    }
}
