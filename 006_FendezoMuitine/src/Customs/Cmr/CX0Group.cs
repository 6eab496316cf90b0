/*
 * Holds a single nullable date item, CX0D, owned by this group, so it can hold no date, like the
 * nullable cmr_arc1 column CX0D.
 */
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CX0Group : DocumentGroup
    {
        public CX0Group() : this(null)
        {
        }

        public CX0Group(IDocument parent) : base(parent)
        {
            CX0D = new DocumentItem<DateTime?>(this, nameof(CX0D));
        }

        public DocumentItem<DateTime?> CX0D { get; }
    }
}
