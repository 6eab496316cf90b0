/*
 * One list entry of additional information, holding a code reference and its free text. Both are
 * added after the sequenceNumber item that the HxDocumentListItem base creates.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class AdditionalInformationGroup : HxDocumentListItem
    {
        public AdditionalInformationGroup()
        {
            CreateItems();
        }

        public AdditionalInformationGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            // Its first argument is null, so no classification type is given for the code.
            code = new DocumentReferenceItem<string>(null, "kodas", this, nameof(code));
            text = new DocumentItem<string>(this, nameof(text));
        }

        public DocumentReferenceItem<string> code { get; private set; }

        public DocumentItem<string> text { get; private set; }
    }
}
