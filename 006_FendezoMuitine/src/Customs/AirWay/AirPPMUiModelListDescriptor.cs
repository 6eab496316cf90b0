using Fendezo.Framework.Core;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.PPMExport;
using System;
using System.Data;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class AirPPMUiModelListDescriptor : PPMUiModelListDescriptor
    {
        public AirPPMUiModelListDescriptor() : base(new QueryEngine(MuitineApplication.Environment, new AirPPMQuery(), false, true))
        {
        }

        /// <summary>
        /// Opening needs a selected row, otherwise a FendezoException with a localized message is
        /// raised; the id is read from the air_id column named by DataRowKey.
        /// </summary>
        public override void OpenSelectedDocument()
        {
            if (GridContents.SelectedRow == null)
                throw new FendezoException(Lang.GetString("NeraAktyvausIraso"));
            var oraculus = GridContents.SelectedRow.Data as DataRow;
            var id = oraculus["air_id"].ToString();
            PpmController.OpenDocument(id, DocumentType);
        }


        public override string DataRowKey => "air_id";
        public override MuitineDocumentType DocumentType => MuitineDocumentType.Air;
        public override Type HeadObjectType => typeof(AirDocument);
    }
}
