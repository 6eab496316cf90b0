/*
 * Holds one string item, SXX, in its own document group, with the group as the item's parent.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class SXXGroup : DocumentGroup
    {
        public SXXGroup() : this(null)
        {
        }

        public SXXGroup(IDocument parent) : base(parent)
        {
            SXX = new DocumentItem<string>(this, nameof(SXX));
        }

        public DocumentItem<string> SXX { get; }
    }
}
