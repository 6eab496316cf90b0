/*
 * Document group of five string items, S27V1 to S27V5, created once in the constructor with this
 * group.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S27VGroup : DocumentGroup
    {
        /// <summary>
        /// Passes a null parent to the other constructor, so the group stands without a parent
        /// document.
        /// </summary>
        public S27VGroup() : this(null)
        {
        }

        public S27VGroup(IDocument parent) : base(parent)
        {
            // Names come from nameof, which keeps them equal to the property names; the items are
            // created in order from S27V1.
            S27V1 = new DocumentItem<string>(this, nameof(S27V1));
            S27V2 = new DocumentItem<string>(this, nameof(S27V2));
            S27V3 = new DocumentItem<string>(this, nameof(S27V3));
            S27V4 = new DocumentItem<string>(this, nameof(S27V4));
            S27V5 = new DocumentItem<string>(this, nameof(S27V5));
        }

        /// <summary>
        /// Get-only, so the item cannot be replaced after construction.
        /// </summary>
        public DocumentItem<string> S27V1 { get; }

        public DocumentItem<string> S27V2 { get; }

        public DocumentItem<string> S27V3 { get; }

        public DocumentItem<string> S27V4 { get; }

        public DocumentItem<string> S27V5 { get; }
    }
}
