/*
 * Has the same shape as C16Group: CompanyData plus five string items, C17A1, C17A2, C17P1, C17P2
 * and C17S, each owned by this group.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C17Group : CompanyData
    {
        public C17Group() : this(null)
        {
        }

        /// <summary>
        /// The parent goes to CompanyData first and the five items are built afterwards; their
        /// names equal the cmr_arc1 columns C17A1 to C17S.
        /// </summary>
        public C17Group(IDocument parent) : base(parent)
        {
            C17A1 = new DocumentItem<string>(this, nameof(C17A1));
            C17A2 = new DocumentItem<string>(this, nameof(C17A2));
            C17P1 = new DocumentItem<string>(this, nameof(C17P1));
            C17P2 = new DocumentItem<string>(this, nameof(C17P2));
            C17S = new DocumentItem<string>(this, nameof(C17S));
        }

        public DocumentItem<string> C17A1 { get; }

        public DocumentItem<string> C17A2 { get; }

        public DocumentItem<string> C17P1 { get; }

        public DocumentItem<string> C17P2 { get; }

        public DocumentItem<string> C17S { get; }
    }
}
