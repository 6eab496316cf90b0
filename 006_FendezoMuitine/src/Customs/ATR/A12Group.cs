/*
 * Holds the eight A12 items: one nullable date, A12D, and seven text items, all created in the
 * constructor with this group as parent.
 */
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.ATR
{
    public class A12Group : DocumentGroup
    {
        /// <summary>
        /// Chains to the main constructor with no parent.
        /// </summary>
        public A12Group() : this(null)
        {
        }

        public A12Group(IDocument parent) : base(parent)
        {
            // The only item here that is not text; it is nullable so it can be left empty.
            A12D = new DocumentItem<DateTime?>(this, nameof(A12D));
            A12F = new DocumentItem<string>(this, nameof(A12F));
            A12M = new DocumentItem<string>(this, nameof(A12M));
            A12N = new DocumentItem<string>(this, nameof(A12N));
            A12P = new DocumentItem<string>(this, nameof(A12P));
            A12S = new DocumentItem<string>(this, nameof(A12S));
            // A12V1 and A12V2 are two separate items, and each has its own column in atr_arc1.
            A12V1 = new DocumentItem<string>(this, nameof(A12V1));
            A12V2 = new DocumentItem<string>(this, nameof(A12V2));
        }

        public DocumentItem<DateTime?> A12D { get; }

        public DocumentItem<string> A12F { get; }

        public DocumentItem<string> A12M { get; }

        public DocumentItem<string> A12N { get; }

        public DocumentItem<string> A12P { get; }

        public DocumentItem<string> A12S { get; }

        public DocumentItem<string> A12V1 { get; }

        public DocumentItem<string> A12V2 { get; }
    }
}
