using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class SmgsDocument : MuitineDocumentHead
    {
        public SmgsDocument()
        {
            SetDocumentKind(MuitineDocumentType.Smgs);
            Header = new SmgsHeader(this);
            Goods = new DocumentCollection<SmgsGood>(this, nameof(Goods));
            Parts.Add(Header);
        }

        public SmgsHeader Header { get; }

        public DocumentCollection<SmgsGood> Goods { get; }

        /// <summary>
        /// Creates a new note, or reads the one editArgs.Identity names from the archive
        /// (smgsarc1 and its goods in smgsarc2).
        /// </summary>
        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            EnvironmentCore = MuitineApplication.Environment;
            if (editArgs.Mode == DocumentEngineMode.New || editArgs.Identity == null)
            {
                IsNew = true;
                IsNewDocumentCreated = true;
                // The goods page needs at least one row to lay out (its tab list drops the first
                // and the last control).
                if (Goods.Count == 0)
                    Goods.Add(new SmgsGood(Goods));
                return true;
            }
            var row = DocumentRowMapper.Read<smgsarc1>(EnvironmentCore, Convert.ToInt32(editArgs.Identity));
            if (row == null)
                return false;
            DocumentRowMapper.CopyFromRow(row, Header);
            Header.Smgs_id.Value = row.SMGS_ID;
            Goods.Clear();
            foreach (var goodRow in GetGoodRows(row.SMGS_ID))
            {
                var good = new SmgsGood(Goods);
                DocumentRowMapper.CopyFromRow(goodRow, good);
                Goods.Add(good);
            }
            if (Goods.Count == 0)
                Goods.Add(new SmgsGood(Goods));
            IsNew = false;
            ResetIsChanged();
            return true;
        }

        /// <summary>
        /// Writes the note to the archive: its row in smgsarc1 (a new one gets its number there)
        /// and its goods rows in smgsarc2.
        /// </summary>
        public override Task ToArchiveAsync()
        {
            return Task.Run(() =>
            {
                var environment = EnvironmentCore ?? MuitineApplication.Environment;
                smgsarc1 row = null;
                if (!IsNew && Header.Smgs_id.Value != 0)
                    row = DocumentRowMapper.Read<smgsarc1>(environment, Header.Smgs_id.Value);
                if (row == null)
                    row = new smgsarc1 { EnvironmentCore = environment, IsNew = true };
                DocumentRowMapper.CopyToRow(Header, row);
                row.SYS_DAT = DateTime.Now;
                row.S01PFULL = DocumentRowMapper.JoinText(Header.S01P.Title1.Value, Header.S01P.Title2.Value);
                row.S01AFULL = DocumentRowMapper.JoinText(Header.S01P.Address1.Value, Header.S01P.Address2.Value);
                row.S01K = Header.S01P.CompanyCode.Value;
                row.S05PFULL = DocumentRowMapper.JoinText(Header.S05P.Title1.Value, Header.S05P.Title2.Value);
                row.S05AFULL = DocumentRowMapper.JoinText(Header.S05P.Address1.Value, Header.S05P.Address2.Value);
                row.S05K = Header.S05P.CompanyCode.Value;
                row.Save();
                Header.Smgs_id.Value = row.SMGS_ID;

                var goodRows = GetGoodRows(row.SMGS_ID);
                goodRows.Clear();
                int lineNo = 0;
                foreach (var good in Goods)
                {
                    var goodRow = new smgsarc2 { EnvironmentCore = environment, IsNew = true, SMGS_ID = row.SMGS_ID, EIL_NR = ++lineNo };
                    DocumentRowMapper.CopyToRow(good, goodRow);
                    goodRows.Add(goodRow);
                }
                goodRows.Save();
                IsNew = false;
                ResetIsChanged();
            });
        }

        private OrmEntity<smgsarc2> GetGoodRows(int smgsId)
        {
            return DocumentRowMapper.ReadGoods<smgsarc2>(EnvironmentCore ?? MuitineApplication.Environment, nameof(smgsarc2.SMGS_ID), smgsId, nameof(smgsarc2.EIL_NR));
        }
    }
}
