/*
 * Extends CompanyData with three string items, C13P_V0 to C13P_V2, created after the CompanyData
 * constructor has run and each given this group as parent.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C13Group : CompanyData
    {
        public C13Group() : this(null)
        {
        }

        public C13Group(IDocument parent) : base(parent)
        {
            // nameof keeps each item's name equal to its property name, and cmr_arc1 has string
            // columns with the same three names.
            C13P_V0 = new DocumentItem<string>(this, nameof(C13P_V0));
            C13P_V1 = new DocumentItem<string>(this, nameof(C13P_V1));
            C13P_V2 = new DocumentItem<string>(this, nameof(C13P_V2));
        }

        public DocumentItem<string> C13P_V0 { get; }

        public DocumentItem<string> C13P_V1 { get; }

        public DocumentItem<string> C13P_V2 { get; }
    }
}
