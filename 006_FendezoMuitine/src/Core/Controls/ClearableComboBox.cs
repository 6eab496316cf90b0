namespace Fendezo.Muitine.Core.Controls
{
    /// <summary>
    /// Imported with using static by the D44 forms; no member of it is used.
    /// </summary>
    public static class ClearableComboBox
    {
    }
}
