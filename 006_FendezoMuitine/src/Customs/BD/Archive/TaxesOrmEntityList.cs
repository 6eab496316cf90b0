namespace Fendezo.Muitine.Customs.BD.Archive
{
    public class TaxesOrmEntityList
    {
    }
}
