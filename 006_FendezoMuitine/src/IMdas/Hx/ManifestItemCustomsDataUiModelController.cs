using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// Screen model of a customs data row of a manifest item.
    /// </summary>
    public class ManifestItemCustomsDataUiModelController : HxDocumentGroupUiModelController<ManifestItemCustomsDataGroup>
    {
        public ManifestItemCustomsDataUiModelController()
        {
        }

        public ManifestItemCustomsDataUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }
    }
}
