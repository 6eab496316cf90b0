/*
 * Holds six text items, A08P1 to A08P6, built once in the constructor and exposed through get-only
 * properties, so they can't be replaced after construction.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.ATR
{
    public class A08Group : DocumentGroup
    {
        /// <summary>
        /// The parameterless form chains to the main constructor with a null parent.
        /// </summary>
        public A08Group() : this(null)
        {
        }

        public A08Group(IDocument parent) : base(parent)
        {
            // nameof keeps each item's name equal to its property name.
            A08P1 = new DocumentItem<string>(this, nameof(A08P1));
            A08P2 = new DocumentItem<string>(this, nameof(A08P2));
            A08P3 = new DocumentItem<string>(this, nameof(A08P3));
            A08P4 = new DocumentItem<string>(this, nameof(A08P4));
            A08P5 = new DocumentItem<string>(this, nameof(A08P5));
            A08P6 = new DocumentItem<string>(this, nameof(A08P6));
        }

        public DocumentItem<string> A08P1 { get; }

        public DocumentItem<string> A08P2 { get; }

        public DocumentItem<string> A08P3 { get; }

        public DocumentItem<string> A08P4 { get; }

        public DocumentItem<string> A08P5 { get; }

        public DocumentItem<string> A08P6 { get; }
    }
}
