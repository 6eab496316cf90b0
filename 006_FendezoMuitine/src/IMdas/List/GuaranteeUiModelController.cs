/*
 * A row editor for GuaranteeGroup that only forwards its four constructors to the base controller.
 * It adds no controls or column mapping of its own.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.IMdas.Hx;

namespace Fendezo.Muitine.IMdas.List
{
    public class GuaranteeUiModelController : HxDocumentListItemUiModelController<GuaranteeGroup>
    {
        public GuaranteeUiModelController()
        {
        }

        public GuaranteeUiModelController(Factory factory, GuaranteeGroup dataSource, string caption = null) : base(factory, dataSource, caption)
        {
        }

        public GuaranteeUiModelController(Factory factory, HxDocumentListItemList<GuaranteeGroup> list, string caption = null) : base(factory, list, caption)
        {
        }

        public GuaranteeUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }
    }
}
