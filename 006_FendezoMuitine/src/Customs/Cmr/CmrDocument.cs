using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CmrDocument : ArchiveRowDocument<cmr_arc1>
    {
        public CmrDocument()
        {
            SetDocumentKind(MuitineDocumentType.Cmr);
            Header = new CmrHeader(this);
            Goods = new DocumentCollection<CmrGood>(this, nameof(Goods));
            AllGoods = new DocumentCollection<CmrGood>(this, nameof(AllGoods));
            goodsForForm = new CmrGoodsForForm(this, nameof(GoodsForForm));
            for (int index = 0; index < AddDocumentCount; index++)
                AddDocument.Add(new CmrAddDocument(this));
            Parts.Add(Header);
            Parts.AddRange(AddDocument);
        }

        /// <summary>
        /// Slots for the documents attached to the note (box 5).
        /// </summary>
        public const int AddDocumentCount = 8;

        private readonly CmrGoodsForForm goodsForForm;

        public event Action<object, DataSourceEventArgs> CmrTypeFormRequest;

        public event Action<object, DataSourceEventArgs, bool> SendRecListFormRequest;

        public event Action<object, BdGoodsPickerEventArgs> PresentGoodsListFormRequest;

        public event Action<object, DataSourceEventArgs> PresentCmrGoodsListFormRequest;

        public CmrHeader Header { get; }

        /// <summary>
        /// The goods of the note.
        /// </summary>
        public DocumentCollection<CmrGood> Goods { get; }

        /// <summary>
        /// Every goods row the goods can be chosen from.
        /// </summary>
        public DocumentCollection<CmrGood> AllGoods { get; }

        /// <summary>
        /// The goods as the form of the chosen blank shows them: as many rows as the blank has,
        /// blank rows after the goods.
        /// </summary>
        public CmrGoodsForForm GoodsForForm
        {
            get
            {
                var count = Header.CmrType.GetBlankInfo().GoodsCount;
                while (Goods.Count < count)
                    Goods.Add(new CmrGood(Goods));
                goodsForForm.Fill(Goods.Take(count));
                return goodsForForm;
            }
        }

        public List<CmrAddDocument> AddDocument { get; } = new List<CmrAddDocument>();

        /// <summary>
        /// The item the form puts the focus on once, when it is shown next.
        /// </summary>
        [NotMapped]
        public IDocumentItem FocusOnceDocumentItem { get; set; }

        protected override object GetRowKey(object identity) => Convert.ToString(identity);

        protected override object RowKey => string.IsNullOrEmpty(Header.Spec_kodas.Value) ? null : Header.Spec_kodas.Value;

        protected override void CreateRowKey() => Header.Spec_kodas.Value = Guid.NewGuid().ToString("N");

        /// <summary>
        /// A new note takes the place of box 21 from the settings (CMR_C21Flg, CMR_C21Txt); with
        /// the CMR_KlaustiBlanko setting the dispatcher asks the user for its blank.
        /// </summary>
        protected override void OnNewDocument()
        {
            if (MuitineApplication.Environment.CustomsModule.CMR_C21Flg && !string.IsNullOrEmpty(MuitineApplication.Environment.CustomsModule.CMR_C21Txt.Value))
                Header.C21.C21S.Value = MuitineApplication.Environment.CustomsModule.CMR_C21Txt.Value;
            if (!IsSilentMode)
                CmrTypeFormRequest?.Invoke(this, new DataSourceEventArgs(this));
        }

        /// <summary>
        /// A note made from a BD (PagalEinamaji) takes the BD's sender (box 2) into box 1 and its
        /// receiver (box 8) into box 2, and, with CMR_6_12_YES, the BD's goods: those
        /// picked in the list the BD presents when it has more goods than CMR_PrSarKaiVirsSk, else
        /// all. Box 31's description goes to box 6, box 33's code to box 10 (with CMR_10_YES), box
        /// 35's gross mass to box 11, box 32's number to the row's number; with CMR_5_YES their box
        /// 44 documents go to box 5. When they are more than the blank's rows, the user chooses the
        /// ones the note includes.
        /// </summary>
        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            if (!base.LoadData(editArgs))
                return false;
            if (!IsNew || !(editArgs.Source?.DataSource is BDDocument bd))
                return true;
            TakeCompany(Header.C01, bd.Header.D02, bd, true);
            TakeCompany(Header.C02, bd.Header.D08, bd, false);
            if (!MuitineApplication.Environment.CustomsModule.CMR_6_12_YES)
                return true;
            var picked = new BdGoodsPickerEventArgs { DataSource = bd };
            if (!IsSilentMode && bd.Goods.Count > MuitineApplication.Environment.CustomsModule.CMR_PrSarKaiVirsSk.Value)
                PresentGoodsListFormRequest?.Invoke(this, picked);
            else
                picked.SelectedGoods = bd.Goods.Cast<OrmEntityRowCore>().ToList();
            var selected = (picked.SelectedGoods ?? new List<OrmEntityRowCore>()).Cast<BDGood>().ToList();
            foreach (var bdGood in selected)
            {
                var good = new CmrGood(AllGoods);
                good.EilNr.Value = bdGood.D321.Value.ToString();
                good.C06.C06K.Value = bdGood.Title;
                if (MuitineApplication.Environment.CustomsModule.CMR_10_YES)
                    good.C10.C10S.Value = bdGood.D33.D33.Value;
                good.C11.C11BR.Value = bdGood.D35.Value;
                AllGoods.Add(good);
            }
            if (MuitineApplication.Environment.CustomsModule.CMR_5_YES)
            {
                var documents = selected.SelectMany(bdGood => bdGood.D44.DocumentList)
                    .Select(document => DocumentRowMapper.JoinText(document.IPAVADText, document.ReferencePlain)).Where(text => text != "").Distinct().ToList();
                for (int index = 0; index < AddDocumentCount && index < documents.Count; index++)
                    AddDocument[index].C05P_D.Value = documents[index];
            }
            var count = Header.CmrType.GetBlankInfo().GoodsCount;
            Goods.Clear();
            foreach (var good in AllGoods.Take(count))
                good.IncludedCMR = true;
            Goods.AddRange(AllGoods.Take(count));
            if (!IsSilentMode && AllGoods.Count > count)
                PresentCmrGoodsListFormRequest?.Invoke(this, new DataSourceEventArgs(this));
            return true;
        }

        /// <summary>
        /// Fills a company box of the note from the BD's box. A box of the BD that lists several
        /// companies gives the Ivairus00200 text with the CMR_SG_IV setting; else the user picks
        /// one of the list (the BD's box 2 list when isL2, else box 8's), which fills the BD's box
        /// first; closed unpicked, the note's box stays empty.
        /// </summary>
        private void TakeCompany(CompanyData target, CompanyData source, BDDocument bd, bool isL2)
        {
            if (source.IsList.Value && MuitineApplication.Environment.CustomsModule.CMR_SG_IV)
            {
                target.Title1.Value = Klevas.Lang.GetString("Ivairus00200");
                return;
            }
            var eventArgs = new DataSourceEventArgs(bd);
            if (source.IsList.Value && !IsSilentMode)
                SendRecListFormRequest?.Invoke(this, eventArgs, isL2);
            if (!eventArgs.Cancel)
                target.Fill(source);
        }

        /// <summary>
        /// With the CMR_C13 setting box 13 is not carried over to a note made from another.
        /// </summary>
        protected override void OnDocumentCopied()
        {
            if (MuitineApplication.Environment.CustomsModule.CMR_C13)
                foreach (var column in DocumentRowMapper.GetColumns(Header.C13))
                    column.Value.ValueObject = null;
        }

        /// <summary>
        /// Reads the document from cmr_arc1 and its goods from cmr_arc2.
        /// </summary>
        protected override void ReadRow(cmr_arc1 row)
        {
            DocumentRowMapper.CopyFromRow(row, Header);
            Header.Spec_kodas.Value = row.SPEC_KODAS;
            Header.CmrType = (CmrDocumentType)row.CmrType;
            AddDocument[0].C05P_D.Value = row.C05P_D1;
            AddDocument[1].C05P_D.Value = row.C05P_D2;
            AddDocument[2].C05P_D.Value = row.C05P_D3;
            AddDocument[3].C05P_D.Value = row.C05P_D4;
            AddDocument[4].C05P_D.Value = row.C05P_D5;
            AddDocument[5].C05P_D.Value = row.C05P_D6;
            AddDocument[6].C05P_D.Value = row.C05P_D7;
            AddDocument[7].C05P_D.Value = row.C05P_D8;
            ReadGoods<cmr_arc2, CmrGood>(Goods, nameof(cmr_arc2.SPEC_KODAS), row.SPEC_KODAS, nameof(cmr_arc2.SEQNUMBER), () => new CmrGood(Goods));
        }

        /// <summary>
        /// Writes the document to cmr_arc1 and its goods to cmr_arc2.
        /// </summary>
        protected override void WriteRow(cmr_arc1 row, ApplicationEnvironmentCore environment)
        {
            DocumentRowMapper.CopyToRow(Header, row);
            row.SPEC_KODAS = Header.Spec_kodas.Value;
            row.DATA = DateTime.Now;
            row.CmrType = (int)Header.CmrType;
            row.C05P_D1 = AddDocument[0].C05P_D.Value;
            row.C05P_D2 = AddDocument[1].C05P_D.Value;
            row.C05P_D3 = AddDocument[2].C05P_D.Value;
            row.C05P_D4 = AddDocument[3].C05P_D.Value;
            row.C05P_D5 = AddDocument[4].C05P_D.Value;
            row.C05P_D6 = AddDocument[5].C05P_D.Value;
            row.C05P_D7 = AddDocument[6].C05P_D.Value;
            row.C05P_D8 = AddDocument[7].C05P_D.Value;
            row.Save();
            WriteGoods(environment, Goods, nameof(cmr_arc2.SPEC_KODAS), row.SPEC_KODAS, nameof(cmr_arc2.SEQNUMBER),
                lineNo => new cmr_arc2 { EnvironmentCore = environment, IsNew = true, SPEC_KODAS = row.SPEC_KODAS, SEQNUMBER = lineNo });
        }
    }
}
