using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.ATR.Print;
using System;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.ATR
{
    public class AtrDocument : MuitineDocumentHead
    {
        public AtrDocument()
        {
            SetDocumentKind(MuitineDocumentType.Atr);
            Header = new AtrHeader(this);
            Goods = new DocumentCollection<AtrGood>(this, nameof(Goods));
            while (Goods.Count < MAX_GOODS_IN_FORM)
                Goods.Add(new AtrGood(Goods));
            AtrHomePageParameters = new AtrParameters(this);
            Parts.Add(Header);
        }

        /// <summary>
        /// Goods rows the form has: as many 21 px rows as fit between y 55 of the goods part and
        /// the next part (393 to 835).
        /// </summary>
        public int MAX_GOODS_IN_FORM => 18;

        public AtrHeader Header { get; }

        /// <summary>
        /// The goods rows of the certificate; the form always has MAX_GOODS_IN_FORM of them.
        /// </summary>
        public DocumentCollection<AtrGood> Goods { get; }

        /// <summary>
        /// The data of the certificate's title page.
        /// </summary>
        public AtrParameters AtrHomePageParameters { get; }

        /// <summary>
        /// Creates a new document, or reads the one editArgs.Identity names from the archive
        /// (atr_arc1 and its goods in atr_arc2).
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
            var row = DocumentRowMapper.Read<atr_arc1>(EnvironmentCore, Convert.ToInt32(editArgs.Identity));
            if (row == null)
                return false;
            DocumentRowMapper.CopyFromRow(row, Header);
            Header.Atr_id.Value = row.ATR_ID;
            Goods.Clear();
            foreach (var goodRow in DocumentRowMapper.ReadGoods<atr_arc2>(EnvironmentCore, nameof(atr_arc2.ATR_ID), row.ATR_ID, nameof(atr_arc2.EIL_NR)))
            {
                var good = new AtrGood(Goods);
                DocumentRowMapper.CopyFromRow(goodRow, good);
                Goods.Add(good);
            }
            while (Goods.Count < MAX_GOODS_IN_FORM)
                Goods.Add(new AtrGood(Goods));
            IsNew = false;
            ResetIsChanged();
            return true;
        }

        /// <summary>
        /// Writes the document to the archive (atr_arc1 and its goods in atr_arc2);
        /// a new one gets its key there.
        /// </summary>
        public override Task ToArchiveAsync()
        {
            return Task.Run(() =>
            {
                var environment = EnvironmentCore ?? MuitineApplication.Environment;
                atr_arc1 row = null;
                if (!IsNew && Header.Atr_id.Value != 0)
                    row = DocumentRowMapper.Read<atr_arc1>(environment, Header.Atr_id.Value);
                if (row == null)
                    row = new atr_arc1 { EnvironmentCore = environment, IsNew = true };
                DocumentRowMapper.CopyToRow(Header, row);
                row.ATR_ID = Header.Atr_id.Value;
                row.SYS_DAT = DateTime.Now;
                row.Save();
                Header.Atr_id.Value = row.ATR_ID;

                var goodRows = DocumentRowMapper.ReadGoods<atr_arc2>(environment, nameof(atr_arc2.ATR_ID), row.ATR_ID, nameof(atr_arc2.EIL_NR));
                goodRows.Clear();
                int lineNo = 0;
                foreach (var good in Goods)
                {
                    var goodRow = new atr_arc2 { EnvironmentCore = environment, IsNew = true, ATR_ID = row.ATR_ID, EIL_NR = ++lineNo };
                    DocumentRowMapper.CopyToRow(good, goodRow);
                    goodRows.Add(goodRow);
                }
                goodRows.Save();
                IsNew = false;
                ResetIsChanged();
            });
        }
    }
}
