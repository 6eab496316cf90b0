using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// A document kept as one row of its archive table (TRow) and, when it has goods, the goods
    /// rows of a second table: LoadData starts a new one or reads it, ToArchiveAsync writes it.
    /// </summary>
    public abstract class ArchiveRowDocument<TRow> : MuitineDocumentHead where TRow : OrmEntityRowCore, new()
    {
        /// <summary>
        /// The key of the archive row that editArgs.Identity names.
        /// </summary>
        protected abstract object GetRowKey(object identity);

        /// <summary>
        /// The key of the document's archive row; null while it has none.
        /// </summary>
        protected abstract object RowKey { get; }

        /// <summary>
        /// The key of its archive row once the document has one (also when it was saved after it
        /// was opened new or from a PPM file).
        /// </summary>
        public override string IdentityString => RowKey?.ToString() ?? base.IdentityString;

        /// <summary>
        /// Gives a document without a key one before its first row is written; kinds whose key
        /// the archive gives leave it.
        /// </summary>
        protected virtual void CreateRowKey()
        {
        }

        /// <summary>
        /// Called when a new document is started instead of read.
        /// </summary>
        protected virtual void OnNewDocument()
        {
        }

        /// <summary>
        /// Called when a new document has taken the values of another of its kind.
        /// </summary>
        protected virtual void OnDocumentCopied()
        {
        }

        /// <summary>
        /// Reads the document (and its goods) from its archive row.
        /// </summary>
        protected abstract void ReadRow(TRow row);

        /// <summary>
        /// Writes the document into its archive row and saves it, then its goods rows.
        /// </summary>
        protected abstract void WriteRow(TRow row, ApplicationEnvironmentCore environment);

        /// <summary>
        /// Creates a new document, reads the one editArgs.Identity names from the archive, or the
        /// one of a PPM exchange file.
        /// </summary>
        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            EnvironmentCore = MuitineApplication.Environment;
            if (editArgs.Mode == DocumentEngineMode.MDF && editArgs.PmfFile != null)
            {
                // A file of the PPM exchange folder (PPMExchangeEngine) holds the whole document.
                ReadFile(editArgs.PmfFile);
                IsNew = RowKey == null;
                IsConvertedFromPmf = true;
                return true;
            }
            if (editArgs.Mode == DocumentEngineMode.New || editArgs.Identity == null)
            {
                IsNew = true;
                IsNewDocumentCreated = true;
                var source = editArgs.Source;
                if (source != null && (source.DataSource is ArchiveRowDocument<TRow> || source.DataSource == null && source.DocumentKind.GetClrType() == GetType()))
                    CopyFrom(source);
                else
                    OnNewDocument();
                return true;
            }
            var row = DocumentRowMapper.Read<TRow>(EnvironmentCore, GetRowKey(editArgs.Identity));
            if (row == null)
                return false;
            ReadRow(row);
            IsNew = false;
            ResetIsChanged();
            return true;
        }

        /// <summary>
        /// A new document made from another of its kind (the active one, or one of the archive):
        /// its values without its key.
        /// </summary>
        private void CopyFrom(MuitineDocumentEditArgs source)
        {
            if (source.DataSource is ArchiveRowDocument<TRow> document)
            {
                for (int index = 0; index < Parts.Count; index++)
                    DocumentRowMapper.CopyGroup(document.Parts[index], Parts[index]);
            }
            else if (source.Mode == DocumentEngineMode.MDF && source.PmfFile != null)
                ReadFile(source.PmfFile);
            else if (source.Identity != null && DocumentRowMapper.Read<TRow>(EnvironmentCore, GetRowKey(source.Identity)) is TRow row)
                ReadRow(row);
            var key = typeof(TRow).GetProperties().FirstOrDefault(property => property.IsDefined(typeof(KeyAttribute), true));
            foreach (var pair in DocumentRowMapper.GetColumns(Parts[0]))
                if (string.Equals(pair.Key, key?.Name, StringComparison.OrdinalIgnoreCase))
                    pair.Value.ValueObject = null;
            CreateRowKey();
            OnDocumentCopied();
        }

        /// <summary>
        /// Reads the document and the kinds of its first part from a file of the PPM exchange folder.
        /// </summary>
        private void ReadFile(string file)
        {
            var data = BdPPMFormat.ReadFile(file);
            BDDocument.SetValues(this, (Newtonsoft.Json.Linq.JObject)data["Document"]);
            foreach (var property in DocumentRowMapper.GetKinds(Parts[0]))
                if (data["Kinds"]?[property.Name] != null)
                    property.SetValue(Parts[0], Enum.Parse(property.PropertyType, (string)data["Kinds"][property.Name]));
        }

        /// <summary>
        /// Writes the document to the archive; a new one gets its key there.
        /// </summary>
        public override Task ToArchiveAsync()
        {
            return Task.Run(() =>
            {
                var environment = EnvironmentCore ?? MuitineApplication.Environment;
                TRow row = null;
                if (!IsNew && RowKey != null)
                    row = DocumentRowMapper.Read<TRow>(environment, RowKey);
                if (row == null)
                {
                    if (RowKey == null)
                        CreateRowKey();
                    row = new TRow { EnvironmentCore = environment, IsNew = true };
                }
                WriteRow(row, environment);
                IsNew = false;
                ResetIsChanged();
                // The open archive lists of the kind show the saved document.
                environment.RegisterDataChange(typeof(TRow), RowKey);
            });
        }

        /// <summary>
        /// Replaces the goods by the goods rows of the archive (keyColumn = key, in the order of
        /// lineColumn); read, when given, copies what the column names do not.
        /// </summary>
        protected void ReadGoods<TGoodRow, TGood>(DocumentCollection<TGood> goods, string keyColumn, object key, string lineColumn, Func<TGood> newGood, Action<TGoodRow, TGood> read = null)
            where TGoodRow : OrmEntityRowCore, new() where TGood : DocumentGroup, new()
        {
            goods.Clear();
            foreach (var goodRow in DocumentRowMapper.ReadGoods<TGoodRow>(EnvironmentCore, keyColumn, key, lineColumn))
            {
                var good = newGood();
                DocumentRowMapper.CopyFromRow(goodRow, good);
                read?.Invoke(goodRow, good);
                goods.Add(good);
            }
        }

        /// <summary>
        /// Replaces the archive's goods rows (keyColumn = key) by one row a good, numbered from 1;
        /// write, when given, copies what the column names do not. The form's blank rows after the
        /// last filled one are not goods.
        /// </summary>
        protected static void WriteGoods<TGoodRow, TGood>(ApplicationEnvironmentCore environment, IEnumerable<TGood> goods, string keyColumn, object key, string lineColumn, Func<int, TGoodRow> newGoodRow, Action<TGood, TGoodRow> write = null)
            where TGoodRow : OrmEntityRowCore, new() where TGood : DocumentGroup
        {
            var goodRows = DocumentRowMapper.ReadGoods<TGoodRow>(environment, keyColumn, key, lineColumn);
            goodRows.Clear();
            int lineNo = 0;
            foreach (var good in goods.Reverse().SkipWhile(good => good.IsEmpty).Reverse())
            {
                var goodRow = newGoodRow(++lineNo);
                DocumentRowMapper.CopyToRow(good, goodRow);
                write?.Invoke(good, goodRow);
                goodRows.Add(goodRow);
            }
            goodRows.Save();
        }
    }
}
