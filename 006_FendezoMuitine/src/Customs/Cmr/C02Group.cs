/*
 * Company data plus one extra text item, C02S, owned by this group.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class C02Group : CompanyData
    {
        public C02Group() : this(null)
        {
        }

        public C02Group(IDocument parent) : base(parent)
        {
            C02S = new DocumentItem<string>(this, nameof(C02S));
        }

        public DocumentItem<string> C02S { get; }
    }
}
