namespace Fendezo.Muitine.Basic.UserDB
{
    public class CompanyType
    {
    }
}
