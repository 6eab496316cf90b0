using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Framework.Core.Application;
using System;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class Eur1Document : ArchiveRowDocument<eur_arc1>
    {
        public Eur1Document()
        {
            SetDocumentKind(MuitineDocumentType.Eur1);
            Header = new Eur1Header(this);
            Goods = new DocumentCollection<Eur1Good>(this, nameof(Goods));
            Eur1HomePageParameters = new Eur1Parameters(this);
            FixGoodsCount(null);
            Parts.Add(Header);
        }

        /// <summary>
        /// Goods rows the form has: as many 21 px rows as fit between y 55 of the goods part and
        /// the next part (393 to 692).
        /// </summary>
        public int MAX_GOODS_IN_FORM => 11;

        public Eur1Header Header { get; }

        /// <summary>
        /// The goods rows of the certificate; the form always has MAX_GOODS_IN_FORM of them.
        /// </summary>
        public DocumentCollection<Eur1Good> Goods { get; }

        /// <summary>
        /// The data of the certificate's title page.
        /// </summary>
        public Eur1Parameters Eur1HomePageParameters { get; }

        /// <summary>
        /// Makes the goods hold the rows of the printed form, so every row of the form has its
        /// items.
        /// </summary>
        public void FixGoodsCount(string mainForm)
        {
            while (Goods.Count < MAX_GOODS_IN_FORM)
                Goods.Add(new Eur1Good(Goods));
        }

        protected override object GetRowKey(object identity) => Convert.ToInt32(identity);

        protected override object RowKey => Header.Eur1_id.Value != 0 ? (object)Header.Eur1_id.Value : null;

        /// <summary>
        /// A new certificate takes the place of box 12 from the settings.
        /// </summary>
        protected override void OnNewDocument()
        {
            if (!string.IsNullOrEmpty(MuitineApplication.Environment.CustomsModule.Eur1_E12V.Value))
                Header.E12.E12V.Value = MuitineApplication.Environment.CustomsModule.Eur1_E12V.Value;
        }

        /// <summary>
        /// Reads the document from eur_arc1 and its goods from eur_arc2.
        /// </summary>
        protected override void ReadRow(eur_arc1 row)
        {
            DocumentRowMapper.CopyFromRow(row, Header);
            Header.Eur1_id.Value = row.EUR1_ID;
            ReadGoods<eur_arc2, Eur1Good>(Goods, nameof(eur_arc2.EUR1_ID), row.EUR1_ID, nameof(eur_arc2.EIL_NR), () => new Eur1Good(Goods));
            FixGoodsCount(null);
        }

        /// <summary>
        /// Writes the document to eur_arc1 and its goods to eur_arc2.
        /// </summary>
        protected override void WriteRow(eur_arc1 row, ApplicationEnvironmentCore environment)
        {
            DocumentRowMapper.CopyToRow(Header, row);
            row.EUR1_ID = Header.Eur1_id.Value;
            row.SYS_DAT = DateTime.Now;
            row.E01PFULL = DocumentRowMapper.JoinText(Header.E01.Title1.Value, Header.E01.Title2.Value);
            row.E01AFULL = DocumentRowMapper.JoinText(Header.E01.Address1.Value, Header.E01.Address2.Value);
            row.E01K = Header.E01.CompanyCode.Value;
            row.E03PFULL = DocumentRowMapper.JoinText(Header.E03.Title1.Value, Header.E03.Title2.Value);
            row.E03AFULL = DocumentRowMapper.JoinText(Header.E03.Address1.Value, Header.E03.Address2.Value);
            row.E03K = Header.E03.CompanyCode.Value;
            row.T06TFULL = DocumentRowMapper.JoinText(Header.E06.E06T1.Value, Header.E06.E06T2.Value, Header.E06.E06T3.Value, Header.E06.E06T4.Value, Header.E06.E06T5.Value, Header.E06.E06T6.Value);
            row.Save();
            Header.Eur1_id.Value = row.EUR1_ID;
            WriteGoods(environment, Goods, nameof(eur_arc2.EUR1_ID), row.EUR1_ID, nameof(eur_arc2.EIL_NR),
                lineNo => new eur_arc2 { EnvironmentCore = environment, IsNew = true, EUR1_ID = row.EUR1_ID, EIL_NR = lineNo });
        }
    }
}
