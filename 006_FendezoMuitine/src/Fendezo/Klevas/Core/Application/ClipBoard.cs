namespace Fendezo.Klevas.Core.Application
{
    /// <summary>
    /// Named by a using static directive (Klevas/Core/Query/QueryXmlSerializer.cs); nothing of it
    /// is called.
    /// </summary>
    public static class ClipBoard
    {
    }
}
