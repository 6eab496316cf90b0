using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group with two string items, S701 and S702, created in the constructor with this
    /// group.
    /// </summary>
    public class S70Group : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent document.
        /// </summary>
        public S70Group() : this(null)
        {
        }

        public S70Group(IDocument parent) : base(parent)
        {
            // The names come from nameof and match the properties.
            S701 = new DocumentItem<string>(this, nameof(S701));
            S702 = new DocumentItem<string>(this, nameof(S702));
        }

        public DocumentItem<string> S701 { get; }

        public DocumentItem<string> S702 { get; }
    }
}
