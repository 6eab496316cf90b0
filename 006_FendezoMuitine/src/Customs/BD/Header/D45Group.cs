/*
 * Holds one int item, D45_SND; both constructors create it with this group as owner, the
 * parameterless one without a parent.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D45Group : BdDocumentGroup
    {
        public D45Group()
        {
            D45_SND = new DocumentItem<int>(this, nameof(D45_SND));
        }

        public D45Group(IDocument parent) : base(parent)
        {
            D45_SND = new DocumentItem<int>(this, nameof(D45_SND));
        }

        public DocumentItem<int> D45_SND { get; }
    }
}
