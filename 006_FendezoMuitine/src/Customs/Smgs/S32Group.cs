using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group holding one string item, S32, created from this group and its property name.
    /// </summary>
    public class S32Group : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent document.
        /// </summary>
        public S32Group() : this(null)
        {
        }

        public S32Group(IDocument parent) : base(parent)
        {
            S32 = new DocumentItem<string>(this, nameof(S32));
        }

        public DocumentItem<string> S32 { get; }
    }
}
