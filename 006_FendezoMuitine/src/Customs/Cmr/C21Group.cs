/*
 * Pairs a nullable date item, C21D, with a string item, C21S, and both are owned by this group.
 */
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C21Group : DocumentGroup
    {
        public C21Group() : this(null)
        {
        }

        public C21Group(IDocument parent) : base(parent)
        {
            // DateTime? lets the date stay empty, which matches the nullable C21D column in
            // cmr_arc1.
            C21D = new DocumentItem<DateTime?>(this, nameof(C21D));
            C21S = new DocumentItem<string>(this, nameof(C21S));
        }

        public DocumentItem<DateTime?> C21D { get; }

        public DocumentItem<string> C21S { get; }
    }
}
