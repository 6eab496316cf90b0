/*
 * Binds the shared Hx document-info descriptor to DocumentInfoGroup and adds nothing of its own.
 * The controller-taking constructor only passes its controller on.
 */
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.Customs.BD
{
    public class HxPreviousDocumentUiModelDescriptor : HxDocumentInfoUiModelDescriptor<DocumentInfoGroup>
    {
        public HxPreviousDocumentUiModelDescriptor()
        {
        }

        public HxPreviousDocumentUiModelDescriptor(DocumentInfoGroupUiModelController<DocumentInfoGroup> controller) : base(controller)
        {
        }
    }
}
