namespace Fendezo.Muitine.TraderRegister.IE07
{
    /// <summary>
    /// How the goods of an arrival were unloaded.
    /// </summary>
    public enum UnloadType
    {
        None
    }
}
