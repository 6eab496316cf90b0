/*
 * Holds six text items, A07T1 to A07T6, each created in the constructor with this group as parent
 * and its property name as the item name.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.ATR
{
    public class A07Group : DocumentGroup
    {
        public A07Group() : this(null)
        {
        }

        public A07Group(IDocument parent) : base(parent)
        {
            // These names match the A07T1 to A07T6 columns of atr_arc1, so renaming a property
            // here also changes the name the item carries.
            A07T1 = new DocumentItem<string>(this, nameof(A07T1));
            A07T2 = new DocumentItem<string>(this, nameof(A07T2));
            A07T3 = new DocumentItem<string>(this, nameof(A07T3));
            A07T4 = new DocumentItem<string>(this, nameof(A07T4));
            A07T5 = new DocumentItem<string>(this, nameof(A07T5));
            A07T6 = new DocumentItem<string>(this, nameof(A07T6));
        }

        public DocumentItem<string> A07T1 { get; }

        public DocumentItem<string> A07T2 { get; }

        public DocumentItem<string> A07T3 { get; }

        public DocumentItem<string> A07T4 { get; }

        public DocumentItem<string> A07T5 { get; }

        public DocumentItem<string> A07T6 { get; }
    }
}
