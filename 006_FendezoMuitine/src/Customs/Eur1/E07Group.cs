/*
 * Holds six string items, E07P1 to E07P6, owned by this group; the parameterless constructor
 * passes a null parent to DocumentGroup.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class E07Group : DocumentGroup
    {
        public E07Group() : this(null)
        {
        }

        public E07Group(IDocument parent) : base(parent)
        {
            // The items are assigned in the constructor body, which runs after base(parent), so
            // the base constructor sees every E07P property as null.
            E07P1 = new DocumentItem<string>(this, nameof(E07P1));
            E07P2 = new DocumentItem<string>(this, nameof(E07P2));
            E07P3 = new DocumentItem<string>(this, nameof(E07P3));
            E07P4 = new DocumentItem<string>(this, nameof(E07P4));
            E07P5 = new DocumentItem<string>(this, nameof(E07P5));
            E07P6 = new DocumentItem<string>(this, nameof(E07P6));
        }

        public DocumentItem<string> E07P1 { get; }

        public DocumentItem<string> E07P2 { get; }

        public DocumentItem<string> E07P3 { get; }

        public DocumentItem<string> E07P4 { get; }

        public DocumentItem<string> E07P5 { get; }

        public DocumentItem<string> E07P6 { get; }
    }
}
