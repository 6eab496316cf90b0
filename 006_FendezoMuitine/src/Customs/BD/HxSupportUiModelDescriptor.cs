/*
 * Binds the shared Hx document-info descriptor to DocumentInfoGroup and adds nothing. The
 * controller constructor only passes its controller to the base.
 */
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.Customs.BD
{
    public class HxSupportUiModelDescriptor : HxDocumentInfoUiModelDescriptor<DocumentInfoGroup>
    {
        public HxSupportUiModelDescriptor()
        {
        }

        public HxSupportUiModelDescriptor(DocumentInfoGroupUiModelController<DocumentInfoGroup> controller) : base(controller)
        {
        }
    }
}
