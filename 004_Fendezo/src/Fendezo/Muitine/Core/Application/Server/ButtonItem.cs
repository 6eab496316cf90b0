namespace Fendezo.Muitine.Core.Application.Server
{
    /// <summary>
    /// A button cell of a list row.
    /// </summary>
    public class ButtonItem
    {
    }
}
