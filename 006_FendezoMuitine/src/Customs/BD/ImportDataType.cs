using System;

namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// What an import from the old program takes; the options are combined.
    /// </summary>
    [Flags]
    public enum ImportDataType
    {
        None = 0,
        Archive = 1,
        User = 2,
        Emv = 4,
        Parameters = 8
    }
}
