namespace Fendezo.Klevas
{
    /// <summary>
    /// Where the program's data lives for this start.
    /// </summary>
    public enum KlevasApplicationMode
    {
        /// <summary>
        /// The database named by the connection data, opened by this process.
        /// </summary>
        Local
    }
}
