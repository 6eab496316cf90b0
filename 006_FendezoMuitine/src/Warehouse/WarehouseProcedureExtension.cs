using Fendezo.Klevas;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Query;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Texts and choice lists of the warehouse procedures and consignment states.
    /// </summary>
    public static class WarehouseProcedureExtension
    {
        /// <summary>
        /// The procedures whose consignments the circulation details report counts: every
        /// procedure (All is a choice of the lists, not a procedure of a consignment).
        /// </summary>
        public static IEnumerable<WarehouseProcedure> CirculationDetailsReportProcedures =>
            Enum.GetValues(typeof(WarehouseProcedure)).Cast<WarehouseProcedure>().Where(item => item != WarehouseProcedure.All);

        public static string ToTitle(this WarehouseProcedure procedure)
        {
            return Lang.GetString(procedure.ToString());
        }

        public static string ToTitle(this WarehouseState state)
        {
            return Lang.GetString(state.ToString());
        }

        /// <summary>
        /// The procedures to choose from (without All), the number as the key.
        /// </summary>
        public static IEnumerable<EnumerationItem> GetEnumeration()
        {
            return Enum.GetValues(typeof(WarehouseProcedure)).Cast<WarehouseProcedure>().Where(item => item != WarehouseProcedure.All)
                .Select(item => new EnumerationItem((int)item, key => item.ToTitle()));
        }

        public static IEnumerable<EnumerationItem> GetConsignmentStateEnumeration()
        {
            return Enum.GetValues(typeof(WarehouseState)).Cast<WarehouseState>().Select(item => new EnumerationItem((int)item, key => item.ToTitle()));
        }
    }
}
