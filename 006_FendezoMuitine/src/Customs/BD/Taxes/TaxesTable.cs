/*
 * Taxes table choices KP7 to KP9, with None as the zero default.
 */
namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public enum TaxesTable
    {
        None,
        KP7,
        KP8,
        KP9
    }
}
