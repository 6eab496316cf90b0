using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.EUR1
{
    public class Eur1Document : MuitineDocumentHead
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

        /// <summary>
        /// Creates a new document, or reads the one editArgs.Identity names from the archive
        /// (eur_arc1 and its goods in eur_arc2).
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
            var row = DocumentRowMapper.Read<eur_arc1>(EnvironmentCore, Convert.ToInt32(editArgs.Identity));
            if (row == null)
                return false;
            DocumentRowMapper.CopyFromRow(row, Header);
            Header.Eur1_id.Value = row.EUR1_ID;
            Goods.Clear();
            foreach (var goodRow in DocumentRowMapper.ReadGoods<eur_arc2>(EnvironmentCore, nameof(eur_arc2.EUR1_ID), row.EUR1_ID, nameof(eur_arc2.EIL_NR)))
            {
                var good = new Eur1Good(Goods);
                DocumentRowMapper.CopyFromRow(goodRow, good);
                Goods.Add(good);
            }
            FixGoodsCount(null);
            IsNew = false;
            ResetIsChanged();
            return true;
        }

        /// <summary>
        /// Writes the document to the archive (eur_arc1 and its goods in eur_arc2);
        /// a new one gets its key there.
        /// </summary>
        public override Task ToArchiveAsync()
        {
            return Task.Run(() =>
            {
                var environment = EnvironmentCore ?? MuitineApplication.Environment;
                eur_arc1 row = null;
                if (!IsNew && Header.Eur1_id.Value != 0)
                    row = DocumentRowMapper.Read<eur_arc1>(environment, Header.Eur1_id.Value);
                if (row == null)
                    row = new eur_arc1 { EnvironmentCore = environment, IsNew = true };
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

                var goodRows = DocumentRowMapper.ReadGoods<eur_arc2>(environment, nameof(eur_arc2.EUR1_ID), row.EUR1_ID, nameof(eur_arc2.EIL_NR));
                goodRows.Clear();
                int lineNo = 0;
                foreach (var good in Goods)
                {
                    var goodRow = new eur_arc2 { EnvironmentCore = environment, IsNew = true, EUR1_ID = row.EUR1_ID, EIL_NR = ++lineNo };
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
