using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of three string items, S62I1 to S62I3, numbered from one and built in the
    /// constructor.
    /// </summary>
    public class S62IGroup : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent document.
        /// </summary>
        public S62IGroup() : this(null)
        {
        }

        public S62IGroup(IDocument parent) : base(parent)
        {
            // Each item gets this group and its nameof-derived property name.
            S62I1 = new DocumentItem<string>(this, nameof(S62I1));
            S62I2 = new DocumentItem<string>(this, nameof(S62I2));
            S62I3 = new DocumentItem<string>(this, nameof(S62I3));
        }

        public DocumentItem<string> S62I1 { get; }

        public DocumentItem<string> S62I2 { get; }

        public DocumentItem<string> S62I3 { get; }
    }
}
