/*
 * A BdCompany that adds no items of its own and only exposes its inherited CompanyCode, Country,
 * Title1 and Address1 under D08 names, returning the same item objects.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D08 : BdCompany
    {
        public D08()
        {
        }

        public D08(IDocument parent) : base(parent)
        {
        }

        public D08(IDocument parent, string name, string listTitle, bool isReadOnly) : base(parent, name, listTitle, isReadOnly)
        {
        }

        public DocumentItem<string> D08R => CompanyCode;

        public DocumentReferenceItem<string> D08K => Country;

        public DocumentItem<string> D08P1 => Title1;

        public DocumentItem<string> D08A1 => Address1;
    }
}
