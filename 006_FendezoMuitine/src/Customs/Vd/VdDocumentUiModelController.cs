using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Bd;

namespace Fendezo.Muitine.Customs.Vd
{
    public class VdDocumentUiModelController : BdDocumentPartUiModelController<BDDocument>
    {
        public VdDocumentUiModelController()
        {
        }

        public VdDocumentUiModelController(Factory factory, BDDocument dataSource) : base(null, factory, dataSource)
        {
        }
    }
}
