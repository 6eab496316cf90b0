namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Which setting a list opens with.
    /// </summary>
    public enum CurrentSettingMode
    {
        /// <summary>
        /// The one the user had last.
        /// </summary>
        Remembered = 0,
        /// <summary>
        /// The setting chosen in code if one is, else the default.
        /// </summary>
        BrowseDefaultIfSetted,
        /// <summary>
        /// The user's own settings only.
        /// </summary>
        WithCurrentUser
    }
}
