namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// The state of an IMDAS declaration in its archive (hxarch1). Only None is named in the
    /// program; other states are kept as their numbers.
    /// </summary>
    public enum HxDeclarationStatus
    {
        None = 0
    }
}
