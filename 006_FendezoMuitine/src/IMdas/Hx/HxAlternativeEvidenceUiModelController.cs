using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// Screen model of an alternative evidence of exit.
    /// </summary>
    public class HxAlternativeEvidenceUiModelController : HxDocumentGroupUiModelController<AlternativeEvidenceGroup>
    {
        public HxAlternativeEvidenceUiModelController()
        {
        }

        public HxAlternativeEvidenceUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }
    }
}
