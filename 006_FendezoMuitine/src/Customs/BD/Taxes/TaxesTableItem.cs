/*
 * Document group holding only LangelId, which is a plain string property rather than a
 * DocumentItem.
 */
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public class TaxesTableItem : DocumentGroup
    {
        public TaxesTableItem()
        {
        }

        public TaxesTableItem(IDocument parent) : base(parent)
        {
        }

        public string LangelId { get; set; }
    }
}
