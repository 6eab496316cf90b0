using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A goods line brought into the warehouse, with what of it is left, reserved and still to
    /// release.
    /// </summary>
    public class MsStorageDetail : MsDetail
    {
        public MsStorageDetail()
        {
            Balance = new StatisticsOfDetail(this, nameof(Balance));
            Reserved = new StatisticsOfDetail(this, nameof(Reserved));
            LeftToRelease = new StatisticsOfDetail(this, nameof(LeftToRelease));
            StorageTermDateEnd = new DocumentItem<DateTime>(this, nameof(StorageTermDateEnd));
        }

        /// <summary>
        /// Raised when the amount of a line with an additional unit changed, to ask for the
        /// additional amount; Cancel keeps the amount the line had.
        /// </summary>
        public event Action<DataSourceEventArgs> AmountFormCaller;

        /// <summary>
        /// The head the line is edited under.
        /// </summary>
        [NotMapped]
        public MsStorageHead Header
        {
            get { return HeadDocument as MsStorageHead; }
            set { HeadDocument = value; }
        }

        public StatisticsOfDetail Balance { get; }

        public StatisticsOfDetail Reserved { get; }

        public StatisticsOfDetail LeftToRelease { get; }

        public DocumentItem<DateTime> StorageTermDateEnd { get; }

        // The table keeps what is left, to release and reserved as BALANCEAMOUNT, ... columns.

        public decimal BalanceAmount
        {
            get { return Balance.Amount.Value; }
            set { Balance.Amount.Value = value; }
        }

        public decimal BalanceAdditionalAmount
        {
            get { return Balance.AdditionalAmount.Value; }
            set { Balance.AdditionalAmount.Value = value; }
        }

        public decimal LeftToReleaseAmount
        {
            get { return LeftToRelease.Amount.Value; }
            set { LeftToRelease.Amount.Value = value; }
        }

        public decimal LeftToReleaseAdditionalAmount
        {
            get { return LeftToRelease.AdditionalAmount.Value; }
            set { LeftToRelease.AdditionalAmount.Value = value; }
        }

        public decimal ReservedAmount
        {
            get { return Reserved.Amount.Value; }
            set { Reserved.Amount.Value = value; }
        }

        public decimal ReservedAdditionalAmount
        {
            get { return Reserved.AdditionalAmount.Value; }
            set { Reserved.AdditionalAmount.Value = value; }
        }

        /// <summary>
        /// After the amount changed from previousAmount: a line with an additional unit asks for
        /// its additional amount; when that is canceled the amount goes back.
        /// </summary>
        public void CheckAmount(decimal previousAmount)
        {
            if (Total.Amount.Value == previousAmount || string.IsNullOrEmpty(Total.AdditionalUnit.Value))
                return;
            var eventArgs = new DataSourceEventArgs(this);
            AmountFormCaller?.Invoke(eventArgs);
            if (eventArgs.Cancel)
                Total.Amount.Value = previousAmount;
        }

        /// <summary>
        /// A line without a currency takes the currency of its head, or EUR when the head has none.
        /// </summary>
        public void FillDefaultUnits()
        {
            if (string.IsNullOrEmpty(Total.Currency.Value))
                Total.Currency.Value = string.IsNullOrEmpty(Header?.Currency.Value) ? "EUR" : Header.Currency.Value;
        }

        /// <summary>
        /// Some confirmed consignment in temporary storage holds goods whose storage term has
        /// ended.
        /// </summary>
        public static bool IsTemporaryStoragePeriodEndedForAtLeastOneGood()
        {
            var environment = MuitineApplication.Environment;
            if (environment?.Database == null || environment.WarehouseModule?.IsActive != true)
                return false;
            var today = DateTime.Today;
            return new OrmEntityRow().GetList<Storage>(environment,
                    new Expression().Eq(nameof(MsHead.StorageProcedureCode), (int)WarehouseProcedure.TemporaryStorage))
                .Where(head => head.IsConfirmed.Value)
                .SelectMany(head => head.Details)
                .Any(detail => detail.Balance.Amount.Value > 0 && detail.StorageTermDateEnd.Value != DateTime.MinValue
                    && detail.StorageTermDateEnd.Value.Date < today);
        }

        /// <summary>
        /// The goods enter the stock: all of the line is left and may be released.
        /// </summary>
        public override void Confirm()
        {
            Balance.Amount.Value = LeftToRelease.Amount.Value = Total.Amount.Value;
            Balance.AdditionalAmount.Value = LeftToRelease.AdditionalAmount.Value = Total.AdditionalAmount.Value;
        }

        protected override MsHead ReadHead()
        {
            return new OrmEntityRow().GetRecordByIdentity<MsStorageHead>(MuitineApplication.Environment, HeadId);
        }
    }
}
