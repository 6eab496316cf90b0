/*
 * Lists SMGS documents for PPM export: the base receives a query engine over SmgsPPMQuery in the
 * application environment, and opening a row passes its smgs_id to the PPM controller as an Smgs
 * document.
 */
using Fendezo.Framework.Core;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.PPMExport;
using System;
using System.Data;

namespace Fendezo.Muitine.Customs.Smgs
{
    internal class SmgsPPMUiModelListDescriptor : PPMUiModelListDescriptor
    {
        public SmgsPPMUiModelListDescriptor()
            : base(new QueryEngine((ApplicationEnvironmentCore)MuitineApplication.Environment, new SmgsPPMQuery(), false, true))
        {
        }

        public override void OpenSelectedDocument()
        {
            // When no row is selected, a localized FendezoException is thrown; otherwise the row's
            // data is read as a DataRow, and its smgs_id, the same column that DataRowKey names,
            // becomes the key.
            if (GridContents.SelectedRow == null) throw new FendezoException(Lang.GetString("NeraAktyvausIraso"));

            DataRow row = GridContents.SelectedRow.Data as DataRow;
            string key = row["smgs_id"].ToString();

            PpmController.OpenDocument(key, DocumentType);
        }

        public override string DataRowKey
        {
            get { return "smgs_id"; }
        }


        public override MuitineDocumentType DocumentType
        {
            get
            {
                return MuitineDocumentType.Smgs;
            }
        }

        public override Type HeadObjectType
        {
            get
            {
                return typeof(SmgsDocument);
            }
        }
    }
}
