using System.Drawing;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Vd;

namespace Fendezo.Muitine.Customs.Bd.Print
{
    /// <summary>
    /// The value declaration (VD) screen: its header page over the VD sheet.
    /// </summary>
    public class VdDocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<VdDocumentUiModelController>
    {
        public VdDocumentUiModelDescriptor(VdDocumentUiModelController controller) : base(controller)
        {
        }

        public VdDocumentUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(new VdHeader2UiModelDecriptor(controller), new Point(0, 0));
        }
    }
}
