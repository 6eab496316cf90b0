using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CmrGood : DocumentGroup
    {
        public CmrGood() : this(null)
        {
        }

        public CmrGood(IDocument parent) : base(parent)
        {
            EilNr = new DocumentItem<string>(this, nameof(EilNr));
            C06 = new C06Group(this);
            C10 = new C10Group(this);
            C11 = new C11Group(this);
            C12 = new C12Group(this);
        }

        public DocumentItem<string> EilNr { get; }

        public C06Group C06 { get; }

        public C10Group C10 { get; }

        public C11Group C11 { get; }

        public C12Group C12 { get; }

        /// <summary>
        /// Whether the row is one of the note's goods (the Itraukti column of the goods picker).
        /// </summary>
        public bool IncludedCMR { get; set; }

        public string C09 => EilNr.Value;

        public string Title => C06.C06K.Value;
    }
}
