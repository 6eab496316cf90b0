/*
 * Holds the A13 items: a nullable date, A13D, and three text items, each parented to this group
 * and named after its property.
 */
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.ATR
{
    public class A13Group : DocumentGroup
    {
        public A13Group() : this(null)
        {
        }

        public A13Group(IDocument parent) : base(parent)
        {
            // Nullable like A12D and A02DD, so a missing date stays null.
            A13D = new DocumentItem<DateTime?>(this, nameof(A13D));
            A13P1 = new DocumentItem<string>(this, nameof(A13P1));
            A13P2 = new DocumentItem<string>(this, nameof(A13P2));
            A13V = new DocumentItem<string>(this, nameof(A13V));
        }

        public DocumentItem<DateTime?> A13D { get; }

        public DocumentItem<string> A13P1 { get; }

        public DocumentItem<string> A13P2 { get; }

        public DocumentItem<string> A13V { get; }
    }
}
