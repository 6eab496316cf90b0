namespace Fendezo.Muitine.Customs.Bd.MIF
{
    /// <summary>
    /// Which goods the valuation applies to.
    /// </summary>
    public enum EMethod
    {
        ForAll,
        ForOnlyContract
    }
}
