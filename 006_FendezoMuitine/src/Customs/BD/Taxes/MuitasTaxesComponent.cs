namespace Fendezo.Muitine.Customs.BD.Taxes
{
    /// <summary>
    /// A tax of a duty option: code, base, rate and sum.
    /// </summary>
    public class MuitasTaxesComponent
    {
        public string Kodas { get; set; }

        public decimal Pagrindas { get; set; }

        public decimal Norma { get; set; }

        public decimal Suma { get; set; }
    }
}
