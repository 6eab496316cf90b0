/*
 * Document group of four string items, S07S0 to S07S3, built in the constructor with this group
 * and their property names.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class S07SGroup : DocumentGroup
    {
        /// <summary>
        /// Calls the parent overload with null, so the group has no parent document.
        /// </summary>
        public S07SGroup() : this(null)
        {
        }

        public S07SGroup(IDocument parent) : base(parent)
        {
            // The names come from nameof, so an item's name always matches its property; numbering
            // starts at zero here.
            S07S0 = new DocumentItem<string>(this, nameof(S07S0));
            S07S1 = new DocumentItem<string>(this, nameof(S07S1));
            S07S2 = new DocumentItem<string>(this, nameof(S07S2));
            S07S3 = new DocumentItem<string>(this, nameof(S07S3));
        }

        public DocumentItem<string> S07S0 { get; }

        public DocumentItem<string> S07S1 { get; }

        public DocumentItem<string> S07S2 { get; }

        public DocumentItem<string> S07S3 { get; }
    }
}
