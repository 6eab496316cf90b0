using System;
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
        }

        public HxKpnCodeItem calculateKpnCode { get; private set; }

        public DocumentItem<string> harmonisedSystemSubHeadingCode { get; private set; }

        public DocumentItem<string> combinedNomenclatureCode { get; private set; }
    }
}
