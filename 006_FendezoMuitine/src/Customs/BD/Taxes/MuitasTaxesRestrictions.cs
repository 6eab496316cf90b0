namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public class MuitasTaxesRestrictions
    {
    }
}
