using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Controls.Grid;
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// Base of every ORM row. A row class's public read/write properties of simple types are the
    /// columns of its table (see Table); the rows are read and written through the
    /// environment's database.
    /// </summary>
    public class OrmEntityRowCore : IOrmDataRow, IDisposable
    {
        private OrmEntityRowCore editCopy;

        public OrmEntityRowCore()
        {
        }

        /// <summary>
        /// The environment the row was read with or created for.
        /// </summary>
        [XmlIgnore]
        public ApplicationEnvironmentCore EnvironmentCore { get; set; }

        [XmlIgnore]
        public DocumentEngineMode mode { get; set; } = DocumentEngineMode.Default;

        /// <summary>
        /// True until the row is written for the first time.
        /// </summary>
        [XmlIgnore]
        public bool IsNew { get; set; } = true;

        /// <summary>
        /// The row was read from its table.
        /// </summary>
        [XmlIgnore]
        public bool IsLoaded { get; set; }

        /// <summary>
        /// The row's values were changed since it was read or written; UpdateDatabase clears it.
        /// </summary>
        [XmlIgnore]
        public virtual bool IsChanged { get; set; }

        /// <summary>
        /// Set before UpdateDatabase to remove the row from its table.
        /// </summary>
        [XmlIgnore]
        public bool IsDeleted { get; set; }

        [XmlIgnore]
        public object Identity
        {
            get
            {
                var table = GetDatabase(false)?.GetTable(GetType()) ?? new Table(GetType());
                var keys = table.KeyFields.ToList();
                if (keys.Count == 0) return null;
                if (keys.Count == 1) return keys[0].GetValue(this);
                return string.Join("|", keys.Select(item => item.GetValue(this)));
            }
        }

        [XmlIgnore]
        public IOrmDataRow BindableComponent => (IOrmDataRow)editCopy ?? this;

        [XmlIgnore]
        public bool IsEditing => editCopy != null;

        public virtual IOrmDataRow BeginEdit()
        {
            editCopy = (OrmEntityRowCore)MemberwiseClone();
            editCopy.editCopy = null;
            return editCopy;
        }

        public virtual void CommitEdit()
        {
            if (editCopy == null) return;
            var copy = editCopy;
            editCopy = null;
            FillFrom(copy);
            IsChanged = IsChanged || copy.IsChanged;
        }

        public virtual void CancelEdit()
        {
            editCopy = null;
        }

        /// <summary>
        /// The row is no longer shown: an edit still open is dropped. Rows holding more override it.
        /// </summary>
        public virtual void Dispose()
        {
            editCopy = null;
        }

        /// <summary>
        /// Copies the values of the public read/write properties that both rows have (not the
        /// row's own bookkeeping: environment, mode, IsNew, ...).
        /// </summary>
        public virtual void FillFrom(IOrmDataRow source)
        {
            if (source == null) return;
            var sourceType = source.GetType();
            foreach (var property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).GroupBy(item => item.Name).Select(group => group.First()))
            {
                if (!property.CanWrite || property.GetSetMethod() == null || property.GetIndexParameters().Length > 0) continue;
                if (typeof(OrmEntityRowCore).GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance) != null) continue;
                // The first match is the most derived one when a class redeclares a property.
                var sourceProperty = sourceType.GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(item => item.Name == property.Name);
                if (sourceProperty == null || !sourceProperty.CanRead || sourceProperty.GetIndexParameters().Length > 0) continue;
                if (!property.PropertyType.IsAssignableFrom(sourceProperty.PropertyType)) continue;
                property.SetValue(this, sourceProperty.GetValue(source, null), null);
            }
        }

        protected DatabaseCore GetDatabase(bool required = true)
        {
            var database = EnvironmentCore?.Database;
            if (database == null && required)
                throw new InvalidOperationException("The row has no connected environment.");
            return database;
        }

        private static DatabaseCore GetDatabase(ApplicationEnvironmentCore environment)
        {
            if (environment?.Database == null)
                throw new InvalidOperationException("The environment is not connected to a database.");
            return environment.Database;
        }

        private static T Loaded<T>(T row, ApplicationEnvironmentCore environment, DocumentEngineMode engineMode) where T : OrmEntityRowCore
        {
            row.EnvironmentCore = environment;
            row.IsNew = false;
            row.IsLoaded = true;
            row.mode = engineMode;
            return row;
        }

        #region Reading

        public static OrmEntity<T> CreateList<T>(ApplicationEnvironmentCore environment, Expression filter = null,
            DocumentEngineMode engineMode = DocumentEngineMode.Default) where T : OrmEntityRowCore, new()
        {
            var list = new OrmEntity<T> { Environment = environment };
            foreach (var row in GetDatabase(environment).Select<T>(filter))
                list.Add(Loaded(row, environment, engineMode));
            list.MarkLoaded();
            return list;
        }

        /// <summary>
        /// The first row that matches the filter, or null.
        /// </summary>
        public static T CreateRecord<T>(ApplicationEnvironmentCore environment, Expression filter,
            DocumentEngineMode engineMode = DocumentEngineMode.Default, AdditionalValuesSetDelegate setAdditionalValuesFunction = null)
            where T : OrmEntityRowCore, new()
        {
            var row = GetDatabase(environment).Select<T>(filter, 1).FirstOrDefault();
            if (row == null) return null;
            Loaded(row, environment, engineMode);
            setAdditionalValuesFunction?.Invoke(row);
            return row;
        }

        /// <summary>
        /// With a null identity, a new row that is not yet in the table; else the row with that
        /// key, or null.
        /// </summary>
        public static T CreateRecordByIdentity<T>(ApplicationEnvironmentCore environment, object identity,
            DocumentEngineMode engineMode = DocumentEngineMode.Default, IOrmDataRow parent = null,
            AdditionalValuesSetDelegate setAdditionalValuesFunction = null) where T : OrmEntityRowCore, new()
        {
            T row;
            if (identity == null)
            {
                row = new T { EnvironmentCore = environment, IsNew = true, mode = engineMode };
                GetDatabase(environment).EnsureTable(typeof(T));
                row.SetDefaultDocumentValues();
                row.SetNewDocumentValues();
            }
            else
            {
                var table = GetDatabase(environment).GetTable(typeof(T));
                var keys = table.IdentityField != null ? new[] { table.IdentityField } : table.KeyFields.ToArray();
                if (keys.Length == 0)
                    throw new InvalidOperationException($"Table {table.Name} has no key fields.");
                // A key of several fields comes as Identity gives it: the values joined by "|".
                var values = keys.Length == 1 ? new[] { identity } : identity.ToString().Split('|');
                var filter = new Expression();
                for (int index = 0; index < keys.Length && index < values.Length; index++)
                    filter.Eq(keys[index].Name, values[index]);
                row = GetDatabase(environment).Select<T>(filter, 1).FirstOrDefault();
                if (row == null) return null;
                Loaded(row, environment, engineMode);
            }
            setAdditionalValuesFunction?.Invoke(row);
            return row;
        }

        public OrmEntity<T> GetList<T>(ApplicationEnvironmentCore environment, Expression filter = null,
            DocumentEngineMode engineMode = DocumentEngineMode.Default) where T : OrmEntityRowCore, new()
            => CreateList<T>(environment, filter, engineMode);

        public T GetRecord<T>(ApplicationEnvironmentCore environment, Expression filter,
            DocumentEngineMode engineMode = DocumentEngineMode.Default, AdditionalValuesSetDelegate setAdditionalValuesFunction = null)
            where T : OrmEntityRowCore, new()
            => CreateRecord<T>(environment, filter, engineMode, setAdditionalValuesFunction);

        public T GetRecordByIdentity<T>(ApplicationEnvironmentCore environment, object identity,
            DocumentEngineMode engineMode = DocumentEngineMode.Default, IOrmDataRow parent = null,
            AdditionalValuesSetDelegate setAdditionalValuesFunction = null) where T : OrmEntityRowCore, new()
            => CreateRecordByIdentity<T>(environment, identity, engineMode, parent, setAdditionalValuesFunction);

        /// <summary>
        /// The row as its table holds it now, read again by its key (null when it is not there).
        /// </summary>
        public virtual OrmEntityRowCore LoadFromDatabaseClean(DocumentEngineMode engineMode = DocumentEngineMode.Default)
        {
            var database = GetDatabase();
            var table = database.GetTable(GetType());
            var filter = new Expression();
            foreach (var key in table.KeyFields)
                filter.Eq(key.Name, key.GetValue(this));
            if (filter.IsEmpty)
                throw new InvalidOperationException($"Table {table.Name} has no key fields.");
            var row = (OrmEntityRowCore)database.Select(GetType(), filter, 1).FirstOrDefault();
            return row == null ? null : Loaded(row, EnvironmentCore, engineMode);
        }

        /// <summary>
        /// A copy of the row's values (the same objects for values that are not simple).
        /// </summary>
        public virtual object Clone()
        {
            var copy = (OrmEntityRowCore)MemberwiseClone();
            copy.editCopy = null;
            return copy;
        }

        public int CountGetList<T>(ApplicationEnvironmentCore environment, Expression filter = null) where T : OrmEntityRowCore, new()
            => GetDatabase(environment).Count<T>(filter);

        #endregion

        #region Writing

        /// <summary>
        /// Makes the row a new record with the values a new record starts with.
        /// </summary>
        public virtual void MakeNew()
        {
            IsNew = true;
            IsLoaded = false;
            SetDefaultDocumentValues();
            SetNewDocumentValues();
        }

        /// <summary>
        /// Prepares a row that is not read from a table (a form's own data): its default values.
        /// </summary>
        public virtual void Load()
        {
            SetDefaultDocumentValues();
            IsLoaded = true;
        }

        /// <summary>
        /// Gives a row just made (not read from its table) its default values.
        /// </summary>
        protected virtual void SetDefaultDocumentValues()
        {
        }

        /// <summary>
        /// Gives a new row the values a new record starts with; runs after SetDefaultDocumentValues.
        /// </summary>
        protected virtual void SetNewDocumentValues()
        {
        }

        /// <summary>
        /// Checks the row before it is written; throws (OrmIntegrityException) when it may not be.
        /// </summary>
        public virtual void DefaultValidate()
        {
        }

        public void Validate() => DefaultValidate();

        /// <summary>
        /// Checks that the row may be deleted; throws when it may not.
        /// </summary>
        public virtual void ValidateDelete()
        {
        }

        /// <summary>
        /// Writes the row to its table: deleted when IsDeleted, inserted when new, else updated.
        /// </summary>
        public virtual void UpdateDatabase()
        {
            var database = GetDatabase();
            if (IsDeleted)
            {
                if (IsNew) return;
                ValidateDelete();
                database.Delete(this);
                return;
            }
            DefaultValidate();
            database.Save(this, IsNew);
            IsNew = false;
            IsChanged = false;
        }

        /// <summary>
        /// Writes only the named columns of the row; a new row is written whole.
        /// </summary>
        public virtual void UpdateRecord(string[] fieldNames)
        {
            if (IsNew)
            {
                UpdateDatabase();
                return;
            }
            GetDatabase().Update(this, fieldNames);
            IsChanged = false;
        }

        public virtual void Save() => Save(false);

        /// <summary>
        /// Writes the row (UpdateDatabase); fromCache says the values come from a cached row
        /// rather than an edit, which the table write does not tell apart.
        /// </summary>
        public virtual void Save(bool fromCache)
        {
            UpdateDatabase();
        }

        public virtual void Delete()
        {
            IsDeleted = true;
            UpdateDatabase();
        }

        #endregion
    }
}
