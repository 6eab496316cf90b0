/*
 * Holds two text items and one nullable date, each created with this group as parent under its own
 * property name.
 */
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Customs.ATR
{
    public class A02Group : DocumentGroup
    {
        public A02Group() : this(null)
        {
        }

        public A02Group(IDocument parent) : base(parent)
        {
            A02D1 = new DocumentItem<string>(this, nameof(A02D1));
            // Nullable, so an unset date stays null instead of becoming DateTime.MinValue.
            A02DD = new DocumentItem<DateTime?>(this, nameof(A02DD));
            A02DN = new DocumentItem<string>(this, nameof(A02DN));
        }

        public DocumentItem<string> A02D1 { get; }

        public DocumentItem<DateTime?> A02DD { get; }

        public DocumentItem<string> A02DN { get; }
    }
}
