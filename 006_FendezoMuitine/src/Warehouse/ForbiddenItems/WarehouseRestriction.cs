using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.Warehouse.ForbiddenItems
{
    /// <summary>
    /// A restriction of a warehouse for a range of goods codes: goods that may not be stored
    /// (ForbiddenItem) or a storage time limit (StoragePeriod).
    /// </summary>
    public class WarehouseRestriction : ClassificationOrmEntityRow
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public WarehouseRestrictionType RestrictionType { get; set; }

        public string WarehouseCode { get; set; }

        /// <summary>
        /// The procedure the restriction holds for (8: every procedure).
        /// </summary>
        public int WarehouseProcedure { get; set; }

        public string FromCode { get; set; }

        public string ToCode { get; set; }

        public int StorageDayLimit { get; set; }

        public int WarnAfterDays { get; set; }

        [NotMapped]
        public Warehouse.WarehouseProcedure StorageProcedureRecord
        {
            get { return (Warehouse.WarehouseProcedure)WarehouseProcedure; }
            set { WarehouseProcedure = (int)value; }
        }

        /// <summary>
        /// Makes sure the restrictions' table is there before its list is shown.
        /// </summary>
        public static void EnsureRestriction()
        {
            MuitineApplication.Environment.Database.EnsureTable(typeof(WarehouseRestriction));
        }
    }
}
