/*
 * A goods sub-group holding the single string item D39.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class D39Group : BdGoodGroup
    {
        public D39Group()
        {
            D39 = new DocumentItem<string>(this, nameof(D39));
        }

        public D39Group(IDocument parent) : base(parent)
        {
            D39 = new DocumentItem<string>(this, nameof(D39));
        }

        public DocumentItem<string> D39 { get; }
    }
}
