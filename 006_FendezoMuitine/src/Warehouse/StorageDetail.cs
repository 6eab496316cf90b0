using System;
using System.ComponentModel.DataAnnotations.Schema;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// A stored goods line (of MsStorageDetail) as the sheet of goods and the goods turnover
    /// report print it.
    /// </summary>
    [Table(nameof(MsStorageDetail))]
    public class StorageDetail : OrmEntityRow
    {
        public string Id { get; set; }

        public int HeadId { get; set; }

        public int SequenceNumber { get; set; }

        public string CommodityCode { get; set; }

        public string Description { get; set; }

        public decimal Amount { get; set; }

        public string Unit { get; set; }

        public decimal BalanceAmount { get; set; }

        public DateTime StorageTermDateEnd { get; set; }
    }
}
