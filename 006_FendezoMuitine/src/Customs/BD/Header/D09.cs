/*
 * Same shape as D08: no items of its own, only D09 names for the inherited CompanyCode, Country,
 * Title1 and Address1, with D09P and D09A carrying no digit suffix.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D09 : BdCompany
    {
        public D09()
        {
        }

        public D09(IDocument parent) : base(parent)
        {
        }

        public D09(IDocument parent, string name, string listTitle, bool isReadOnly) : base(parent, name, listTitle, isReadOnly)
        {
        }

        public DocumentItem<string> D09R => CompanyCode;

        public DocumentReferenceItem<string> D09K => Country;

        public DocumentItem<string> D09P => Title1;

        public DocumentItem<string> D09A => Address1;
    }
}
