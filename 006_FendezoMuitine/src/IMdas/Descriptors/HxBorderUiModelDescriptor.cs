/*
 * Closes the bordered document-group descriptor over HxDocumentUiModelController; both
 * constructors only pass through to the base, so subclasses share one controller type.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
    public class HxBorderUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxDocumentUiModelController>
    {
        public HxBorderUiModelDescriptor():base()
        {

        }

        public HxBorderUiModelDescriptor(HxDocumentUiModelController controller):base(controller)
        {

        }

    }

}
