/*
 * Document group holding one string item, S11, created from this group and its property name.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S11Group : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent document.
        /// </summary>
        public S11Group() : this(null)
        {
        }

        public S11Group(IDocument parent) : base(parent)
        {
            S11 = new DocumentItem<string>(this, nameof(S11));
        }

        public DocumentItem<string> S11 { get; }
    }
}
