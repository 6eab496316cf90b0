namespace Fendezo.Muitine.Customs.Bd.MIF
{
    /// <summary>
    /// How carriage is declared (header box D45_SND).
    /// </summary>
    public enum ESND
    {
        CarriageIncreasesPrice,
        CarriageAsSeparateDeclaration
    }
}
