using System;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.BdBisListForm;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D40Group : BdGoodGroup
    {
        public D40Group() : this(null)
        {
        }

        public D40Group(IDocument parent) : base(parent)
        {
            D40SAR = new DocumentItem<bool>(this, nameof(D40SAR));
            D40P = new DocumentReferenceItem<string>(null, null, this, nameof(D40P));
            D40N = new D40NItem(this, nameof(D40N));
            D40NPicker = new DocumentReferenceItem<string>(null, null, this, nameof(D40NPicker));
            D40T = new DocumentReferenceItem<string>(null, null, this, nameof(D40T));
            D40PRKNR = new DocumentReferenceItem<string>(null, null, this, nameof(D40PRKNR));
            D40PRKNRS = new DocumentItem<string>(this, nameof(D40PRKNRS));
            D40D = new DocumentItem<DateTime>(this, nameof(D40D));
            OriginList = new BdGoodList<PreviousDocument>(this, nameof(OriginList));
        }

        public DocumentItem<bool> D40SAR { get; }

        public DocumentReferenceItem<string> D40P { get; }

        public D40NItem D40N { get; }

        public DocumentReferenceItem<string> D40NPicker { get; }

        public DocumentReferenceItem<string> D40T { get; }

        public DocumentReferenceItem<string> D40PRKNR { get; }

        public DocumentItem<string> D40PRKNRS { get; }

        public DocumentItem<DateTime> D40D { get; }

        public BdGoodList<PreviousDocument> OriginList { get; }

        public bool IsDtarAttached { get; set; }

        /// <summary>
        /// The previous document is an import temporary storage entry.
        /// </summary>
        public bool IsImportTemporaryStorage { get; set; }

        /// <summary>
        /// With several previous documents (D40SAR) box 40 shows the list title instead of one
        /// document; the title's text is not in the repository, so the boxes are left as they are.
        /// </summary>
        public void StoreVariousTitle()
        {
        }
    }
}
