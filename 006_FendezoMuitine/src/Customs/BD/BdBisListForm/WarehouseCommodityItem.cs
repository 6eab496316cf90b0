using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    /// <summary>
    /// The goods code (KPN) of a warehouse goods line. A validation with MustShowForm set asks
    /// the line's head for the goods code picker (10 digits while the SVS module is active, else
    /// 8).
    /// </summary>
    public class WarehouseCommodityItem : KpnReferenceItem
    {
        public WarehouseCommodityItem(IDocument parent, string name)
            : base(parent, name)
        {
        }

        private MsHead Head => (Parent as MsDetail)?.parentRef as MsHead ?? (Parent as MsDetail)?.HeadDocument;

        public override DocumentValidationResults Validate()
        {
            if (!MustShowForm || !(Parent is MsDetail))
                return base.Validate();
            MustShowForm = false;
            var result = base.Validate();
            var args = new DataSourceEventArgs { Area = Area, SearchText = KpnCode };
            if (MuitineApplication.Environment?.SVSModule?.IsActive == true)
                Head?.ChooseKpnCode10(args);
            else
                Head?.ChooseKpnCode8(args);
            if (!args.Cancel && args.DataSource is Basic.Kpn.KpnBase record)
                KpnRecord = record;
            return result;
        }

        /// <summary>
        /// After a code was chosen the line takes the code's unit, unless its head keeps the
        /// units in kilograms.
        /// </summary>
        public void ChangedUnit()
        {
            var detail = Parent as MsDetail;
            if (detail == null || string.IsNullOrEmpty(KpnRecord?.mtvnt) || Head?.UnitsMustBeKilograms == true)
                return;
            detail.Total.Unit.Value = KpnRecord.mtvnt;
        }
    }
}
