namespace Fendezo.Klevas
{
    /// <summary>
    /// Whose account a connection is opened with.
    /// </summary>
    public enum DatabaseConnectionType
    {
        /// <summary>
        /// The application user's code and password, checked against the program's users.
        /// </summary>
        ApplicationUser
    }
}
