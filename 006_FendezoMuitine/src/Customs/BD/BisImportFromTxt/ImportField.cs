using System.Collections.Generic;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    /// <summary>
    /// One import field of a text file import: the import options it belongs to (OptionsDBF), the
    /// column of the file's line it is read from (EilNr, from 1) and the box of the row it fills
    /// (Laukas, named as the archive's column).
    /// </summary>
    public class ImportField : OrmEntityRow
    {
        /// <summary>
        /// The import fields an import starts with: the goods' code, description, gross and net
        /// mass and price; a container's number; a document's kind, number and date; a vehicle's number.
        /// </summary>
        private static readonly Dictionary<string, string[]> defaultFields = new Dictionary<string, string[]>
        {
            ["BDGood"] = new[] { "D33", "D312P1", "D35", "D38", "D42" },
            ["Container"] = new[] { "ContainerNumber" },
            ["ProducedDocument"] = new[] { "D44IMPicker", "INUMER", "IDATA" },
            ["IdentityCrossingBorderListItem"] = new[] { "Numeris" },
        };

        public int Id { get; set; }

        public string Options { get; set; }

        public int EilNr { get; set; }

        public string Laukas { get; set; }

        /// <summary>
        /// The import fields of the options, in their order; the first time, the default ones are stored.
        /// </summary>
        public static OrmEntity<ImportField> GetList(ApplicationEnvironmentCore environment, string options)
        {
            var list = CreateList<ImportField>(environment, new Expression().Eq(nameof(Options), options).Order(nameof(EilNr)));
            if (list.Count == 0 && defaultFields.TryGetValue(options, out var fields))
            {
                for (int i = 0; i < fields.Length; i++)
                    list.Add(new ImportField { EnvironmentCore = environment, Options = options, EilNr = i + 1, Laukas = fields[i] });
                list.Save();
            }
            return list;
        }
    }
}
