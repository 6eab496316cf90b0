namespace Fendezo.Muitine.Customs.BD.Taxes
{
    public class MuitasTaxesFormData
    {
    }
}
