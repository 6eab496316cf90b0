using Fendezo.Klevas.Core.Orm;
using MySqlConnector;

namespace Fendezo.Framework.Core.Orm.MySql
{
    /// <summary>
    /// Connection to a MySQL/MariaDB server: host, port, database and the server account.
    /// </summary>
    public class MySqlConnectionData : ConnectionPrimaryParameters
    {
        public MySqlConnectionData()
        {
        }

        /// <summary>
        /// Takes host, port, database and server account from a MySQL connection string.
        /// </summary>
        public MySqlConnectionData(string connectionString)
        {
            var builder = new MySqlConnectionStringBuilder(connectionString);
            Host = builder.Server;
            Port = (int)builder.Port;
            Database = builder.Database;
            ServerUser = builder.UserID;
            ServerPassword = builder.Password;
        }

        public override string ConnectionString
        {
            get
            {
                var builder = new MySqlConnectionStringBuilder
                {
                    Server = Host ?? "localhost",
                    Database = Database ?? "",
                    UserID = ServerUser ?? "",
                    Password = ServerPassword ?? ""
                };
                if (Port > 0)
                    builder.Port = (uint)Port;
                return builder.ConnectionString;
            }
        }

        public override DatabaseCore CreateDatabase() => new DatabaseMysql(this);
    }
}
