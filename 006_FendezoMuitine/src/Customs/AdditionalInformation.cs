/*
 * One entry of a BD temporary list: a code reference, a text and PrPav4, plus a plain IsHeaderItem
 * flag that, unlike the others, is not a DocumentItem.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs
{
    public class AdditionalInformation : BDTemporaryListItem
    {
        /// <summary>
        /// Passes no parent, so the base is built by its own parameterless constructor; the three
        /// items still get this object as parent.
        /// </summary>
        public AdditionalInformation()
        {
            code = new DocumentReferenceItem<string>(null, null, this, nameof(code));
            text = new DocumentItem<string>(this, nameof(text));
            PrPav4 = new DocumentItem<string>(this, nameof(PrPav4));
        }

        public AdditionalInformation(IDocument parent) : base(parent)
        {
            code = new DocumentReferenceItem<string>(null, null, this, nameof(code));
            text = new DocumentItem<string>(this, nameof(text));
            PrPav4 = new DocumentItem<string>(this, nameof(PrPav4));
        }

        public DocumentReferenceItem<string> code { get; }

        public DocumentItem<string> text { get; }

        public DocumentItem<string> PrPav4 { get; }

        /// <summary>
        /// Reads the current Value on each access, so it reflects later edits.
        /// </summary>
        public string CodePlain => code.Value;

        public string TextPlain => text.Value;

        /// <summary>
        /// The information belongs to the whole consignment (IMDAS header level), not to the good.
        /// </summary>
        public bool IsHeaderItem { get; set; }
    }
}
