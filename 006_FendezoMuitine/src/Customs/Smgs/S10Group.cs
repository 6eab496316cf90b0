/*
 * Document group holding one string item, S10, built in the constructor with this group.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S10Group : DocumentGroup
    {
        /// <summary>
        /// Passes a null parent to the other constructor.
        /// </summary>
        public S10Group() : this(null)
        {
        }

        public S10Group(IDocument parent) : base(parent)
        {
            S10 = new DocumentItem<string>(this, nameof(S10));
        }

        public DocumentItem<string> S10 { get; }
    }
}
