/*
 * Fixes the generic group descriptor to ApsDocumentUiModelController. APS panel descriptors that
 * derive from it get the bordered, captioned group with that controller.
 */
using Fendezo.Muitine.Customs.APS;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.APS.Descriptors
{
    public class BorderUiModelDescriptor : DocumentGroupUiModelDescriptor<ApsDocumentUiModelController>
    {
        public BorderUiModelDescriptor() : base()
        {
        }

        public BorderUiModelDescriptor(ApsDocumentUiModelController controller) : base(controller)
        {
        }
    }
}
