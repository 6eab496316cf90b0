/*
 * Document group with two string items, S14VZ and S14VZ2, both created in the constructor with
 * this group.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S14VZGroup : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent, so no parent document is set.
        /// </summary>
        public S14VZGroup() : this(null)
        {
        }

        public S14VZGroup(IDocument parent) : base(parent)
        {
            // The names come from nameof and therefore always equal the property names.
            S14VZ = new DocumentItem<string>(this, nameof(S14VZ));
            S14VZ2 = new DocumentItem<string>(this, nameof(S14VZ2));
        }

        public DocumentItem<string> S14VZ { get; }

        public DocumentItem<string> S14VZ2 { get; }
    }
}
