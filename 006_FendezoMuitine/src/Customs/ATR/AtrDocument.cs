using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Muitine.Customs.ATR.Print;
using Fendezo.Framework.Core.Application;
using System;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.ATR
{
    public class AtrDocument : ArchiveRowDocument<atr_arc1>
    {
        public AtrDocument()
        {
            // The print dialog knows the certificate as Ata (its print page), the menu and archive as Atr.
            SetDocumentKind(MuitineDocumentType.Ata);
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

        protected override object GetRowKey(object identity) => Convert.ToInt32(identity);

        protected override object RowKey => Header.Atr_id.Value != 0 ? (object)Header.Atr_id.Value : null;

        /// <summary>
        /// A new certificate takes the place of box 13 from the settings.
        /// </summary>
        protected override void OnNewDocument()
        {
            if (!string.IsNullOrEmpty(MuitineApplication.Environment.CustomsModule.ATR_A13V.Value))
                Header.A13.A13V.Value = MuitineApplication.Environment.CustomsModule.ATR_A13V.Value;
        }

        /// <summary>
        /// Reads the document from atr_arc1 and its goods from atr_arc2.
        /// </summary>
        protected override void ReadRow(atr_arc1 row)
        {
            DocumentRowMapper.CopyFromRow(row, Header);
            Header.Atr_id.Value = row.ATR_ID;
            ReadGoods<atr_arc2, AtrGood>(Goods, nameof(atr_arc2.ATR_ID), row.ATR_ID, nameof(atr_arc2.EIL_NR), () => new AtrGood(Goods));
            while (Goods.Count < MAX_GOODS_IN_FORM)
                Goods.Add(new AtrGood(Goods));
        }

        /// <summary>
        /// Writes the document to atr_arc1 and its goods to atr_arc2.
        /// </summary>
        protected override void WriteRow(atr_arc1 row, ApplicationEnvironmentCore environment)
        {
            DocumentRowMapper.CopyToRow(Header, row);
            row.ATR_ID = Header.Atr_id.Value;
            row.SYS_DAT = DateTime.Now;
            row.Save();
            Header.Atr_id.Value = row.ATR_ID;
            WriteGoods(environment, Goods, nameof(atr_arc2.ATR_ID), row.ATR_ID, nameof(atr_arc2.EIL_NR),
                lineNo => new atr_arc2 { EnvironmentCore = environment, IsNew = true, ATR_ID = row.ATR_ID, EIL_NR = lineNo });
        }
    }
}
