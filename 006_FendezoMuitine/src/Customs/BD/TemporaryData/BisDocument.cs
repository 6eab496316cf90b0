namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class BisDocument
    {
    }
}
