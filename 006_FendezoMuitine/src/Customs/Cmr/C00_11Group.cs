/*
 * Five text items of the C00_11 block, each created by the constructor with this group as owner
 * and its property name.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C00_11Group : DocumentGroup
    {
        /// <summary>
        /// Chaining with null means both constructors create the same five items.
        /// </summary>
        public C00_11Group() : this(null)
        {
        }

        public C00_11Group(IDocument parent) : base(parent)
        {
            // The C00_11 item here is distinct from C00Group's C00_11 property, which holds this
            // whole group.
            C00_11 = new DocumentItem<string>(this, nameof(C00_11));
            C00_11_11 = new DocumentItem<string>(this, nameof(C00_11_11));
            C00_11_12 = new DocumentItem<string>(this, nameof(C00_11_12));
            C00_11_41 = new DocumentItem<string>(this, nameof(C00_11_41));
            C00_11_42 = new DocumentItem<string>(this, nameof(C00_11_42));
        }

        public DocumentItem<string> C00_11 { get; }

        public DocumentItem<string> C00_11_11 { get; }

        public DocumentItem<string> C00_11_12 { get; }

        public DocumentItem<string> C00_11_41 { get; }

        public DocumentItem<string> C00_11_42 { get; }
    }
}
