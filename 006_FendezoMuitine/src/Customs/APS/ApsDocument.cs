using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.APS
{
    public class ApsDocument : MuitineDocumentHead
    {
        public ApsDocument()
        {
            SetDocumentKind(MuitineDocumentType.Aps);
            Header = new ApsHeader(this);
            Parts.Add(Header);
        }

        public ApsHeader Header { get; }

        /// <summary>
        /// Creates a new document, or reads the one editArgs.Identity names from the archive
        /// (paz_arc1).
        /// </summary>
        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            EnvironmentCore = MuitineApplication.Environment;
            if (editArgs.Mode == DocumentEngineMode.New || editArgs.Identity == null)
            {
                IsNew = true;
                IsNewDocumentCreated = true;
                return true;
            }
            var row = DocumentRowMapper.Read<paz_arc1>(EnvironmentCore, Convert.ToString(editArgs.Identity));
            if (row == null)
                return false;
            DocumentRowMapper.CopyFromRow(row, Header);
            Header.DokId.Value = row.CDOKID;
            IsNew = false;
            ResetIsChanged();
            return true;
        }

        /// <summary>
        /// Writes the document to the archive (paz_arc1);
        /// a new one gets its key there.
        /// </summary>
        public override Task ToArchiveAsync()
        {
            return Task.Run(() =>
            {
                var environment = EnvironmentCore ?? MuitineApplication.Environment;
                paz_arc1 row = null;
                if (!IsNew && !string.IsNullOrEmpty(Header.DokId.Value))
                    row = DocumentRowMapper.Read<paz_arc1>(environment, Header.DokId.Value);
                if (row == null)
                {
                    if (string.IsNullOrEmpty(Header.DokId.Value))
                        Header.DokId.Value = Guid.NewGuid().ToString("N");
                    row = new paz_arc1 { EnvironmentCore = environment, IsNew = true };
                }
                DocumentRowMapper.CopyToRow(Header, row);
                row.CDOKID = Header.DokId.Value;
                row.SYS_DAT = DateTime.Now;
                row.Save();
                IsNew = false;
                ResetIsChanged();
            });
        }
    }
}
