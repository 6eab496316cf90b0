using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using System.ComponentModel.DataAnnotations.Schema;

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
        public decimal Amount
        {
            get { return Total.Amount.Value; }
            set { Total.Amount.Value = value; }
        }

        [NotMapped]
        public decimal AdditionalAmount
        {
            get { return Total.AdditionalAmount.Value; }
            set { Total.AdditionalAmount.Value = value; }
        }

        [NotMapped]
        public decimal StatisticalValue
        {
            get { return Total.StatisticalValue.Value; }
            set { Total.StatisticalValue.Value = value; }
        }

        [NotMapped]
        public string CommodityCodeString => CommodityCode.Value;

        [NotMapped]
        public string DescriptionString => Description.Value;

        [NotMapped]
        public string AdditionalMeasurementUnit => Total.AdditionalUnit.Value;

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

        protected override MsHead ReadHead()
        {
            return new OrmEntityRow().GetRecordByIdentity<MsReleaseHead>(MuitineApplication.Environment, HeadId);
        }
    }
}
