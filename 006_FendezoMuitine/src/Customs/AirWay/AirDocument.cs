using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Framework.Core.Application;
using System;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class AirDocument : ArchiveRowDocument<air_arc1>
    {
        public AirDocument()
        {
            SetDocumentKind(MuitineDocumentType.Air);
            Header = new AirHeader(this);
            Goods = new AirGoods(this, nameof(Goods));
            while (Goods.Count < MAX_GOODS_IN_FORM)
                Goods.Add(new AirGood(Goods));
            Parts.Add(Header);
        }

        /// <summary>
        /// Goods rows the form has: as many 21 px rows as fit between y 43 of the goods part and
        /// its totals (267).
        /// </summary>
        public int MAX_GOODS_IN_FORM => 10;

        public AirHeader Header { get; }

        /// <summary>
        /// The goods rows of the waybill; the form always has MAX_GOODS_IN_FORM of them.
        /// </summary>
        public AirGoods Goods { get; }

        protected override object GetRowKey(object identity) => Convert.ToInt32(identity);

        protected override object RowKey => Header.Air_id.Value != 0 ? (object)Header.Air_id.Value : null;

        /// <summary>
        /// A new waybill takes the place the carrier executes it at from the settings.
        /// </summary>
        protected override void OnNewDocument()
        {
            if (!string.IsNullOrEmpty(MuitineApplication.Environment.CustomsModule.Air_Vieta.Value))
                Header.Pl_Carr.Value = MuitineApplication.Environment.CustomsModule.Air_Vieta.Value;
        }

        /// <summary>
        /// Reads the document from air_arc1 and its goods from air_arc2.
        /// </summary>
        protected override void ReadRow(air_arc1 row)
        {
            DocumentRowMapper.CopyFromRow(row, Header);
            Header.Air_id.Value = row.AIR_ID;
            ReadGoods<air_arc2, AirGood>(Goods, nameof(air_arc2.AIR_ID), row.AIR_ID, nameof(air_arc2.EIL_NR), () => new AirGood(Goods),
                (goodRow, good) => good.PrNr.PrNr.Value = goodRow.PR_NR);
            while (Goods.Count < MAX_GOODS_IN_FORM)
                Goods.Add(new AirGood(Goods));
        }

        /// <summary>
        /// Writes the document to air_arc1 and its goods to air_arc2.
        /// </summary>
        protected override void WriteRow(air_arc1 row, ApplicationEnvironmentCore environment)
        {
            DocumentRowMapper.CopyToRow(Header, row);
            row.AIR_ID = Header.Air_id.Value;
            row.SYS_DAT = DateTime.Now;
            row.AIR_NR = DocumentRowMapper.JoinText(Header.Air_Nr1.Value, Header.Air_Nr2.Value, Header.Air_Nr3.Value);
            row.AWIFULL = DocumentRowMapper.JoinText(Header.AwiPav.Title1.Value, Header.AwiPav.Title2.Value);
            row.GAVPAVFULL = DocumentRowMapper.JoinText(Header.GavPav.Title1.Value, Header.GavPav.Title2.Value);
            row.SNTPAVFULL = DocumentRowMapper.JoinText(Header.SntPav.Title1.Value, Header.SntPav.Title2.Value);
            row.VEZPAVFULL = DocumentRowMapper.JoinText(Header.VezPav.VezPav1.Value, Header.VezPav.VezPav2.Value);
            row.Save();
            Header.Air_id.Value = row.AIR_ID;
            WriteGoods(environment, Goods, nameof(air_arc2.AIR_ID), row.AIR_ID, nameof(air_arc2.EIL_NR),
                lineNo => new air_arc2 { EnvironmentCore = environment, IsNew = true, AIR_ID = row.AIR_ID, EIL_NR = lineNo },
                (good, goodRow) => goodRow.PR_NR = good.PrNr.PrNr.Value);
        }
    }
}
