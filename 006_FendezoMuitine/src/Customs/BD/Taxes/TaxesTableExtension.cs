/*
 * Returns a TaxesTable member's name as text, for example KP8 for KP8.
 */
namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public static class TaxesTableExtension
    {
        public static string ToString(TaxesTable table)
        {
            return table.ToString();
        }
    }
}
