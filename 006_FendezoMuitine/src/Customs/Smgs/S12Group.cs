/*
 * Document group with one string item, S12, built in the constructor with this group.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S12Group : DocumentGroup
    {
        /// <summary>
        /// Passes a null parent to the other constructor.
        /// </summary>
        public S12Group() : this(null)
        {
        }

        public S12Group(IDocument parent) : base(parent)
        {
            S12 = new DocumentItem<string>(this, nameof(S12));
        }

        public DocumentItem<string> S12 { get; }
    }
}
