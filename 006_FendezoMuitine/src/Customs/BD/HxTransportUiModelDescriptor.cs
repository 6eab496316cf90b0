/*
 * Binds the shared Hx document-info descriptor to TransportDocumentInfoGroup and adds nothing. The
 * controller constructor only passes its controller on.
 */
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.Customs.BD
{
    public class HxTransportUiModelDescriptor : HxDocumentInfoUiModelDescriptor<TransportDocumentInfoGroup>
    {
        public HxTransportUiModelDescriptor()
        {
        }

        public HxTransportUiModelDescriptor(DocumentInfoGroupUiModelController<TransportDocumentInfoGroup> controller) : base(controller)
        {
        }
    }
}
