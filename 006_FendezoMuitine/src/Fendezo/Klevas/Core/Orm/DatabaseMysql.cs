using Fendezo.Framework.Core.Application;
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// MySQL/MariaDB through MySqlConnector.
    /// </summary>
    public class DatabaseMysql : DatabaseCore
    {
        /// <summary>
        /// Every connection talks utf8mb4 whatever the connection string says.
        /// </summary>
        public static bool AlwaysUtf8 { get; set; }

        public DatabaseMysql(ConnectionData connectionData) : base(connectionData)
        {
        }

        public string ConnectionString
        {
            get
            {
                var builder = new MySqlConnectionStringBuilder(ConnectionData.ConnectionString);
                if (AlwaysUtf8)
                    builder.CharacterSet = "utf8mb4";
                if (ApplicationEnvironmentCore.DefaultMaxConnections > 0)
                    builder.MaximumPoolSize = (uint)ApplicationEnvironmentCore.DefaultMaxConnections;
                return builder.ConnectionString;
            }
        }

        public override DbConnection CreateConnection() => new MySqlConnection(ConnectionString);

        /// <summary>
        /// Creates the connection's database (schema) when the server lacks it.
        /// </summary>
        public void CreateDatabaseIfMissing()
        {
            var builder = new MySqlConnectionStringBuilder(ConnectionString);
            string database = builder.Database;
            builder.Database = "";
            using (var connection = new MySqlConnection(builder.ConnectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "CREATE DATABASE IF NOT EXISTS " + QuoteName(database)
                        + (AlwaysUtf8 ? " CHARACTER SET utf8mb4" : "");
                    command.ExecuteNonQuery();
                }
            }
        }

        public override DbParameter GetDbParameter(string parameterName, object parameterValue) =>
            new MySqlParameter(parameterName, parameterValue ?? DBNull.Value);

        public override string QuoteName(string name) => "`" + name.Replace("`", "``") + "`";

        public override string AdjustBooleanExpression(bool value) => value ? "1" : "0";

        public override string GenerateValueString(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return "NULL";
                case bool flag:
                    return flag ? "1" : "0";
                case DateTime date:
                    return "'" + date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                case Enum enumValue:
                    return Convert.ToInt64(enumValue, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                case IFormattable number when !(value is Guid):
                    return number.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return "'" + MySqlHelper.EscapeString(value.ToString()) + "'";
            }
        }

        /// <summary>
        /// A LIKE clause for the text: "begins with" in beginMode, else "contains".
        /// </summary>
        public override string GenerateLikeSentence(string value, bool beginMode, bool notLike)
        {
            string escaped = MySqlHelper.EscapeString(value ?? "").Replace("%", "\\%").Replace("_", "\\_");
            return (notLike ? " NOT LIKE " : " LIKE ") + "'" + (beginMode ? "" : "%") + escaped + "%'";
        }

        public override string AdjustInListExpression(string expression, string list) => expression + " IN (" + list + ")";

        private static readonly Regex iifRegex = new Regex(@"\bIIF\s*\(", RegexOptions.IgnoreCase);

        /// <summary>
        /// Turns the expression into MySQL's dialect (IIF( becomes IF().
        /// </summary>
        public override string AdjustExpression(string expression, bool isCondition) =>
            expression == null ? null : iifRegex.Replace(expression, "IF(");

        public override string GetLimitSql(int limit) => "LIMIT " + limit.ToString(CultureInfo.InvariantCulture);

        protected override bool TableExists(DbConnection connection, string tableName)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @name";
                command.Parameters.Add(GetDbParameter("@name", tableName));
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        protected override string GetCreateTableSql(Table table)
        {
            var columns = table.Fields.Select(field => QuoteName(field.Name) + " " + GetColumnType(field)
                + (field.IsKey ? " NOT NULL" : " NULL") + (field.IsIdentity ? " AUTO_INCREMENT" : "")).ToList();
            var keys = table.KeyFields.ToList();
            if (keys.Count > 0)
                columns.Add("PRIMARY KEY (" + string.Join(", ", keys.Select(item => QuoteName(item.Name))) + ")");

            return "CREATE TABLE IF NOT EXISTS " + QuoteName(table.Name) + " (" + string.Join(", ", columns) + ")"
                + (AlwaysUtf8 ? " DEFAULT CHARSET=utf8mb4" : "");
        }

        protected override string GetAddColumnSql(Table table, OrmField field) =>
            "ALTER TABLE " + QuoteName(table.Name) + " ADD COLUMN " + QuoteName(field.Name) + " " + GetColumnType(field) + " NULL";

        private static string GetColumnType(OrmField field)
        {
            var type = Nullable.GetUnderlyingType(field.Type) ?? field.Type;
            if (type.IsEnum) return "INT";
            if (type == typeof(string)) return field.IsKey ? "VARCHAR(191)" : "TEXT";
            if (type == typeof(bool)) return "TINYINT(1)";
            if (type == typeof(byte)) return "TINYINT UNSIGNED";
            if (type == typeof(sbyte)) return "TINYINT";
            if (type == typeof(short)) return "SMALLINT";
            if (type == typeof(ushort)) return "SMALLINT UNSIGNED";
            if (type == typeof(int)) return "INT";
            if (type == typeof(uint)) return "INT UNSIGNED";
            if (type == typeof(long)) return "BIGINT";
            if (type == typeof(ulong)) return "BIGINT UNSIGNED";
            if (type == typeof(float)) return "FLOAT";
            if (type == typeof(double)) return "DOUBLE";
            if (type == typeof(decimal)) return "DECIMAL(20,6)";
            if (type == typeof(DateTime)) return "DATETIME";
            if (type == typeof(TimeSpan)) return "TIME";
            if (type == typeof(Guid)) return "CHAR(36)";
            if (type == typeof(char)) return "CHAR(1)";
            if (type == typeof(byte[])) return "LONGBLOB";
            return "TEXT";
        }

        public override object ExecuteInsert(string sql, IEnumerable<DbParameter> parameters)
        {
            using (var connection = (MySqlConnection)OpenConnection())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                if (parameters != null)
                    foreach (var parameter in parameters)
                        command.Parameters.Add(parameter);
                command.ExecuteNonQuery();
                return command.LastInsertedId;
            }
        }
    }
}
