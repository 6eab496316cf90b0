using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class HxDocumentNavigator : DocumentGroup
    {
        public HxDocumentNavigator()
        {
        }

        public HxDocumentNavigator(IDocument parent) : base(parent)
        {
        }
    }
}
