/*
 * Holds four string items, C20Y_S1 to C20Y_S4, owned by this group and named after their
 * properties through nameof.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C20Group : DocumentGroup
    {
        public C20Group() : this(null)
        {
        }

        public C20Group(IDocument parent) : base(parent)
        {
            // The names equal the cmr_arc1 columns C20Y_S1 to C20Y_S4; an item added here has no
            // column there until a matching property is added as well.
            C20Y_S1 = new DocumentItem<string>(this, nameof(C20Y_S1));
            C20Y_S2 = new DocumentItem<string>(this, nameof(C20Y_S2));
            C20Y_S3 = new DocumentItem<string>(this, nameof(C20Y_S3));
            C20Y_S4 = new DocumentItem<string>(this, nameof(C20Y_S4));
        }

        public DocumentItem<string> C20Y_S1 { get; }

        public DocumentItem<string> C20Y_S2 { get; }

        public DocumentItem<string> C20Y_S3 { get; }

        public DocumentItem<string> C20Y_S4 { get; }
    }
}
