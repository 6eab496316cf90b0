/*
 * Mixes item types: a nullable date E11D, four strings E11F, E11M, E11N and E11P, and a bool
 * E11POZ, all owned by this group.
 */
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class E11Group : DocumentGroup
    {
        public E11Group() : this(null)
        {
        }

        public E11Group(IDocument parent) : base(parent)
        {
            // E11D is DateTime?, so it can hold no date, while E11POZ is typed as a non-nullable
            // bool.
            E11D = new DocumentItem<DateTime?>(this, nameof(E11D));
            E11F = new DocumentItem<string>(this, nameof(E11F));
            E11M = new DocumentItem<string>(this, nameof(E11M));
            E11N = new DocumentItem<string>(this, nameof(E11N));
            E11P = new DocumentItem<string>(this, nameof(E11P));
            E11POZ = new DocumentItem<bool>(this, nameof(E11POZ));
        }

        public DocumentItem<DateTime?> E11D { get; }

        public DocumentItem<string> E11F { get; }

        public DocumentItem<string> E11M { get; }

        public DocumentItem<string> E11N { get; }

        public DocumentItem<string> E11P { get; }

        public DocumentItem<bool> E11POZ { get; }
    }
}
