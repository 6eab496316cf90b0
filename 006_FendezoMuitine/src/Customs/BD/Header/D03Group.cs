/*
 * Holds two text items, D031 and D032, in a BD document group; both constructors create them with
 * this group as owner, the parameterless one without a parent.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D03Group : BdDocumentGroup
    {
        public D03Group()
        {
            D031 = new DocumentItem<string>(this, nameof(D031));
            D032 = new DocumentItem<string>(this, nameof(D032));
        }

        public D03Group(IDocument parent) : base(parent)
        {
            D031 = new DocumentItem<string>(this, nameof(D031));
            D032 = new DocumentItem<string>(this, nameof(D032));
        }

        public DocumentItem<string> D031 { get; }

        public DocumentItem<string> D032 { get; }
    }
}
