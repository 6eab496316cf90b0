/*
 * Holds a nullable date, E12D, and three string items, E12P, E12P2 and E12V, all owned by this
 * group.
 */
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class E12Group : DocumentGroup
    {
        public E12Group() : this(null)
        {
        }

        public E12Group(IDocument parent) : base(parent)
        {
            // E12P and E12P2 are separate items with their own names; only E12D is a date, and it
            // may be null.
            E12D = new DocumentItem<DateTime?>(this, nameof(E12D));
            E12P = new DocumentItem<string>(this, nameof(E12P));
            E12P2 = new DocumentItem<string>(this, nameof(E12P2));
            E12V = new DocumentItem<string>(this, nameof(E12V));
        }

        public DocumentItem<DateTime?> E12D { get; }

        public DocumentItem<string> E12P { get; }

        public DocumentItem<string> E12P2 { get; }

        public DocumentItem<string> E12V { get; }
    }
}
