namespace Fendezo.Framework.Core.Application
{
    /// <summary>
    /// Settings of the session the connection opens.
    /// </summary>
    public class ConnectionParameters
    {
        /// <summary>
        /// The language of the program's texts (a culture name such as "lt-LT"); empty keeps the
        /// system's.
        /// </summary>
        public string Language { get; set; }
    }
}
