using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.IMdas.Hx;

namespace Fendezo.Muitine.IMdas.List
{
    public class TaxBaseInfoGroupUiModelController : HxDocumentListItemUiModelController<TaxBaseInfoGroup>
    {
        public TaxBaseInfoGroupUiModelController()
        {
        }

        public TaxBaseInfoGroupUiModelController(Factory factory, TaxBaseInfoGroup dataSource, string caption = null) : base(factory, dataSource, caption)
        {
        }

        public TaxBaseInfoGroupUiModelController(Factory factory, HxDocumentListItemList<TaxBaseInfoGroup> list, string caption = null) : base(factory, list, caption)
        {
        }

        public TaxBaseInfoGroupUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }
    }
}
