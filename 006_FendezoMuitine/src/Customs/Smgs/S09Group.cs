/*
 * Document group holding the single string item S09, created from this group and its property
 * name.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S09Group : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent document.
        /// </summary>
        public S09Group() : this(null)
        {
        }

        public S09Group(IDocument parent) : base(parent)
        {
            S09 = new DocumentItem<string>(this, nameof(S09));
        }

        public DocumentItem<string> S09 { get; }
    }
}
