using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Tir.Print;
using Fendezo.Muitine.Customs.Bd;
using System;
using System.Collections.Generic;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Tir
{
    public class TirDocument : ArchiveRowDocument<tir_arc1>
    {
        public TirDocument()
        {
            SetDocumentKind(MuitineDocumentType.Tir);
            Header = new TirHeader(this);
            Goods = new TirGoods(this, nameof(Goods));
            while (Goods.Count < MAX_GOODS_IN_FORM)
                Goods.Add(new TirGood(Goods));
            TirHomePageParameters = new TirParameters(this);
            Parts.Add(Header);
        }

        public event Action<TirDocument, DataSourceEventArgs> TirTypeFormRequest;

        public TirHeader Header { get; }

        /// <summary>
        /// Goods rows the form has: as many 21 px rows as fit below y 53 of its goods part (380).
        /// </summary>
        public int MAX_GOODS_IN_FORM => 15;

        /// <summary>
        /// The goods rows of the carnet (boxes 9 to 11 and 16); the form always has
        /// MAX_GOODS_IN_FORM of them.
        /// </summary>
        public TirGoods Goods { get; }

        /// <summary>
        /// The data of the carnet's cover page.
        /// </summary>
        public TirParameters TirHomePageParameters { get; }

        /// <summary>
        /// The box 10 items of the goods rows shown on the form.
        /// </summary>
        public List<DocumentItem<string>> T10Lines { get; } = new List<DocumentItem<string>>();

        /// <summary>
        /// Registers a goods row's box 10 item with the document.
        /// </summary>
        public void ReturnT10Line(TirDocument document, DocumentItem<string> t10)
        {
            if (!document.T10Lines.Contains(t10))
                document.T10Lines.Add(t10);
        }

        protected override object GetRowKey(object identity) => Convert.ToInt32(identity);

        protected override object RowKey => Header.Tir_id.Value != 0 ? (object)Header.Tir_id.Value : null;

        /// <summary>
        /// A new carnet takes the place of box 14 from the settings; with the TIR_AskTemplate
        /// setting the dispatcher asks the user for its blank.
        /// </summary>
        protected override void OnNewDocument()
        {
            if (!string.IsNullOrEmpty(MuitineApplication.Environment.CustomsModule.Tir_T14V.Value))
                Header.T14.T14V.Value = MuitineApplication.Environment.CustomsModule.Tir_T14V.Value;
            if (!IsSilentMode)
                TirTypeFormRequest?.Invoke(this, new DataSourceEventArgs(this));
        }

        /// <summary>
        /// Reads the document from tir_arc1 and its goods from tir_arc2.
        /// </summary>
        protected override void ReadRow(tir_arc1 row)
        {
            DocumentRowMapper.CopyFromRow(row, Header);
            Header.Tir_id.Value = row.TIR_ID;
            Header.TirType = (TirDocumentType)row.TirType;
            Header.AddDocument[0].T08D.Value = row.T08D1;
            Header.AddDocument[1].T08D.Value = row.T08D2;
            Header.AddDocument[2].T08D.Value = row.T08D3;
            Header.AddDocument[3].T08D.Value = row.T08D4;
            Header.AddDocument[4].T08D.Value = row.T08D5;
            ReadGoods<tir_arc2, TirGood>(Goods, nameof(tir_arc2.TIR_ID), row.TIR_ID, nameof(tir_arc2.EIL_NR), () => new TirGood(Goods));
            while (Goods.Count < MAX_GOODS_IN_FORM)
                Goods.Add(new TirGood(Goods));
        }

        /// <summary>
        /// Writes the document to tir_arc1 and its goods to tir_arc2.
        /// </summary>
        protected override void WriteRow(tir_arc1 row, ApplicationEnvironmentCore environment)
        {
            DocumentRowMapper.CopyToRow(Header, row);
            row.TIR_ID = Header.Tir_id.Value;
            row.SYS_DAT = DateTime.Now;
            row.T02MFULL = DocumentRowMapper.JoinText(Header.T02.T02M1.Value, Header.T02.T02M2.Value, Header.T02.T02M3.Value, Header.T02.T02M4.Value);
            row.T04PFULL = DocumentRowMapper.JoinText(Header.T04.Title1.Value, Header.T04.Title2.Value);
            row.T04AFULL = DocumentRowMapper.JoinText(Header.T04.Address1.Value, Header.T04.Address2.Value);
            row.T07TFULL = DocumentRowMapper.JoinText(Header.T07.T07T1.Value, Header.T07.T07T2.Value, Header.T07.T07T3.Value);
            row.TirType = (int)Header.TirType;
            row.T08D1 = Header.AddDocument[0].T08D.Value;
            row.T08D2 = Header.AddDocument[1].T08D.Value;
            row.T08D3 = Header.AddDocument[2].T08D.Value;
            row.T08D4 = Header.AddDocument[3].T08D.Value;
            row.T08D5 = Header.AddDocument[4].T08D.Value;
            row.Save();
            Header.Tir_id.Value = row.TIR_ID;
            WriteGoods(environment, Goods, nameof(tir_arc2.TIR_ID), row.TIR_ID, nameof(tir_arc2.EIL_NR),
                lineNo => new tir_arc2 { EnvironmentCore = environment, IsNew = true, TIR_ID = row.TIR_ID, EIL_NR = lineNo });
        }
    }
}
