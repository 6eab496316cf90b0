/*
 * Holds three string items, C15A_S1 to C15A_S3, owned by this group; the parameterless constructor
 * passes a null parent on to the other one.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C15Group : DocumentGroup
    {
        public C15Group() : this(null)
        {
        }

        public C15Group(IDocument parent) : base(parent)
        {
            // The items are assigned after base(parent) returns, so any code in the base
            // constructor sees these properties as null.
            C15A_S1 = new DocumentItem<string>(this, nameof(C15A_S1));
            C15A_S2 = new DocumentItem<string>(this, nameof(C15A_S2));
            C15A_S3 = new DocumentItem<string>(this, nameof(C15A_S3));
        }

        public DocumentItem<string> C15A_S1 { get; }

        public DocumentItem<string> C15A_S2 { get; }

        public DocumentItem<string> C15A_S3 { get; }
    }
}
