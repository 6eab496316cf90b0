/*
 * Adds five string items, C16A1, C16A2, C16P1, C16P2 and C16S, to the members CompanyData brings,
 * and gives each item this group as its parent.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C16Group : CompanyData
    {
        public C16Group() : this(null)
        {
        }

        public C16Group(IDocument parent) : base(parent)
        {
            // Each nameof string equals a cmr_arc1 column name, so renaming a property here
            // renames its item and it no longer matches that column.
            C16A1 = new DocumentItem<string>(this, nameof(C16A1));
            C16A2 = new DocumentItem<string>(this, nameof(C16A2));
            C16P1 = new DocumentItem<string>(this, nameof(C16P1));
            C16P2 = new DocumentItem<string>(this, nameof(C16P2));
            C16S = new DocumentItem<string>(this, nameof(C16S));
        }

        public DocumentItem<string> C16A1 { get; }

        public DocumentItem<string> C16A2 { get; }

        public DocumentItem<string> C16P1 { get; }

        public DocumentItem<string> C16P2 { get; }

        public DocumentItem<string> C16S { get; }
    }
}
