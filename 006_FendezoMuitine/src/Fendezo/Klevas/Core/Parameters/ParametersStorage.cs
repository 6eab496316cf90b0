/*
 * Reads, writes, copies and deletes per-user parameter values, keyed by user code, group and name,
 * in one table of the environment's database. Every public method opens its own connection, makes
 * sure the table exists, then runs a single parameterised statement. The table check runs once per
 * database object and is remembered in a static field shared by all calls. Upserts rely on MySQL's
 * ON DUPLICATE KEY UPDATE against the table's three-column primary key.
 */
using System.Data.Common;
using Fendezo.Framework.Core.Application;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// Keeps parameter values in the environment's database, table klevas_parameters (made in its
    /// plainest form when missing). Without a connected database nothing is read or written.
    /// </summary>
    internal static class ParametersStorage
    {
        private const string TableName = "klevas_parameters";
        /// <summary>
        /// The database object whose table was last created or found, compared by reference.
        /// </summary>
        private static object checkedDatabase;

        public static string Read(ApplicationEnvironmentCore environment, string userCode, string group, string name)
        {
            var database = environment?.Database;
            // No environment or no database reads as no value, the same as a missing row.
            if (database == null) return null;

            using (var connection = database.OpenConnection())
            {
                EnsureTable(database, connection);
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = $"SELECT value FROM {TableName} WHERE user_code = @user AND group_key = @group AND name = @name";
                    AddParameters(database, command, userCode, group, name);
                    var result = command.ExecuteScalar();
                    // A missing row and a stored NULL both come back as null.
                    return result == null || result is System.DBNull ? null : (string)result;
                }
            }
        }

        public static void Write(ApplicationEnvironmentCore environment, string userCode, string group, string name, string value)
        {
            var database = environment?.Database;
            if (database == null) return;

            using (var connection = database.OpenConnection())
            {
                EnsureTable(database, connection);
                using (var command = connection.CreateCommand())
                {
                    // A row with the same user, group and name has its value replaced; otherwise a
                    // new row is added.
                    command.CommandText = $"INSERT INTO {TableName} (user_code, group_key, name, value) VALUES (@user, @group, @name, @value) ON DUPLICATE KEY UPDATE value = @value";
                    AddParameters(database, command, userCode, group, name);
                    command.Parameters.Add(database.GetDbParameter("@value", value));
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Gives the user userTo every parameter kept for userFrom, with userFrom's value.
        /// </summary>
        public static void CopyUser(ApplicationEnvironmentCore environment, string userFrom, string userTo)
        {
            var database = environment?.Database;
            if (database == null) return;

            using (var connection = database.OpenConnection())
            {
                EnsureTable(database, connection);
                using (var command = connection.CreateCommand())
                {
                    // Rows that userTo already has for the same group and name take userFrom's
                    // value, while rows only userTo has stay as they are. Copying a user onto
                    // itself rewrites the same values.
                    command.CommandText = $"INSERT INTO {TableName} (user_code, group_key, name, value) SELECT @to, group_key, name, value FROM {TableName} WHERE user_code = @from ON DUPLICATE KEY UPDATE value = VALUES(value)";
                    command.Parameters.Add(database.GetDbParameter("@to", userTo ?? ""));
                    command.Parameters.Add(database.GetDbParameter("@from", userFrom ?? ""));
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes every parameter kept for the user.
        /// </summary>
        public static void DeleteUser(ApplicationEnvironmentCore environment, string userCode)
        {
            var database = environment?.Database;
            if (database == null) return;

            using (var connection = database.OpenConnection())
            {
                EnsureTable(database, connection);
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = $"DELETE FROM {TableName} WHERE user_code = @user";
                    command.Parameters.Add(database.GetDbParameter("@user", userCode ?? ""));
                    command.ExecuteNonQuery();
                }
            }
        }

        private static void AddParameters(Orm.DatabaseCore database, DbCommand command, string userCode, string group, string name)
        {
            // Null becomes empty text because the key columns are NOT NULL, so null and empty text
            // name the same row.
            command.Parameters.Add(database.GetDbParameter("@user", userCode ?? ""));
            command.Parameters.Add(database.GetDbParameter("@group", group ?? ""));
            command.Parameters.Add(database.GetDbParameter("@name", name ?? ""));
        }

        private static void EnsureTable(Orm.DatabaseCore database, DbConnection connection)
        {
            // Skips the check when this same database object was the last one checked; any other
            // object is checked again.
            if (checkedDatabase == database) return;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = $"CREATE TABLE IF NOT EXISTS {TableName} (user_code VARCHAR(20) NOT NULL, group_key VARCHAR(100) NOT NULL, name VARCHAR(100) NOT NULL, value TEXT NULL, PRIMARY KEY (user_code, group_key, name))";
                command.ExecuteNonQuery();
            }
            // Set only after the statement succeeds, so a failed creation is tried again on the
            // next call.
            checkedDatabase = database;
        }
    }
}
