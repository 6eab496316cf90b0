/*
 * Holds five string items, C18V_S1 to C18V_S5, all created together in the constructor with this
 * group as parent and never reassigned, because the properties are get-only.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C18Group : DocumentGroup
    {
        public C18Group() : this(null)
        {
        }

        /// <summary>
        /// A group made through the parameterless constructor reaches base with a null parent, but
        /// its items still get this group as their parent.
        /// </summary>
        public C18Group(IDocument parent) : base(parent)
        {
            C18V_S1 = new DocumentItem<string>(this, nameof(C18V_S1));
            C18V_S2 = new DocumentItem<string>(this, nameof(C18V_S2));
            C18V_S3 = new DocumentItem<string>(this, nameof(C18V_S3));
            C18V_S4 = new DocumentItem<string>(this, nameof(C18V_S4));
            C18V_S5 = new DocumentItem<string>(this, nameof(C18V_S5));
        }

        public DocumentItem<string> C18V_S1 { get; }

        public DocumentItem<string> C18V_S2 { get; }

        public DocumentItem<string> C18V_S3 { get; }

        public DocumentItem<string> C18V_S4 { get; }

        public DocumentItem<string> C18V_S5 { get; }
    }
}
