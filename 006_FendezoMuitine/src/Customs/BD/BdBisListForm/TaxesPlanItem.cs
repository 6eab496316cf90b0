namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    /// <summary>
    /// A tax of a taxes plan: its tax code.
    /// </summary>
    public class TaxesPlanItem
    {
        public string mokest { get; set; }
    }
}
