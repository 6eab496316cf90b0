namespace Fendezo.Muitine.Basic.Classification
{
    public class DtarCompany
    {
        public bool AlwaysPerformValidation { get; set; }
    }
}
