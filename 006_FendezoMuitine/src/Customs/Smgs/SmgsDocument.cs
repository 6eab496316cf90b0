using Fendezo.Framework.Core.Application;
using System;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class SmgsDocument : ArchiveRowDocument<smgsarc1>
    {
        public SmgsDocument()
        {
            SetDocumentKind(MuitineDocumentType.Smgs);
            Header = new SmgsHeader(this);
            Goods = new DocumentCollection<SmgsGood>(this, nameof(Goods));
            while (Goods.Count < MAX_GOODS_IN_FORM)
                Goods.Add(new SmgsGood(Goods));
            Parts.Add(Header);
        }

        /// <summary>
        /// Goods rows the form has: as many 19 px rows as fit between y 56 of the goods part and
        /// the next part (510 to 722).
        /// </summary>
        public int MAX_GOODS_IN_FORM => 11;

        public SmgsHeader Header { get; }

        /// <summary>
        /// The goods rows of the note; the form always has MAX_GOODS_IN_FORM of them.
        /// </summary>
        public DocumentCollection<SmgsGood> Goods { get; }

        protected override object GetRowKey(object identity) => Convert.ToInt32(identity);

        protected override object RowKey => Header.Smgs_id.Value != 0 ? (object)Header.Smgs_id.Value : null;

        /// <summary>
        /// Reads the note from smgsarc1 and its goods from smgsarc2.
        /// </summary>
        protected override void ReadRow(smgsarc1 row)
        {
            DocumentRowMapper.CopyFromRow(row, Header);
            Header.Smgs_id.Value = row.SMGS_ID;
            ReadGoods<smgsarc2, SmgsGood>(Goods, nameof(smgsarc2.SMGS_ID), row.SMGS_ID, nameof(smgsarc2.EIL_NR), () => new SmgsGood(Goods));
            while (Goods.Count < MAX_GOODS_IN_FORM)
                Goods.Add(new SmgsGood(Goods));
        }

        /// <summary>
        /// Writes the note to the archive: its row in smgsarc1 (a new one gets its number there)
        /// and its goods rows in smgsarc2.
        /// </summary>
        protected override void WriteRow(smgsarc1 row, ApplicationEnvironmentCore environment)
        {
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
            WriteGoods(environment, Goods, nameof(smgsarc2.SMGS_ID), row.SMGS_ID, nameof(smgsarc2.EIL_NR),
                lineNo => new smgsarc2 { EnvironmentCore = environment, IsNew = true, SMGS_ID = row.SMGS_ID, EIL_NR = lineNo });
        }
    }
}
