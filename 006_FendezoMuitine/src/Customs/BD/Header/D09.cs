namespace Fendezo.Muitine.Customs.BD.Header
{
    public class D09 : CompanyData
    {
    }
}
