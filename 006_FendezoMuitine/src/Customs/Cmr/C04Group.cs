/*
 * A plain document group, not company data, with one nullable date and three text items.
 */
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C04Group : DocumentGroup
    {
        public C04Group() : this(null)
        {
        }

        public C04Group(IDocument parent) : base(parent)
        {
            // C04D, like C03D, is nullable, so a missing date is kept as null.
            C04D = new DocumentItem<DateTime?>(this, nameof(C04D));
            C04PAP = new DocumentItem<string>(this, nameof(C04PAP));
            C04S = new DocumentItem<string>(this, nameof(C04S));
            C04V = new DocumentItem<string>(this, nameof(C04V));
        }

        public DocumentItem<DateTime?> C04D { get; }

        public DocumentItem<string> C04PAP { get; }

        public DocumentItem<string> C04S { get; }

        public DocumentItem<string> C04V { get; }
    }
}
