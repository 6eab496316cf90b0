using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group with two string items, S50P1 and S50P2, created in the constructor with this
    /// group.
    /// </summary>
    public class S50PGroup : DocumentGroup
    {
        /// <summary>
        /// Passes a null parent to the other constructor.
        /// </summary>
        public S50PGroup() : this(null)
        {
        }

        public S50PGroup(IDocument parent) : base(parent)
        {
            // The names follow the properties through nameof.
            S50P1 = new DocumentItem<string>(this, nameof(S50P1));
            S50P2 = new DocumentItem<string>(this, nameof(S50P2));
        }

        public DocumentItem<string> S50P1 { get; }

        public DocumentItem<string> S50P2 { get; }
    }
}
