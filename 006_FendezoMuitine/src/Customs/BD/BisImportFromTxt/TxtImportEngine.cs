using System;
using System.IO;
using System.Linq;
using System.Text;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Smgs;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    /// <summary>
    /// Imports rows of a declaration from a text file, read as Options say, into Result.
    /// </summary>
    public abstract class TxtImportEngine<TOptions, TItem> : SimpleDataTaskRunner
        where TOptions : ImportOptions, new()
        where TItem : OrmEntityRowCore, new()
    {
        protected TxtImportEngine(ApplicationEnvironmentCore environment, BDDocument document) : base(environment, false)
        {
            Document = document;
            // The import dialog takes its document's font.
            Options.Parent = document;
            Options.OptionsDBF = typeof(TItem).Name;
            Options.ImportFieldsOrmCollection = ImportField.GetList(environment, Options.OptionsDBF);
        }

        public IDocument Document { get; }

        public TOptions Options { get; } = new TOptions();

        public DocumentCollection<TItem> Result { get; } = new DocumentCollection<TItem>();

        /// <summary>
        /// Each line of the file (split at TAB, or at the separator given) is one row: each import
        /// field takes its column into the row's box of its name.
        /// </summary>
        protected override void RunAction()
        {
            Result.Clear();
            var fields = Options.ImportFieldsOrmCollection.Cast<ImportField>().Where(field => field.EilNr > 0 && !string.IsNullOrWhiteSpace(field.Laukas)).ToList();
            var separator = Options.CurrentSeperatorSelection.Value != 1 && Options.SeparatorMark?.Length == 1 ? Options.SeparatorMark[0] : '\t';
            var encoding = Options.FileEncoding == FileEncoding.UTF8 ? Encoding.UTF8 : Encoding.GetEncoding(1257);
            foreach (var line in File.ReadAllLines(Options.FileName, encoding).Where(line => line.Trim().Length > 0))
            {
                var values = line.Split(separator);
                var item = CreateItem();
                var columns = DocumentRowMapper.GetColumns(item as DocumentGroup).ToDictionary(pair => pair.Key, pair => pair.Value, StringComparer.OrdinalIgnoreCase);
                foreach (var field in fields.Where(field => field.EilNr <= values.Length))
                {
                    if (!columns.TryGetValue(field.Laukas.Trim(), out var documentItem))
                        throw new InvalidOperationException(field.Laukas);
                    documentItem.ValueObject = values[field.EilNr - 1].Trim();
                }
                Result.Add(item);
            }
        }

        protected virtual TItem CreateItem()
        {
            return new TItem();
        }
    }
}
