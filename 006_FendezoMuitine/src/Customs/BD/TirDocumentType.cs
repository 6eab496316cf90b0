namespace Fendezo.Muitine.Customs.Bd
{
    public class TirDocumentType
    {
    }
}
