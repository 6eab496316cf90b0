using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class ManifestItemCustomsDataGroup : DocumentGroup
    {
        public ManifestItemCustomsDataGroup()
        {
        }

        public ManifestItemCustomsDataGroup(IDocument parent) : base(parent)
        {
        }
    }
}
