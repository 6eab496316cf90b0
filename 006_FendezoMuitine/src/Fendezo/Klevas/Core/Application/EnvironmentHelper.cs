namespace Fendezo.Klevas.Core.Application
{
    /// <summary>
    /// Named by a using static directive (Core/Document/PackageManagerUiDispacherItem.cs); nothing
    /// of it is called.
    /// </summary>
    public static class EnvironmentHelper
    {
    }
}
