using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class AuthorisationGroup : HxDocumentListItem
    {
        public AuthorisationGroup()
        {
        }

        public AuthorisationGroup(IDocument parent) : base(parent)
        {
        }
    }
}
