/*
 * Stores a header-only document as a paz_arc1 row, keyed by the header's DokId. A new document
 * takes default names from the customs module settings, and the next number when auto-numbering is
 * on. Reading and writing copy fields through DocumentRowMapper and handle DokId and the save time
 * separately.
 */
using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Framework.Core.Application;
using System;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.APS
{
    public class ApsDocument : ArchiveRowDocument<paz_arc1>
    {
        public ApsDocument()
        {
            SetDocumentKind(MuitineDocumentType.Aps);
            Header = new ApsHeader(this);
            Parts.Add(Header);
        }

        public ApsHeader Header { get; }

        protected override object GetRowKey(object identity) => Convert.ToString(identity);

        /// <summary>
        /// An empty DokId means there is no key yet; CreateRowKey fills it with a 32-character hex
        /// GUID.
        /// </summary>
        protected override object RowKey => string.IsNullOrEmpty(Header.DokId.Value) ? null : Header.DokId.Value;

        protected override void CreateRowKey() => Header.DokId.Value = Guid.NewGuid().ToString("N");

        /// <summary>
        /// A new certificate takes the trading company's details from the settings and, with
        /// PAZ_AutoNumbering, the series and the next number.
        /// </summary>
        protected override void OnNewDocument()
        {
            var module = MuitineApplication.Environment.CustomsModule;
            foreach (var (item, value) in new[] { (Header.Trader, module.PAZ_ImPav.Value), (Header.Manager, module.PAZ_IMVAD.Value),
                (Header.Financier, module.PAZ_IMFIN.Value), (Header.SubmittedDocument, module.PAZ_PARDDOK.Value) })
                if (!string.IsNullOrEmpty(value))
                    item.Value = value;
            if (module.PAZ_AutoNumbering)
            {
                // The counter is raised before use, so a stored 41 gives this document the number
                // 42.
                module.PAZ_AutoNumbNumeris.Value++;
                Header.NotesSeries.Value = module.PAZ_AutoNumbSerija.Value;
                Header.Number.Value = module.PAZ_AutoNumbNumeris.Value.ToString();
            }
        }

        /// <summary>
        /// Reads the document from paz_arc1.
        /// </summary>
        protected override void ReadRow(paz_arc1 row)
        {
            DocumentRowMapper.CopyFromRow(row, Header);
            // DokId is set from CDOKID explicitly after the mapper runs.
            Header.DokId.Value = row.CDOKID;
        }

        /// <summary>
        /// Writes the document to paz_arc1.
        /// </summary>
        protected override void WriteRow(paz_arc1 row, ApplicationEnvironmentCore environment)
        {
            DocumentRowMapper.CopyToRow(Header, row);
            row.CDOKID = Header.DokId.Value;
            // The row takes the local time of writing, and Save comes last so that every field is
            // set first.
            row.SYS_DAT = DateTime.Now;
            row.Save();
        }
    }
}
