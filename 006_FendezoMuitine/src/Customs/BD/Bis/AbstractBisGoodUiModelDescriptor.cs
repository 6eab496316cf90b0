/*
 * Fixes BdBisGoodUiModelController as the controller type for BIS good descriptors and passes it
 * on to the base.
 */
using Fendezo.Muitine.Core.Document;
namespace Fendezo.Muitine.Customs.Bd.Bis
{
    public abstract class AbstractBisGoodUiModelDescriptor : MuitineDocumentUiModelDescriptor<BdBisGoodUiModelController>
    {
        public AbstractBisGoodUiModelDescriptor(BdBisGoodUiModelController controller) : base(controller)
        {
        }

        public AbstractBisGoodUiModelDescriptor()
        {
        }
    }
}
