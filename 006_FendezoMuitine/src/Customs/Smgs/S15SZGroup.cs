/*
 * Document group with two string items, S15SZ and S15SZ2, both created in the constructor with
 * this group.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S15SZGroup : DocumentGroup
    {
        /// <summary>
        /// Passes a null parent, so the group has no parent document.
        /// </summary>
        public S15SZGroup() : this(null)
        {
        }

        public S15SZGroup(IDocument parent) : base(parent)
        {
            // Item names are taken with nameof and so match the property names.
            S15SZ = new DocumentItem<string>(this, nameof(S15SZ));
            S15SZ2 = new DocumentItem<string>(this, nameof(S15SZ2));
        }

        public DocumentItem<string> S15SZ { get; }

        public DocumentItem<string> S15SZ2 { get; }
    }
}
