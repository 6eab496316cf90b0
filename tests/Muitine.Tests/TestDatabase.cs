using System;
using System.IO;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Security;
using Muitine.Tests.Application;
using MySqlConnector;
using Xunit;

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

        /// <summary>
        /// Prepares the runner's environment, saves the user (with the password, when one is given)
        /// and connects it behind a passed licence check.
        /// </summary>
        protected static MuitineEnvironment ConnectUser(MuitineApplicationRunner runner, string code = "01", string password = "slaptas")
        {
            var environment = (MuitineEnvironment)runner.Prepare();
            var user = new muitvart { user_kod = code, user_name = "Test " + code, IsPasswordRequired = password != null };
            if (password != null) user.ChangePassword(password);
            var database = environment.ConnectionData.CreateDatabase();
            database.EnsureTable(typeof(muitvart));
            database.Save(user, true);
            Assert.True(environment.ConnectUser());
            PassedLicence.Leave(environment);
            return environment;
        }

        public virtual void Dispose()
        {
            // The test's database goes with its idle connections, which would otherwise stay open until
            // the pool let them go and, over a fast run, take every connection the server allows.
            MySqlConnection.ClearAllPools();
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
