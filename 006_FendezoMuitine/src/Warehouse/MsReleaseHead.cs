using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A release of goods from the warehouse.
    /// </summary>
    public class MsReleaseHead : MsHead
    {
        public MsReleaseHead()
        {
        }

        /// <summary>
        /// A new line of this release taking what is left of a stored line.
        /// </summary>
        public MsReleaseDetail CreateNewDetailRecord(MsStorageDetail stored)
        {
            var detail = OrmEntityRowCore.CreateRecordByIdentity<MsReleaseDetail>(MuitineApplication.Environment, null);
            detail.HeadId = Id;
            detail.Storage = stored;
            detail.OwnerCode = stored.OwnerCode;
            detail.SequenceNumber.Value = GetDetails().Select(item => item.SequenceNumber.Value).DefaultIfEmpty(0).Max() + 1;
            detail.CommodityCode.Value = stored.CommodityCode.Value;
            detail.Description.Value = stored.Description.Value;
            detail.Total.Unit.Value = stored.Total.Unit.Value;
            detail.Total.AdditionalUnit.Value = stored.Total.AdditionalUnit.Value;
            detail.Total.Currency.Value = stored.Total.Currency.Value;
            detail.Amount = stored.LeftToRelease.Amount.Value;
            detail.AdditionalAmount = stored.LeftToRelease.AdditionalAmount.Value;
            return detail;
        }

        /// <summary>
        /// A release started from a storage consignment (its source) is kept with a line for each
        /// of the consignment's lines that has something left to release.
        /// </summary>
        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            if (!base.LoadData(editArgs))
                return false;
            if (editArgs.Identity == null && !IsSilentMode && (editArgs.DocumentKind == MuitineDocumentType.ReleaseControlBD || editArgs.DocumentLocation == MuitineDocumentLocation.svs))
                TakeFromSvs(Warehouse);
            var source = editArgs.Mode == DocumentEngineMode.New && editArgs.Source?.DocumentLocation == MuitineDocumentLocation.MemorySource
                ? new OrmEntityRow().GetRecordByIdentity<Storage>(MuitineApplication.Environment, editArgs.Source.Identity)
                : null;
            if (source == null)
                return true;
            Save();
            foreach (var stored in source.Details.Where(item => item.IsConfirmed.Value && item.LeftToRelease.Amount.Value > 0))
                CreateNewDetailRecord(stored).Save();
            GoodsCount.Value = GetDetails().Count();
            return true;
        }

        /// <summary>
        /// Each SVS line picked releases its amount of the stored line it names (MstStorageLineId);
        /// a line naming no confirmed stored line is not taken.
        /// </summary>
        public void TakeFromSvs(MsWarehouses warehouse)
        {
            foreach (var line in this.PickFromSvs(warehouse, "", out var first))
            {
                var stored = new OrmEntityRow().GetRecordByIdentity<MsStorageDetail>(MuitineApplication.Environment, line.MstStorageLineId);
                if (stored?.IsConfirmed.Value != true)
                    continue;
                var detail = CreateNewDetailRecord(stored);
                detail.Amount = line.MainQuantity?.Amount ?? detail.Amount;
                detail.Save();
            }
            GoodsCount.Value = GetDetails().Count();
        }

        protected override IEnumerable<MsDetail> GetDetails()
        {
            if (Id == 0 || MuitineApplication.Environment?.Database == null)
                return Enumerable.Empty<MsDetail>();
            return new OrmEntityRow().GetList<MsReleaseDetail>(MuitineApplication.Environment, new Expression().Eq(nameof(MsDetail.HeadId), Id));
        }
    }
}
