using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Document group of three string items, S54PM21, S54PM23 and S54PM41, built in the constructor
    /// with this group.
    /// </summary>
    public class S54PM21Group : DocumentGroup
    {
        /// <summary>
        /// Chains with a null parent document.
        /// </summary>
        public S54PM21Group() : this(null)
        {
        }

        public S54PM21Group(IDocument parent) : base(parent)
        {
            // This S54PM21 is created here for this group and is a different instance from the
            // item of the same name in S54PM11Group.
            S54PM21 = new DocumentItem<string>(this, nameof(S54PM21));
            S54PM23 = new DocumentItem<string>(this, nameof(S54PM23));
            S54PM41 = new DocumentItem<string>(this, nameof(S54PM41));
        }

        public DocumentItem<string> S54PM21 { get; }

        public DocumentItem<string> S54PM23 { get; }

        public DocumentItem<string> S54PM41 { get; }
    }
}
