namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// The blank a TIR carnet is filled on: a carnet of 4, 6, 14 or 20 vouchers.
    /// </summary>
    public enum TirDocumentType
    {
        _4,
        _6,
        _14,
        _20
    }
}
