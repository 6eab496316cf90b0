namespace Fendezo.Muitine.Basic.UserDB
{
    /// <summary>
    /// The legal status of a company of the register (its "Statusas"); each name is the text key
    /// of its title.
    /// </summary>
    public enum CompanyType
    {
        JuridinisAsmuo,
        FizinisAsmuo,
        JuridinioAsmensTeisiuNeturintiImone
    }
}
