using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group with two string items, S63S1 and S63S2, built in the constructor with this
    /// group.
    /// </summary>
    public class S63SGroup : DocumentGroup
    {
        /// <summary>
        /// Passes a null parent to the other constructor.
        /// </summary>
        public S63SGroup() : this(null)
        {
        }

        public S63SGroup(IDocument parent) : base(parent)
        {
            // Item names follow the property names through nameof.
            S63S1 = new DocumentItem<string>(this, nameof(S63S1));
            S63S2 = new DocumentItem<string>(this, nameof(S63S2));
        }

        public DocumentItem<string> S63S1 { get; }

        public DocumentItem<string> S63S2 { get; }
    }
}
