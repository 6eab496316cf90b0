using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of three string items, S48B1 to S48B3, numbered from one and built in the
    /// constructor.
    /// </summary>
    public class S48BGroup : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent document.
        /// </summary>
        public S48BGroup() : this(null)
        {
        }

        public S48BGroup(IDocument parent) : base(parent)
        {
            // Each item is handed this group and its nameof-derived property name.
            S48B1 = new DocumentItem<string>(this, nameof(S48B1));
            S48B2 = new DocumentItem<string>(this, nameof(S48B2));
            S48B3 = new DocumentItem<string>(this, nameof(S48B3));
        }

        public DocumentItem<string> S48B1 { get; }

        public DocumentItem<string> S48B2 { get; }

        public DocumentItem<string> S48B3 { get; }
    }
}
