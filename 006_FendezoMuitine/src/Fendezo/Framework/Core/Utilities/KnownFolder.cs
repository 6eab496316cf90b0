namespace Fendezo.Framework.Core.Utilities
{
    /// <summary>
    /// Folders of the user the program asks for by kind.
    /// </summary>
    public enum KnownFolder
    {
        Documents
    }
}
