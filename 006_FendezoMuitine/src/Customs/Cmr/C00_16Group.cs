/*
 * Five text items, C00_16_1 to C00_16_5, each owned by this group and named after its property
 * through nameof.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C00_16Group : DocumentGroup
    {
        /// <summary>
        /// Passing null as the parent still creates all five items, so none of them is null after
        /// construction.
        /// </summary>
        public C00_16Group() : this(null)
        {
        }

        public C00_16Group(IDocument parent) : base(parent)
        {
            C00_16_1 = new DocumentItem<string>(this, nameof(C00_16_1));
            C00_16_2 = new DocumentItem<string>(this, nameof(C00_16_2));
            C00_16_3 = new DocumentItem<string>(this, nameof(C00_16_3));
            C00_16_4 = new DocumentItem<string>(this, nameof(C00_16_4));
            C00_16_5 = new DocumentItem<string>(this, nameof(C00_16_5));
        }

        public DocumentItem<string> C00_16_1 { get; }

        public DocumentItem<string> C00_16_2 { get; }

        public DocumentItem<string> C00_16_3 { get; }

        public DocumentItem<string> C00_16_4 { get; }

        public DocumentItem<string> C00_16_5 { get; }
    }
}
