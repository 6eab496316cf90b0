namespace Fendezo.Muitine.Customs.Bd
{
    public enum ImportDataType
    {
        Archive,
        Emv,
        None,
        Parameters,
        User
    }
}
