/*
 * Holds six string items, E06T1 to E06T6, created in numeric order with this group as parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class E06Group : DocumentGroup
    {
        public E06Group() : this(null)
        {
        }

        public E06Group(IDocument parent) : base(parent)
        {
            // Each item's name is its property name through nameof; the properties are get-only,
            // so the six items are fixed once the constructor returns, and a seventh needs both a
            // new property and a new line here.
            E06T1 = new DocumentItem<string>(this, nameof(E06T1));
            E06T2 = new DocumentItem<string>(this, nameof(E06T2));
            E06T3 = new DocumentItem<string>(this, nameof(E06T3));
            E06T4 = new DocumentItem<string>(this, nameof(E06T4));
            E06T5 = new DocumentItem<string>(this, nameof(E06T5));
            E06T6 = new DocumentItem<string>(this, nameof(E06T6));
        }

        public DocumentItem<string> E06T1 { get; }

        public DocumentItem<string> E06T2 { get; }

        public DocumentItem<string> E06T3 { get; }

        public DocumentItem<string> E06T4 { get; }

        public DocumentItem<string> E06T5 { get; }

        public DocumentItem<string> E06T6 { get; }
    }
}
