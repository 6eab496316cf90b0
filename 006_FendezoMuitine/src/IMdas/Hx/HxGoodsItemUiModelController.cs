using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// Screen model of the transport document data of a manifest item (the goods of one transport document).
    /// </summary>
    public class HxGoodsItemUiModelController : HxDocumentGroupUiModelController<TransportDocumentDataGroup>
    {
        public HxGoodsItemUiModelController()
        {
        }

        public HxGoodsItemUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }
    }
}
