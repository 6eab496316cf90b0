/*
 * Holds the three items of box 1 for a BD document group; both constructors build the same items,
 * the parameterless one without a parent document.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D01Group : BdDocumentGroup
    {
        public D01Group()
        {
            D011 = new DocumentReferenceItem<string>(null, null, this, nameof(D011));
            // Only D012 is tied to a type, dekltip with the name kodas; D011 and D013 get null for
            // both.
            D012 = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.DeklaracijuTipai.dekltip), "kodas", this, nameof(D012));
            // Box 1's transit code is a text from the start, as D001 (its callers trim it).
            D013 = new DocumentReferenceItem<string>(null, null, this, nameof(D013)) { Value = "" };
        }

        public D01Group(IDocument parent) : base(parent)
        {
            // These lines repeat the parameterless constructor, since the two do not chain, so any
            // item added there must be added here too.
            D011 = new DocumentReferenceItem<string>(null, null, this, nameof(D011));
            D012 = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.DeklaracijuTipai.dekltip), "kodas", this, nameof(D012));
            D013 = new DocumentReferenceItem<string>(null, null, this, nameof(D013)) { Value = "" };
        }

        public DocumentReferenceItem<string> D011 { get; }

        public DocumentReferenceItem<string> D012 { get; }

        public DocumentReferenceItem<string> D013 { get; }
    }
}
