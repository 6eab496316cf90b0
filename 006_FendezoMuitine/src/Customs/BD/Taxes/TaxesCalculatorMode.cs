/*
 * Four calculator modes; Normal, the zero value, is the default.
 */
namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public enum TaxesCalculatorMode
    {
        Normal,
        Post,
        Runway,
        TransitCalc
    }
}
