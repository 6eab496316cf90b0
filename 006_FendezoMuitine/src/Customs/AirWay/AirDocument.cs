using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class AirDocument : MuitineDocumentHead
    {
        public AirDocument()
        {
            SetDocumentKind(MuitineDocumentType.Air);
            Header = new AirHeader(this);
            Goods = new AirGoods(this, nameof(Goods));
            Parts.Add(Header);
        }

        public AirHeader Header { get; }

        public AirGoods Goods { get; }

        /// <summary>
        /// Creates a new document, or reads the one editArgs.Identity names from the archive
        /// (air_arc1 and its goods in air_arc2).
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
            var row = DocumentRowMapper.Read<air_arc1>(EnvironmentCore, Convert.ToInt32(editArgs.Identity));
            if (row == null)
                return false;
            DocumentRowMapper.CopyFromRow(row, Header);
            Header.Air_id.Value = row.AIR_ID;
            Goods.Clear();
            foreach (var goodRow in DocumentRowMapper.ReadGoods<air_arc2>(EnvironmentCore, nameof(air_arc2.AIR_ID), row.AIR_ID, nameof(air_arc2.EIL_NR)))
            {
                var good = new AirGood(Goods);
                DocumentRowMapper.CopyFromRow(goodRow, good);
                good.PrNr.PrNr.Value = goodRow.PR_NR;
                Goods.Add(good);
            }
            IsNew = false;
            ResetIsChanged();
            return true;
        }

        /// <summary>
        /// Writes the document to the archive (air_arc1 and its goods in air_arc2);
        /// a new one gets its key there.
        /// </summary>
        public override Task ToArchiveAsync()
        {
            return Task.Run(() =>
            {
                var environment = EnvironmentCore ?? MuitineApplication.Environment;
                air_arc1 row = null;
                if (!IsNew && Header.Air_id.Value != 0)
                    row = DocumentRowMapper.Read<air_arc1>(environment, Header.Air_id.Value);
                if (row == null)
                    row = new air_arc1 { EnvironmentCore = environment, IsNew = true };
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

                var goodRows = DocumentRowMapper.ReadGoods<air_arc2>(environment, nameof(air_arc2.AIR_ID), row.AIR_ID, nameof(air_arc2.EIL_NR));
                goodRows.Clear();
                int lineNo = 0;
                foreach (var good in Goods)
                {
                    var goodRow = new air_arc2 { EnvironmentCore = environment, IsNew = true, AIR_ID = row.AIR_ID, EIL_NR = ++lineNo };
                    DocumentRowMapper.CopyToRow(good, goodRow);
                    goodRow.PR_NR = good.PrNr.PrNr.Value;
                    goodRows.Add(goodRow);
                }
                goodRows.Save();
                IsNew = false;
                ResetIsChanged();
            });
        }
    }
}
