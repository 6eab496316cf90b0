namespace Fendezo.Muitine.Customs.BD.Header
{
    public class MdasCompanyData
    {
        public bool AlwaysPerformValidation { get; set; }
    }
}
