namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// The blank a TIR carnet is filled on (the repository names none of its values).
    /// </summary>
    public enum TirDocumentType
    {
    }
}
