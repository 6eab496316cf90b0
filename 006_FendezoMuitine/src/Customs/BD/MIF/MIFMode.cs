/*
 * An enum of two values; Normal is 0, so it is also the default.
 */
namespace Fendezo.Muitine.Customs.Bd.MIF
{
    public enum MIFMode
    {
        Normal,
        AfterSave
    }
}
