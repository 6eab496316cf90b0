namespace Fendezo.Muitine.Warehouse.Print
{
    public enum MsGuarantiesCalculatorMode
    {
        /// <summary>
        /// Only the use on Date.
        /// </summary>
        CurrentOnly,
        /// <summary>
        /// The use of every day from HistoryFromDate to Date.
        /// </summary>
        HistoryOnly
    }
}
