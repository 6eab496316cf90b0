/*
 * Groups two string items, C14 and C14PAP, each owned by this group and named after its property
 * through nameof.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C14Group : DocumentGroup
    {
        public C14Group() : this(null)
        {
        }

        public C14Group(IDocument parent) : base(parent)
        {
            C14 = new DocumentItem<string>(this, nameof(C14));
            C14PAP = new DocumentItem<string>(this, nameof(C14PAP));
        }

        /// <summary>
        /// The property is get-only, so this group keeps the item made in the constructor for its
        /// whole life.
        /// </summary>
        public DocumentItem<string> C14 { get; }

        public DocumentItem<string> C14PAP { get; }
    }
}
