/*
 * Document group of four string items, S06Z0 to S06Z3, numbered from zero and created in the
 * constructor with this group.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S06ZGroup : DocumentGroup
    {
        /// <summary>
        /// Delegates to the parent overload with null, leaving the group without a parent document.
        /// </summary>
        public S06ZGroup() : this(null)
        {
        }

        public S06ZGroup(IDocument parent) : base(parent)
        {
            // Each item receives this group and its property name through nameof, keeping the item
            // name in step with the property.
            S06Z0 = new DocumentItem<string>(this, nameof(S06Z0));
            S06Z1 = new DocumentItem<string>(this, nameof(S06Z1));
            S06Z2 = new DocumentItem<string>(this, nameof(S06Z2));
            S06Z3 = new DocumentItem<string>(this, nameof(S06Z3));
        }

        public DocumentItem<string> S06Z0 { get; }

        public DocumentItem<string> S06Z1 { get; }

        public DocumentItem<string> S06Z2 { get; }

        public DocumentItem<string> S06Z3 { get; }
    }
}
