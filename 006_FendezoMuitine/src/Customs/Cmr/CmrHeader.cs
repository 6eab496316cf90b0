/*
 * Builds a CMR header tree: four scalar items followed by twenty-five child groups, each
 * constructed with this header as parent so the whole tree hangs from one object. All items and
 * groups sit behind get-only properties and are assigned once here, after base(parent) has run.
 * CmrType is the exception: it is a settable enum property, not a DocumentItem, so it has no
 * parent, and it starts at ExciseContract, the enum's 0 value, because the constructor never sets
 * it.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CmrHeader : DocumentGroup
    {
        public CmrHeader() : this(null)
        {
        }

        public CmrHeader(IDocument parent) : base(parent)
        {
            // Cmr_Nr, KlaustiBlanko and QRcode have the same names as cmr_arc1 columns; Spec_kodas
            // differs only in letter case from the SPEC_KODAS key column.
            Cmr_Nr = new DocumentItem<string>(this, nameof(Cmr_Nr));
            KlaustiBlanko = new DocumentItem<bool>(this, nameof(KlaustiBlanko));
            QRcode = new DocumentItem<string>(this, nameof(QRcode));
            Spec_kodas = new DocumentItem<string>(this, nameof(Spec_kodas));
            // Groups are created in the order C00 to C04, C13 to C26, C9, then the CX groups; C13,
            // C16 and C17 are CompanyData subclasses and the rest are DocumentGroup.
            C00 = new C00Group(this);
            C01 = new C01Group(this);
            C02 = new C02Group(this);
            C03 = new C03Group(this);
            C04 = new C04Group(this);
            C13 = new C13Group(this);
            C14 = new C14Group(this);
            C15 = new C15Group(this);
            C16 = new C16Group(this);
            C17 = new C17Group(this);
            C18 = new C18Group(this);
            C20 = new C20Group(this);
            C21 = new C21Group(this);
            C22 = new C22Group(this);
            C23 = new C23Group(this);
            C24 = new C24Group(this);
            C25 = new C25Group(this);
            C26 = new C26Group(this);
            C9 = new C9Group(this);
            CX0 = new CX0Group(this);
            CX1 = new CX1Group(this);
            CX2 = new CX2Group(this);
            CX4 = new CX4Group(this);
            CX5 = new CX5Group(this);
            CX6 = new CX6Group(this);
        }

        public DocumentItem<string> Cmr_Nr { get; }

        public DocumentItem<bool> KlaustiBlanko { get; }

        public DocumentItem<string> QRcode { get; }

        public DocumentItem<string> Spec_kodas { get; }

        public C00Group C00 { get; }

        public C01Group C01 { get; }

        public C02Group C02 { get; }

        public C03Group C03 { get; }

        public C04Group C04 { get; }

        public C13Group C13 { get; }

        public C14Group C14 { get; }

        public C15Group C15 { get; }

        public C16Group C16 { get; }

        public C17Group C17 { get; }

        public C18Group C18 { get; }

        public C20Group C20 { get; }

        public C21Group C21 { get; }

        public C22Group C22 { get; }

        public C23Group C23 { get; }

        public C24Group C24 { get; }

        public C25Group C25 { get; }

        public C26Group C26 { get; }

        public C9Group C9 { get; }

        public CX0Group CX0 { get; }

        public CX1Group CX1 { get; }

        public CX2Group CX2 { get; }

        public CX4Group CX4 { get; }

        public CX5Group CX5 { get; }

        public CX6Group CX6 { get; }

        /// <summary>
        /// The blank the note is filled on.
        /// </summary>
        public CmrDocumentType CmrType { get; set; }
    }
}
