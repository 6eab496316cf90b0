using System;
using System.IO;
using MySqlConnector;

namespace Muitine.Tests
{
    /// <summary>
    /// A database (muitine_test_&lt;area&gt;_&lt;8 hex&gt;) and a program home of a test class's own, the
    /// home's settings pointing at the database; made before each test and dropped after it.
    /// </summary>
    public abstract class TestDatabase : IDisposable
    {
        protected const string Server = "Server=127.0.0.1;Port=3306;User ID=muitine_test;Password=muitine_test";
        protected readonly string Database;
        protected readonly string home;

        protected TestDatabase(string area)
        {
            Database = "muitine_test_" + area + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "muitine-" + area + "-" + Guid.NewGuid().ToString("N"))).FullName;
            Execute("CREATE DATABASE " + Database + " CHARACTER SET utf8mb4");
            Directory.CreateDirectory(Path.Combine(home, "cfg"));
            WriteSettings("");
        }

        /// <summary>
        /// Writes the home's settings: the database, the LAN server, and the more settings given
        /// (each ", \"Name\": value").
        /// </summary>
        protected void WriteSettings(string more, string lanServer = "http://127.0.0.1:5000")
        {
            File.WriteAllText(Path.Combine(home, "cfg", "muitine.config.json"),
                "{ \"AppSettings\": { \"ConnectionString\": \"" + Server + ";Database=" + Database + "\", \"MuitineServerAddress\": \"" + lanServer + "\"" + more + " } }");
        }

        public virtual void Dispose()
        {
            Directory.Delete(home, true);
            Execute("DROP DATABASE IF EXISTS " + Database);
        }

        private static void Execute(string sql)
        {
            using (var connection = new MySqlConnection(Server))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }
    }
}
