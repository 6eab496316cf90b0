/*
 * Keeps the commodity code typed into calculateKpnCode split into the HS subheading and combined
 * nomenclature items. The split runs on each ValueChanged of that item, so the two derived items
 * follow every change for as long as the handler stays attached.
 */
using System;
using System.Linq;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class CommodityCodeGroup : DocumentGroup
    {
        public CommodityCodeGroup()
        {
            CreateItems();
        }

        public CommodityCodeGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            calculateKpnCode = new HxKpnCodeItem(this, nameof(calculateKpnCode));
            harmonisedSystemSubHeadingCode = new DocumentItem<string>(this, nameof(harmonisedSystemSubHeadingCode));
            combinedNomenclatureCode = new DocumentItem<string>(this, nameof(combinedNomenclatureCode));
            // The code typed (9999.99, or 9999.99.99 in transit) gives the declaration's parts: its first six
            // digits the HS subheading, the next two the combined nomenclature code.
            calculateKpnCode.ValueChanged += (sender, e) =>
            {
                // Keeps only digits, so dots and spaces drop out: "8471.30.00" gives "84713000",
                // which is split into "847130" and "00". A null value becomes an empty string.
                var digits = new string((calculateKpnCode.Value ?? "").Where(char.IsDigit).ToArray());
                harmonisedSystemSubHeadingCode.Value = digits.Length > 6 ? digits.Substring(0, 6) : digits;
                // Six digits or fewer leave this null, so "8471.30" gives "847130" and no CN code.
                // When there are more than six digits, every digit after the sixth goes here.
                combinedNomenclatureCode.Value = digits.Length > 6 ? digits.Substring(6) : null;
            };
        }

        public HxKpnCodeItem calculateKpnCode { get; private set; }

        public DocumentItem<string> harmonisedSystemSubHeadingCode { get; private set; }

        public DocumentItem<string> combinedNomenclatureCode { get; private set; }
    }
}
