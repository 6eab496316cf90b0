/*
 * Company data extended with three text items, C01PAP1, C01PAP2 and C01S, on top of whatever
 * CompanyData already holds.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C01Group : CompanyData
    {
        /// <summary>
        /// Chains with a null parent through CompanyData's constructor.
        /// </summary>
        public C01Group() : this(null)
        {
        }

        public C01Group(IDocument parent) : base(parent)
        {
            C01PAP1 = new DocumentItem<string>(this, nameof(C01PAP1));
            C01PAP2 = new DocumentItem<string>(this, nameof(C01PAP2));
            C01S = new DocumentItem<string>(this, nameof(C01S));
        }

        public DocumentItem<string> C01PAP1 { get; }

        public DocumentItem<string> C01PAP2 { get; }

        public DocumentItem<string> C01S { get; }
    }
}
