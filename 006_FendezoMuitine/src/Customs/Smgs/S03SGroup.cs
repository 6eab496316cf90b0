/*
 * Document group with two string items, S03S1 and S03S2, created once in the constructor from this
 * group and each property's own name.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S03SGroup : DocumentGroup
    {
        /// <summary>
        /// Chains to the parent overload with null, so a group made this way has no parent
        /// document.
        /// </summary>
        public S03SGroup() : this(null)
        {
        }

        public S03SGroup(IDocument parent) : base(parent)
        {
            S03S1 = new DocumentItem<string>(this, nameof(S03S1));
            S03S2 = new DocumentItem<string>(this, nameof(S03S2));
        }

        public DocumentItem<string> S03S1 { get; }

        public DocumentItem<string> S03S2 { get; }
    }
}
