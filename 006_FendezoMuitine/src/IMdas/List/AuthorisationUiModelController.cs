using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.IMdas.Hx;

namespace Fendezo.Muitine.IMdas.List
{
    public class AuthorisationUiModelController : HxDocumentListItemUiModelController<AuthorisationGroup>
    {
        public AuthorisationUiModelController()
        {
        }

        public AuthorisationUiModelController(Factory factory, AuthorisationGroup dataSource, string caption = null) : base(factory, dataSource, caption)
        {
        }

        public AuthorisationUiModelController(Factory factory, HxDocumentListItemList<AuthorisationGroup> list, string caption = null) : base(factory, list, caption)
        {
        }

        public AuthorisationUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }
    }
}
