namespace Fendezo.Muitine.SVS.Data
{
    /// <summary>
    /// A quantity of SVS data with its unit.
    /// </summary>
    public class SvsQuantity
    {
        public decimal Amount { get; set; }

        public string Unit { get; set; }

        /// <summary>
        /// The amount and the unit, as the lists show them.
        /// </summary>
        public string ToTitle()
        {
            return $"{Amount} {Unit}".Trim();
        }
    }
}
