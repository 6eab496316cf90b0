using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class ManifestItemGroup : DocumentGroup
    {
        public ManifestItemGroup()
        {
        }

        public ManifestItemGroup(IDocument parent) : base(parent)
        {
        }
    }
}
