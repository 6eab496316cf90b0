using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Framework.Core.Orm
{
    /// <summary>
    /// Connection data of a database server: where it is and the server account. For a file
    /// database, Database is the file.
    /// </summary>
    public abstract class ConnectionPrimaryParameters : ConnectionData
    {
        public string Host { get; set; } = "localhost";

        /// <summary>
        /// 0 means the server's default port.
        /// </summary>
        public int Port { get; set; }

        public string Database { get; set; } = "";

        public string ServerUser { get; set; } = "";

        public string ServerPassword { get; set; } = "";
    }
}
