using System;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Report parameters for the guarantee view: an end date and a day count, from which the start
    /// date is derived.
    /// </summary>
    public class GuaranteeReportProperties: OrmEntityRow
    {
        /// <summary>
        /// Defaults to the current warehouse of the running environment; this can be null, and
        /// the report then shows no data.
        /// </summary>
        public GuaranteeReportProperties(): this(MuitineApplication.Environment?.WarehouseModule?.CurrentWarehouse)
        {
        }
        
        public GuaranteeReportProperties(MsWarehouses warehouse)
        {
            Warehouse = warehouse;
        }
        /// <summary>
        /// Ataskaitos pradžios data
        /// </summary>
        public DateTime DateFrom => DateTo.AddDays(-HistoryDays);
        
        /// <summary>
        /// Atakaitos pabaigos data (šiandien)
        /// </summary>
        public DateTime DateTo { get; set; }
        
        /// <summary>
        /// Pertoliai dienomis (pradžios ir pabaigos datų skirtumas)
        /// </summary>
        public int HistoryDays { get; set; }
        
        /// <summary>
        /// Formos antraštė
        /// </summary>
        public string Title => $"Garantijos naudojimo ataskaita ({Warehouse?.Code} {Warehouse?.Name})";
        
        /// <summary>
        /// Sandėlis, kurio ataskaita atliekama
        /// </summary>
        public MsWarehouses Warehouse { get; }
        
        /// <summary>
        /// Ataskaitai naudojami duomenys
        /// </summary>
        public MsGuaranteeInfo Report { get; set; }

        
        /// <summary>
        /// Inicializacija
        /// </summary>
        protected override void SetNewDocumentValues()
        {
            base.SetNewDocumentValues();

            // For example, on 15 March DateTo is 15 March and HistoryDays is 29 (back to 15
            // February), so DateFrom is 15 February.
            DateTo = DateTime.Now.Date;
            // The length of one calendar month back from today, 28 to 31 days, not a fixed 30.
            HistoryDays = Convert.ToInt32((DateTo - DateTo.AddMonths(-1)).TotalDays);
        }
    }
}
