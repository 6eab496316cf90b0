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
    public class HxPackagingUiModelDescriptor : HxDocumentGroupUiModelDescriptor<PackagingUiModelController>
    {
        public HxPackagingUiModelDescriptor()
        {
        }

        public HxPackagingUiModelDescriptor(PackagingUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            Caption = controller.GetFormCaption();
            // The list button is added first, so it lies over the caption, which keeps the group's
            // 75 of the row (the procedure group begins there).
            Add(controller.ListButton, new Rectangle(13, 1, 60, 19));
            base.InitializeComponents();
            LastAddedControl.AutoSize = false;
            LastAddedControl.Width = 71;
            // DocVarious lies under the fields; it shows when the list has more than one entry.
            Add(controller.DocVarious, new Rectangle(2, 22, 71, 21));
            Add(controller.NumberOfPackagesTextBox, new Rectangle(2, 22, 71, 19));
        }
    }
}
