using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Framework.Core.Application;
using System;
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

        protected override object RowKey => string.IsNullOrEmpty(Header.DokId.Value) ? null : Header.DokId.Value;

        protected override void CreateRowKey() => Header.DokId.Value = Guid.NewGuid().ToString("N");

        /// <summary>
        /// Reads the document from paz_arc1.
        /// </summary>
        protected override void ReadRow(paz_arc1 row)
        {
            DocumentRowMapper.CopyFromRow(row, Header);
            Header.DokId.Value = row.CDOKID;
        }

        /// <summary>
        /// Writes the document to paz_arc1.
        /// </summary>
        protected override void WriteRow(paz_arc1 row, ApplicationEnvironmentCore environment)
        {
            DocumentRowMapper.CopyToRow(Header, row);
            row.CDOKID = Header.DokId.Value;
            row.SYS_DAT = DateTime.Now;
            row.Save();
        }
    }
}
