using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A goods line released from the warehouse: a part of a stored line (StorageId).
    /// </summary>
    public class MsReleaseDetail : MsDetail
    {
        private MsStorageDetail storage;

        public MsReleaseDetail()
        {
            Changes = new DocumentItem<string>(this, nameof(Changes));
        }

        public DocumentItem<string> Changes { get; }

        /// <summary>
        /// Id of the stored line the goods are released from.
        /// </summary>
        public int StorageId { get; set; }

        /// <summary>
        /// The stored line the goods are released from.
        /// </summary>
        [NotMapped]
        public MsStorageDetail Storage
        {
            get
            {
                if (storage == null && StorageId != 0 && MuitineApplication.Environment?.Database != null)
                    storage = new OrmEntityRow().GetRecordByIdentity<MsStorageDetail>(MuitineApplication.Environment, StorageId);
                return storage;
            }
            set
            {
                storage = value;
                StorageId = value?.Id ?? 0;
            }
        }

        [NotMapped]
        public string ConsignmentNumber => Storage?.HeadDocument?.Reference.Value;

        [NotMapped]
        public string CommodityCodeString => CommodityCode.Value;

        [NotMapped]
        public string DescriptionString => Description.Value;

        [NotMapped]
        public string AdditionalMeasurementUnit => Total.AdditionalUnit.Value;

        /// <summary>
        /// What the stored line held after this release was confirmed.
        /// </summary>
        public decimal BalanceAfter { get; set; }

        /// <summary>
        /// What of the stored line would be left after this release.
        /// </summary>
        [NotMapped]
        public decimal AmountLeftToReleaseInBuffer => (Storage?.LeftToRelease.Amount.Value ?? 0) - Amount;

        [NotMapped]
        public decimal AdditionalAmountLeftToReleaseInBuffer => (Storage?.LeftToRelease.AdditionalAmount.Value ?? 0) - AdditionalAmount;

        /// <summary>
        /// Set while the release list holds more than one part of the same stored line.
        /// </summary>
        [NotMapped]
        public bool MoreThatOneReleaseOfDetailInSameHead { get; set; }

        /// <summary>
        /// A new part of the same stored line, numbered after this one; the amount is entered
        /// on the part.
        /// </summary>
        public MsReleaseDetail SplitDetail()
        {
            var copy = new MsReleaseDetail
            {
                EnvironmentCore = EnvironmentCore,
                HeadId = HeadId,
                Storage = Storage,
                OwnerCode = OwnerCode,
                IsNew = true
            };
            copy.CommodityCode.Value = CommodityCode.Value;
            copy.Description.Value = Description.Value;
            copy.Total.Unit.Value = Total.Unit.Value;
            copy.Total.AdditionalUnit.Value = Total.AdditionalUnit.Value;
            copy.Total.Currency.Value = Total.Currency.Value;
            copy.SequenceNumber.Value = SequenceNumber.Value + 1;
            MoreThatOneReleaseOfDetailInSameHead = true;
            copy.MoreThatOneReleaseOfDetailInSameHead = true;
            return copy;
        }

        /// <summary>
        /// The goods leave the stock: the stored line keeps what is left, and its consignment is
        /// fully released when none of its lines has anything left.
        /// </summary>
        public override void Confirm()
        {
            var stored = Storage;
            if (stored == null)
                return;
            stored.Balance.Amount.Value -= Amount;
            BalanceAfter = stored.Balance.Amount.Value;
            stored.LeftToRelease.Amount.Value -= Amount;
            stored.Balance.AdditionalAmount.Value -= AdditionalAmount;
            stored.LeftToRelease.AdditionalAmount.Value -= AdditionalAmount;
            stored.EnvironmentCore = MuitineApplication.Environment;
            stored.IsNew = false;
            stored.Save();
            var head = new OrmEntityRow().GetRecordByIdentity<Storage>(MuitineApplication.Environment, stored.HeadId);
            if (head == null || head.Details.Any(item => item.Balance.Amount.Value > 0))
                return;
            head.FullyReleased = true;
            head.Save();
        }

        protected override MsHead ReadHead()
        {
            return new OrmEntityRow().GetRecordByIdentity<MsReleaseHead>(MuitineApplication.Environment, HeadId);
        }
    }
}
