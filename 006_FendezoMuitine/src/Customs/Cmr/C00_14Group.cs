/*
 * Four text items, C00_14_1 to C00_14_4, created in order by the constructor and owned by this
 * group.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C00_14Group : DocumentGroup
    {
        /// <summary>
        /// The parameterless constructor chains with a null parent and builds the same items.
        /// </summary>
        public C00_14Group() : this(null)
        {
        }

        public C00_14Group(IDocument parent) : base(parent)
        {
            C00_14_1 = new DocumentItem<string>(this, nameof(C00_14_1));
            C00_14_2 = new DocumentItem<string>(this, nameof(C00_14_2));
            C00_14_3 = new DocumentItem<string>(this, nameof(C00_14_3));
            C00_14_4 = new DocumentItem<string>(this, nameof(C00_14_4));
        }

        public DocumentItem<string> C00_14_1 { get; }

        public DocumentItem<string> C00_14_2 { get; }

        public DocumentItem<string> C00_14_3 { get; }

        public DocumentItem<string> C00_14_4 { get; }
    }
}
