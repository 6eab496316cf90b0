/*
 * Lists carnets for PPM export by running TirPPMQuery through a QueryEngine. The selected row is
 * opened as a Tir document by its tir_id.
 */
using Fendezo.Framework.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.PPMExport;
using System.Data;

namespace Fendezo.Muitine.Customs.Tir
{
    public class TirPPMUiModelListDescriptor : PPMUiModelListDescriptor
    {
        public TirPPMUiModelListDescriptor() : base(new QueryEngine(MuitineApplication.Environment, new TirPPMQuery()))
        {
        }

        public override void OpenSelectedDocument()
        {
            // With no selected row, this throws a localized FendezoException. Otherwise it reads
            // tir_id from the row's DataRow and passes it to PpmController.
            if (GridContents.SelectedRow == null) throw new FendezoException(Klevas.Lang.GetString("NeraAktyvausIraso"));

            DataRow data = GridContents.SelectedRow.Data as DataRow;
            string documentId = data["tir_id"].ToString();
            PpmController.OpenDocument(documentId, DocumentType);
        }

        public override string DataRowKey { get => "tir_id"; }
        public override MuitineDocumentType DocumentType { get => MuitineDocumentType.Tir; }
        public override System.Type HeadObjectType => typeof(TirDocument);
    }
}
