/*
 * Document group holding one string item, S13, created from this group and its property name.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S13Group : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent document.
        /// </summary>
        public S13Group() : this(null)
        {
        }

        public S13Group(IDocument parent) : base(parent)
        {
            S13 = new DocumentItem<string>(this, nameof(S13));
        }

        public DocumentItem<string> S13 { get; }
    }
}
