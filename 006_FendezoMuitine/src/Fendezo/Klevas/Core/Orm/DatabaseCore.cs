/*
 * Base for a database that maps row classes to tables and reads and writes them through ADO.NET. A
 * subclass supplies the connection, parameters and dialect-specific SQL text. This class builds
 * SELECT, COUNT, INSERT, UPDATE and DELETE statements from a Table description and an optional
 * Expression filter, and binds every value as a numbered parameter. Each row operation first calls
 * EnsureTable, which creates or widens a table once per table name for the life of the instance.
 * Every statement opens and disposes its own connection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// A database the ORM and the query engine work on: connections, commands, the SQL dialect
    /// and the tables of the row classes.
    /// </summary>
    public abstract class DatabaseCore
    {
        /// <summary>
        /// One Table description per row type, built on first request by GetTable and shared across
        /// threads; GetOrAdd keeps a single result per type even if two threads build one at once.
        /// </summary>
        private readonly ConcurrentDictionary<Type, Table> tables = new ConcurrentDictionary<Type, Table>();
        /// <summary>
        /// Names of the tables EnsureTable has already created or brought up to date; only whether
        /// a name is present is read, and names differing only in case count as one.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> checkedTables = new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        // The key values each row was read or last written with, so an UPDATE finds the row after its key was edited.
        private readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, object[]> storedKeys = new System.Runtime.CompilerServices.ConditionalWeakTable<object, object[]>();

        protected DatabaseCore(ConnectionData connectionData)
        {
            ConnectionData = connectionData;
        }

        public ConnectionData ConnectionData { get; }

        /// <summary>
        /// True for databases that put the row limit into the select (SELECT TOP n).
        /// </summary>
        public virtual bool IsMsStyleLimit => false;

        /// <summary>
        /// OpenConnection calls Open on the result, so the connection should come back closed.
        /// </summary>
        public abstract DbConnection CreateConnection();

        public abstract DbParameter GetDbParameter(string parameterName, object parameterValue);

        /// <summary>
        /// Wraps every table and column name placed into the generated SQL.
        /// </summary>
        public abstract string QuoteName(string name);

        public abstract string AdjustBooleanExpression(bool value);

        public abstract string GenerateValueString(object value);

        public abstract string GenerateLikeSentence(string value, bool beginMode, bool notLike);

        public abstract string AdjustInListExpression(string expression, string list);

        public abstract string AdjustExpression(string expression, bool isCondition);

        /// <summary>
        /// Select appends this after any WHERE and ORDER BY, and only when limit is above zero.
        /// </summary>
        public abstract string GetLimitSql(int limit);

        /// <summary>
        /// EnsureTable runs this only when TableExists reports that the table is missing.
        /// </summary>
        protected abstract string GetCreateTableSql(Table table);

        protected abstract bool TableExists(DbConnection connection, string tableName);

        /// <summary>
        /// AddMissingColumns compares the names returned here with field names, ignoring case.
        /// </summary>
        protected abstract IEnumerable<string> GetColumnNames(DbConnection connection, string tableName);

        /// <summary>
        /// AddMissingColumns runs one such statement for each missing field, in field order.
        /// </summary>
        protected abstract string GetAddColumnSql(Table table, OrmField field);

        /// <summary>
        /// The caller owns the returned open connection and must dispose it.
        /// </summary>
        public DbConnection OpenConnection()
        {
            var connection = CreateConnection();
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Returns null for a null type; otherwise returns the cached Table for that type.
        /// </summary>
        public Table GetTable(Type rowType)
        {
            if (rowType == null) return null;
            return tables.GetOrAdd(rowType, type => new Table(type));
        }

        /// <summary>
        /// Creates the row class's table in its plainest form when the database lacks it, and adds
        /// the columns of the row class's fields that a table made by an earlier version lacks.
        /// </summary>
        public Table EnsureTable(Type rowType)
        {
            var table = GetTable(rowType);
            // The check is keyed by table name and is never cleared, so later changes made to the
            // table outside this instance go unnoticed.
            if (checkedTables.ContainsKey(table.Name))
                return table;

            using (var connection = OpenConnection())
            {
                // A newly created table gets no column check; an existing table is widened with
                // any columns it lacks.
                if (!TableExists(connection, table.Name))
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = GetCreateTableSql(table);
                        command.ExecuteNonQuery();
                    }
                }
                else
                    AddMissingColumns(connection, table);
            }
            // The name is marked only after the statements succeed, so a failure leaves the table
            // to be checked again on the next call.
            checkedTables[table.Name] = true;
            return table;
        }

        /// <summary>
        /// Adds to the row class's table, when an earlier version made it, the columns it lacks;
        /// gives their names.
        /// </summary>
        public List<string> AddMissingColumns(Type rowType)
        {
            // Unlike EnsureTable, this reads the column list again even when the table was checked
            // before.
            var table = EnsureTable(rowType);
            using (var connection = OpenConnection())
                return AddMissingColumns(connection, table);
        }

        private List<string> AddMissingColumns(DbConnection connection, Table table)
        {
            // Example: a table with columns id and NAME, mapped to fields Id, Name and Note, gives
            // a missing list of just Note. Columns the row class lacks are left alone.
            var columns = new HashSet<string>(GetColumnNames(connection, table.Name), StringComparer.OrdinalIgnoreCase);
            var missing = table.Fields.Where(field => !columns.Contains(field.Name)).ToList();
            foreach (var field in missing)
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = GetAddColumnSql(table, field);
                    command.ExecuteNonQuery();
                }
            // Names come in field order; the list is empty when nothing was missing.
            return missing.Select(field => field.Name).ToList();
        }

        /// <summary>
        /// The caller disposes the command; a null parameter list gives a statement with no
        /// parameters.
        /// </summary>
        private DbCommand CreateCommand(DbConnection connection, string sql, IEnumerable<DbParameter> parameters)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            if (parameters != null)
                foreach (var parameter in parameters)
                    command.Parameters.Add(parameter);
            return command;
        }

        /// <summary>
        /// Returns the affected-row count that the provider reports.
        /// </summary>
        public int ExecuteNonQuery(string sql, IEnumerable<DbParameter> parameters = null)
        {
            using (var connection = OpenConnection())
            using (var command = CreateCommand(connection, sql, parameters))
                return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query gives no rows.
        /// </summary>
        public object ExecuteScalar(string sql, IEnumerable<DbParameter> parameters = null)
        {
            using (var connection = OpenConnection())
            using (var command = CreateCommand(connection, sql, parameters))
                return command.ExecuteScalar();
        }

        /// <summary>
        /// Loads every row into the DataTable before the reader and connection are disposed, so the
        /// result stays usable after return.
        /// </summary>
        public DataTable ExecuteDataTable(string sql, IEnumerable<DbParameter> parameters = null)
        {
            using (var connection = OpenConnection())
            using (var command = CreateCommand(connection, sql, parameters))
            using (var reader = command.ExecuteReader())
            {
                var table = new DataTable();
                table.Load(reader);
                return table;
            }
        }

        /// <summary>
        /// Executes an INSERT and gives the value the database made for the identity column.
        /// </summary>
        public abstract object ExecuteInsert(string sql, IEnumerable<DbParameter> parameters);

        /// <summary>
        /// Reads the rows of T that match the filter (all rows with no filter).
        /// </summary>
        public List<T> Select<T>(Expression filter, int limit = 0) where T : new() =>
            Select(typeof(T), filter, limit).Cast<T>().ToList();

        /// <summary>
        /// Reads the rows of the row class that match the filter (all rows with no filter).
        /// </summary>
        public List<object> Select(Type rowType, Expression filter, int limit = 0)
        {
            var table = EnsureTable(rowType);
            var parameters = new List<DbParameter>();
            string sql = "SELECT * FROM " + QuoteName(table.Name);

            // The filter writes the WHERE text and may add its values to parameters, which are
            // then bound to the command; a null filter or blank text leaves every row selected.
            string where = filter?.GetWhereSql(this, parameters);
            if (!string.IsNullOrWhiteSpace(where))
                sql += " WHERE " + where;
            string order = filter?.GetOrderSql(this);
            if (!string.IsNullOrWhiteSpace(order))
                sql += " ORDER BY " + order;
            // A limit of zero or below means no limit.
            if (limit > 0)
                sql += " " + GetLimitSql(limit);

            var result = new List<object>();
            using (var connection = OpenConnection())
            using (var command = CreateCommand(connection, sql, parameters))
            using (var reader = command.ExecuteReader())
            {
                // Maps each result column to a field by name once per query; a column with no
                // matching field gives null and is skipped while rows are filled.
                var columns = Enumerable.Range(0, reader.FieldCount)
                    .Select(index => table.GetField(reader.GetName(index)))
                    .ToArray();
                while (reader.Read())
                {
                    // Activator.CreateInstance needs a public parameterless constructor on the row
                    // type.
                    var row = Activator.CreateInstance(rowType);
                    // A database NULL reaches SetValue as DBNull.Value.
                    for (int index = 0; index < columns.Length; index++)
                        columns[index]?.SetValue(row, reader.GetValue(index));
                    // Remembers the key values as read, so a later Save updates this row through
                    // them even if its key fields are edited in between.
                    storedKeys.Add(row, table.KeyFields.Select(item => item.GetValue(row)).ToArray());
                    result.Add(row);
                }
            }
            return result;
        }

        /// <summary>
        /// Filters the same way as Select, without ORDER BY or a limit; Convert.ToInt32 accepts
        /// whatever numeric type the provider returns for COUNT(*).
        /// </summary>
        public int Count<T>(Expression filter)
        {
            var table = EnsureTable(typeof(T));
            var parameters = new List<DbParameter>();
            string sql = "SELECT COUNT(*) FROM " + QuoteName(table.Name);
            string where = filter?.GetWhereSql(this, parameters);
            if (!string.IsNullOrWhiteSpace(where))
                sql += " WHERE " + where;
            return Convert.ToInt32(ExecuteScalar(sql, parameters));
        }

        /// <summary>
        /// Writes the row: an INSERT when isNew, else an UPDATE by its key. A new row's identity
        /// is set from the database.
        /// </summary>
        public void Save(object row, bool isNew)
        {
            var table = EnsureTable(row.GetType());
            var parameters = new List<DbParameter>();

            if (isNew)
            {
                // The identity field is left out so the database fills it in; every other field,
                // keys included, is written. Parameters are numbered in field order.
                var fields = table.Fields.Where(item => !item.IsIdentity).ToList();
                string sql = "INSERT INTO " + QuoteName(table.Name) + " (" + string.Join(", ", fields.Select(item => QuoteName(item.Name)))
                    + ") VALUES (" + string.Join(", ", fields.Select(item => AddParameter(parameters, item.GetValue(row)))) + ")";
                var identity = ExecuteInsert(sql, parameters);
                // The generated identity is copied back only when the table has an identity field
                // and a value came back.
                if (table.IdentityField != null && identity != null)
                    table.IdentityField.SetValue(row, identity);
            }
            else
            {
                // Throws before anything is written when the table has no key fields.
                var keys = GetKeyFields(table);
                storedKeys.TryGetValue(row, out var stored);
                // Without stored keys, key fields are left out of SET and WHERE matches their
                // current values. With stored keys, non-identity key fields are written too and
                // WHERE matches the stored values, which line up with keys because both come from
                // table.KeyFields. Example: a row read with Code 'A' and edited to 'B' gets Code
                // set to 'B' where Code matched 'A'.
                var fields = table.Fields.Where(item => !item.IsKey || (stored != null && !item.IsIdentity)).ToList();
                // A row whose table has only key fields, and which has no stored keys, has nothing
                // to set; no statement runs and its stored keys stay as they were.
                if (fields.Count == 0) return;
                string sql = "UPDATE " + QuoteName(table.Name) + " SET "
                    + string.Join(", ", fields.Select(item => QuoteName(item.Name) + " = " + AddParameter(parameters, item.GetValue(row))))
                    + " WHERE " + string.Join(" AND ", keys.Select((item, index) => QuoteName(item.Name) + " = " + AddParameter(parameters, stored != null ? stored[index] : item.GetValue(row))));
                ExecuteNonQuery(sql, parameters);
            }
            // The old entry is removed first because ConditionalWeakTable.Add throws for a row
            // already present. The current key values, including a new identity, become the stored
            // keys for the next Save.
            storedKeys.Remove(row);
            storedKeys.Add(row, table.KeyFields.Select(item => item.GetValue(row)).ToArray());
        }

        /// <summary>
        /// Writes only the named columns of a stored row (an UPDATE by its key).
        /// </summary>
        public void Update(object row, IEnumerable<string> fieldNames)
        {
            var table = EnsureTable(row.GetType());
            // A null list counts as empty; names match fields regardless of case, and key fields
            // are never written even when named.
            var names = new HashSet<string>(fieldNames ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
            var fields = table.Fields.Where(item => !item.IsKey && names.Contains(item.Name)).ToList();
            if (fields.Count == 0) return;
            var parameters = new List<DbParameter>();
            // Unlike Save, WHERE matches the row's current key values, and the stored keys are not
            // refreshed.
            var keys = GetKeyFields(table);
            string sql = "UPDATE " + QuoteName(table.Name) + " SET "
                + string.Join(", ", fields.Select(item => QuoteName(item.Name) + " = " + AddParameter(parameters, item.GetValue(row))))
                + " WHERE " + string.Join(" AND ", keys.Select(item => QuoteName(item.Name) + " = " + AddParameter(parameters, item.GetValue(row))));
            ExecuteNonQuery(sql, parameters);
        }

        /// <summary>
        /// Deletes by the row's current key values and returns the affected count; throws when the
        /// table has no key fields. The row's stored keys are left in place.
        /// </summary>
        public int Delete(object row)
        {
            var table = EnsureTable(row.GetType());
            var parameters = new List<DbParameter>();
            string sql = "DELETE FROM " + QuoteName(table.Name) + " WHERE "
                + string.Join(" AND ", GetKeyFields(table).Select(item => QuoteName(item.Name) + " = " + AddParameter(parameters, item.GetValue(row))));
            return ExecuteNonQuery(sql, parameters);
        }

        /// <summary>
        /// Guards UPDATE and DELETE, whose WHERE clause would otherwise be empty.
        /// </summary>
        private List<OrmField> GetKeyFields(Table table)
        {
            var keys = table.KeyFields.ToList();
            if (keys.Count == 0)
                throw new InvalidOperationException($"Table {table.Name} has no key fields.");
            return keys;
        }

        private string AddParameter(List<DbParameter> parameters, object value)
        {
            string name = "@p" + parameters.Count;
            parameters.Add(GetDbParameter(name, value));
            return name;
        }
    }
}
