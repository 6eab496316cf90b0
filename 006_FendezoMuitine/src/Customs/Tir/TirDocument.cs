using Fendezo.Muitine.Customs.Smgs;
using Fendezo.Muitine.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Tir.Print;
using Fendezo.Muitine.Customs.Bd;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Tir
{
    public class TirDocument : MuitineDocumentHead
    {
        public TirDocument()
        {
            SetDocumentKind(MuitineDocumentType.Tir);
            Header = new TirHeader(this);
            Goods = new TirGoods(this, nameof(Goods));
            TirHomePageParameters = new TirParameters(this);
            Parts.Add(Header);
        }

        public event Action<TirDocument, DataSourceEventArgs> TirTypeFormRequest;

        public TirHeader Header { get; }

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

        /// <summary>
        /// Creates a new document, or reads the one editArgs.Identity names from the archive
        /// (tir_arc1 and its goods in tir_arc2).
        /// </summary>
        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            EnvironmentCore = MuitineApplication.Environment;
            if (editArgs.Mode == DocumentEngineMode.New || editArgs.Identity == null)
            {
                IsNew = true;
                IsNewDocumentCreated = true;
                // With the TIR_AskTemplate setting the dispatcher asks the user for the blank of a new carnet.
                if (!IsSilentMode)
                    TirTypeFormRequest?.Invoke(this, new DataSourceEventArgs(this));
                return true;
            }
            var row = DocumentRowMapper.Read<tir_arc1>(EnvironmentCore, Convert.ToInt32(editArgs.Identity));
            if (row == null)
                return false;
            DocumentRowMapper.CopyFromRow(row, Header);
            Header.Tir_id.Value = row.TIR_ID;
            Header.TirType = (TirDocumentType)row.TirType;
            Header.AddDocument[0].T08D.Value = row.T08D1;
            Header.AddDocument[1].T08D.Value = row.T08D2;
            Header.AddDocument[2].T08D.Value = row.T08D3;
            Header.AddDocument[3].T08D.Value = row.T08D4;
            Header.AddDocument[4].T08D.Value = row.T08D5;
            Goods.Clear();
            foreach (var goodRow in DocumentRowMapper.ReadGoods<tir_arc2>(EnvironmentCore, nameof(tir_arc2.TIR_ID), row.TIR_ID, nameof(tir_arc2.EIL_NR)))
            {
                var good = new TirGood(Goods);
                DocumentRowMapper.CopyFromRow(goodRow, good);
                Goods.Add(good);
            }
            IsNew = false;
            ResetIsChanged();
            return true;
        }

        /// <summary>
        /// Writes the document to the archive (tir_arc1 and its goods in tir_arc2);
        /// a new one gets its key there.
        /// </summary>
        public override Task ToArchiveAsync()
        {
            return Task.Run(() =>
            {
                var environment = EnvironmentCore ?? MuitineApplication.Environment;
                tir_arc1 row = null;
                if (!IsNew && Header.Tir_id.Value != 0)
                    row = DocumentRowMapper.Read<tir_arc1>(environment, Header.Tir_id.Value);
                if (row == null)
                    row = new tir_arc1 { EnvironmentCore = environment, IsNew = true };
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

                var goodRows = DocumentRowMapper.ReadGoods<tir_arc2>(environment, nameof(tir_arc2.TIR_ID), row.TIR_ID, nameof(tir_arc2.EIL_NR));
                goodRows.Clear();
                int lineNo = 0;
                foreach (var good in Goods)
                {
                    var goodRow = new tir_arc2 { EnvironmentCore = environment, IsNew = true, TIR_ID = row.TIR_ID, EIL_NR = ++lineNo };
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
