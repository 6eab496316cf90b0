using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group with two string items, S61K1 and S61K2, created in the constructor with this
    /// group.
    /// </summary>
    public class S61KGroup : DocumentGroup
    {
        /// <summary>
        /// Passes a null parent to the other constructor.
        /// </summary>
        public S61KGroup() : this(null)
        {
        }

        public S61KGroup(IDocument parent) : base(parent)
        {
            // Item names follow the property names through nameof.
            S61K1 = new DocumentItem<string>(this, nameof(S61K1));
            S61K2 = new DocumentItem<string>(this, nameof(S61K2));
        }

        public DocumentItem<string> S61K1 { get; }

        public DocumentItem<string> S61K2 { get; }
    }
}
