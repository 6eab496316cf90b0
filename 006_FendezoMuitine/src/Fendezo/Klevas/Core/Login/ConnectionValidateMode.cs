namespace Fendezo.Klevas.Core.Login
{
    /// <summary>
    /// What a connection's data is checked against when it is accepted.
    /// </summary>
    public enum ConnectionValidateMode
    {
        /// <summary>
        /// No check of the application user.
        /// </summary>
        Off,
        /// <summary>
        /// The application user and password are checked.
        /// </summary>
        Application
    }
}
